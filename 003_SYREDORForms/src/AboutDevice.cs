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
            this.InitializeComponent();

            DeviceInfo info = device.Info ?? new DeviceInfo();
            this._numberValueLabel.Text = device.DeviceNumber.ToString();
            this._nameValueLabel.Text = info.Name;
            this._versionValueLabel.Text = info.Version;
            this._plantValueLabel.Text = GetPlant(info);
            this._arcSensorValueLabel.Text = info.ArcSensor ? "да" : "нет";
            this._graphicEditorValueLabel.Text = info.HaveGraphicEditor ? "да" : "нет";
            this._connectionPortValueLabel.Text = GetConnectionPortText(info.ConnectionPort);
            this._linkTypeValueLabel.Text = device.IsConnect ? GetLinkTypeText(device.MB.ModbusType) : "оффлайн";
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
                case ModbusType.RTU:
                    return "RTU (COM-порт)";
                default:
                    return type.ToString();
            }
        }
        #endregion [Тексты]
    }
}
