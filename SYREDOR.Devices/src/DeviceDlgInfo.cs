using SYREDOR.MBServer;

namespace SYREDOR.Devices
{
    /// <summary>
    /// Параметры связи с устройством, заданные в диалоге подключения.
    /// </summary>
    public class DeviceDlgInfo
    {
        public byte DeviceNumber { get; set; } = 1;

        /// <summary>
        /// Подключаться к устройству (иначе - работа оффлайн)
        /// </summary>
        public bool IsConnectionMode { get; set; }

        public bool IsOkPressed { get; set; }

        public ModbusType ModbusType { get; set; } = ModbusType.RTU;

        public int PortNumber { get; set; }

        /// <summary>
        /// Скорость COM-порта, бод
        /// </summary>
        public int BaudeRate { get; set; } = 115200;

        public string Ip { get; set; } = "127.0.0.1";

        public int TcpPort { get; set; } = 502;

        /// <summary>
        /// Таймаут ответа, мс
        /// </summary>
        public int ReceiveTimeout { get; set; } = 1000;
    }
}
