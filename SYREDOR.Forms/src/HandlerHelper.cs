using System;
using System.Windows.Forms;
using SYREDOR.Devices;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Обработчики событий устройства, выполняющие действие в потоке формы.
    /// </summary>
    public static class HandlerHelper
    {
        /// <summary>
        /// Обработчик события памяти устройства (одна область, ошибка)
        /// </summary>
        public static Handler CreateHandler(Control control, Action action)
        {
            return sender => Invoke(control, action);
        }

        /// <summary>
        /// Обработчик окончания чтения или записи всей структуры
        /// </summary>
        public static Handler CreateReadArrayHandler(Control control, Action action)
        {
            return CreateHandler(control, action);
        }

        /// <summary>
        /// Обработчик события без аргументов (например, передана часть файла)
        /// </summary>
        public static Action CreateActionHandler(Control control, Action action)
        {
            return () => Invoke(control, action);
        }

        /// <summary>
        /// Действие в потоке элемента; закрытая форма событие не получает
        /// </summary>
        private static void Invoke(Control control, Action action)
        {
            if (control.IsDisposed || !control.IsHandleCreated) return;
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
