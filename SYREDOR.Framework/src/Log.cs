using SYREDOR.Devices;
using SYREDOR.Interfaces;

namespace SYREDOR.Framework
{
    /// <summary>
    /// Сообщения программы в списке главного окна.
    /// </summary>
    static class Log
    {
        public static AddMsgHandler AddMessage;

        /// <summary>
        /// Сообщение о добавленном устройстве
        /// </summary>
        public static void AddDevice(Device device)
        {
            AddMessage?.Invoke(string.Format("Добавлено устройство №{0} {1}", device.DeviceNumber, (device as INodeView)?.NodeName));
        }
    }
}
