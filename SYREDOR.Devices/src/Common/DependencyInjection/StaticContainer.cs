/*
 * Builds the program's Autofac container the first time Container is read, then resolves services
 * from it; the only registration is one shared RtuConnectionService serving IRtuConnectionService.
 */
using Autofac;
using Unicon.Common.Connection;

namespace Unicon.Common.DependencyInjection
{
    /// <summary>
    /// Контейнер служб программы.
    /// </summary>
    public static class StaticContainer
    {
        private static IContainer _container;

        public static IContainer Container => _container ?? (_container = Build());

        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<RtuConnectionService>().As<IRtuConnectionService>().SingleInstance();
            return builder.Build();
        }

        /// <summary>
        /// Служба контейнера по ее типу
        /// </summary>
        public static T Resolve<T>(this IContainer container)
        {
            // Autofac's ResolutionExtensions is called by name because container.Resolve<T>()
            // would bind back to this method, whose IContainer parameter is the closer match, and
            // recurse.
            return ResolutionExtensions.Resolve<T>(container);
        }
    }
}
