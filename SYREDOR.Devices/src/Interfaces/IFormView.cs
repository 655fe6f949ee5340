using System;

namespace SYREDOR.Interfaces
{
    /// <summary>
    /// Форма устройства, открываемая из его узла.
    /// </summary>
    public interface IFormView
    {
        /// <summary>
        /// Тип устройства, к которому относится форма
        /// </summary>
        Type FormDevice { get; }

        /// <summary>
        /// Можно открыть несколько экземпляров формы
        /// </summary>
        bool Multishow { get; }
    }
}
