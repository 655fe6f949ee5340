/*
 * Read-only window that fills one multiline text box with device facts when it is constructed. The
 * link type is shown only while the device is connected; otherwise the line reads "оффлайн". The
 * static helpers turn the enum values and the version fields into display text.
 */
using System;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.MBServer;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Сведения об устройстве только для просмотра: номер, имя, версия, исполнение, датчик дуги,
    /// графический редактор, порт подключения и тип связи.
    /// </summary>
    public partial class AboutDevice : Form
    {
        #region [Конструктор]
        /// <summary>
        /// Создает окно сведений об устройстве
        /// </summary>
        /// <param name="device">Устройство, сведения которого показываются</param>
        public AboutDevice(Device device)
        {
            // This call must come first, because it creates _infoTextBox, which the next lines
            // fill.
            this.InitializeComponent();

            // A missing Info is replaced by a new DeviceInfo, so every line can still be built
            // from that object's values.
            DeviceInfo info = device.Info ?? new DeviceInfo();
            // Each line of the text box holds one fact, in this fixed order.
            this._infoTextBox.Lines = new[]
            {
                "Номер устройства: " + device.DeviceNumber,
                "Устройство: " + info.Name,
                "Версия: " + info.Version,
                "Исполнение: " + GetPlant(info),
                "Датчик дуги: " + (info.ArcSensor ? "да" : "нет"),
                "Графический редактор: " + (info.HaveGraphicEditor ? "да" : "нет"),
                "Порт подключения: " + GetConnectionPortText(info.ConnectionPort),
                "Связь: " + (device.IsConnect ? GetLinkTypeText(device.MB.ModbusType) : "оффлайн")
            };
        }
        #endregion [Конструктор]

        #region [Тексты]
        /// <summary>
        /// Исполнение в отображаемом виде, если оно есть, иначе настоящее
        /// </summary>
        private static string GetPlant(DeviceInfo info)
        {
            try
            {
                // PsevdoPlant is preferred when it is not null. If reading it throws, the catch
                // falls back to Plant.
                return info.PsevdoPlant ?? info.Plant;
            }
            catch (Exception)
            {
                return info.Plant;
            }
        }

        private static string GetConnectionPortText(DeviceInfo.ConnectionPortEnum port)
        {
            switch (port)
            {
                case DeviceInfo.ConnectionPortEnum.TCPIP:
                    return "TCP/IP";
                case DeviceInfo.ConnectionPortEnum.RS485:
                    return "RS-485";
                // Any port value other than TCPIP and RS485 is shown as USB.
                default:
                    return "USB";
            }
        }

        private static string GetLinkTypeText(ModbusType type)
        {
            switch (type)
            {
                case ModbusType.TCP:
                    return "Modbus TCP";
                case ModbusType.TCP_EN:
                    return "RTU поверх TCP";
                // RTU equals DEFAULT in the enum, so DEFAULT also shows the RTU text. PARAMETERS
                // and FILE_SYSTEM fall through to their enum names.
                case ModbusType.RTU:
                    return "RTU (COM-порт)";
                default:
                    return type.ToString();
            }
        }
        #endregion [Тексты]
    }
}
