using System;
using System.Windows.Forms;
using SYREDOR.Devices;

namespace SYREDOR.Forms
{
    /// <summary>
    /// Выбор типа устройства для работы оффлайн, когда устройство не отвечает: имя, версия,
    /// исполнение и наличие датчика дуги.
    /// </summary>
    public partial class ChoiseDeviceNameAndType : Form
    {
        #region [Константы]
        private const string K_RZA_NAME = "Контроль РЗА";
        #endregion [Константы]

        #region [Поля]
        private DeviceInfo _info;
        #endregion [Поля]

        #region [Конструкторы]
        /// <summary>
        /// Создает диалог с первым устройством списка
        /// </summary>
        public ChoiseDeviceNameAndType()
        {
            this.InitializeComponent();
            this._nameComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Создает диалог, заполненный по сведениям устройства
        /// </summary>
        /// <param name="device">Устройство, чьи Info подставляются в диалог</param>
        public ChoiseDeviceNameAndType(Device device) : this()
        {
            if (device?.Info != null)
            {
                this.FillControls(device.Info);
            }
        }
        #endregion [Конструкторы]

        #region [Свойства]
        /// <summary>
        /// Выбранное устройство; новый объект после каждого нажатия "ОК", до него - null
        /// </summary>
        public DeviceInfo Info => this._info;
        #endregion [Свойства]

        #region [Заполнение]
        /// <summary>
        /// Подставляет имя, версию, исполнение (в отображаемом виде) и датчик дуги
        /// </summary>
        private void FillControls(DeviceInfo info)
        {
            int nameIndex = this._nameComboBox.Items.IndexOf(info.Name);
            if (nameIndex < 0)
            {
                return;
            }

            this._nameComboBox.SelectedIndex = nameIndex;
            if (!string.IsNullOrEmpty(info.Version))
            {
                this._versionComboBox.Text = info.Version;
            }

            if (!string.IsNullOrEmpty(info.Plant))
            {
                this._plantTextBox.Text = GetDisplayPlant(info);
            }

            this._arcSensorCheckBox.Checked = info.ArcSensor;
        }

        /// <summary>
        /// Исполнение так, как его видит пользователь: у устройства с датчиком дуги - на 8
        /// дискретов меньше и с меткой "(ОЗ)"
        /// </summary>
        private static string GetDisplayPlant(DeviceInfo info)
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

        /// <summary>
        /// Версии, предлагаемые для устройства
        /// </summary>
        private static string[] GetVersions(string name)
        {
            switch (name)
            {
                case K_RZA_NAME:
                    return new[] { "50.06" };
                case "MR771":
                    return new[] { "1.14", "1.20", "1.21" };
                case "MR761OBR":
                    return new[] { "3.10", "3.15", "3.16" };
                default:
                    return new[] { "3.09", "3.15", "3.16" };
            }
        }
        #endregion [Заполнение]

        #region [Обработчики]
        /// <summary>
        /// Меняет список версий под выбранное устройство; у "Контроль РЗА" нет исполнения
        /// и датчика дуги
        /// </summary>
        private void OnNameSelectedIndexChanged(object sender, EventArgs e)
        {
            string name = (string)this._nameComboBox.SelectedItem;
            string[] versions = GetVersions(name);
            this._versionComboBox.Items.Clear();
            this._versionComboBox.Items.AddRange(versions);
            this._versionComboBox.SelectedIndex = 0;

            bool hasPlant = name != K_RZA_NAME;
            this._plantTextBox.Enabled = hasPlant;
            this._arcSensorCheckBox.Enabled = hasPlant;
        }

        /// <summary>
        /// Собирает новый DeviceInfo и закрывает диалог с DialogResult.OK; при неверном
        /// исполнении диалог остается открытым
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            string name = (string)this._nameComboBox.SelectedItem;
            string version = this._versionComboBox.Text.Trim();
            if (version.Length == 0)
            {
                MessageBox.Show(this, "Укажите версию устройства", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool hasPlant = name != K_RZA_NAME;
            var info = new DeviceInfo
            {
                Name = name,
                Version = version,
                Plant = hasPlant ? this._plantTextBox.Text.Trim() : string.Empty,
                ArcSensor = hasPlant && this._arcSensorCheckBox.Checked
            };

            try
            {
                info.CorrectPlant();
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Неверное исполнение устройства", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this._info = info;
            this.DialogResult = DialogResult.OK;
        }
        #endregion [Обработчики]
    }
}
