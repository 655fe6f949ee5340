using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.MBServer;

namespace SYREDOR.Forms.DeviceConnectionForm
{
    /// <summary>
    /// Диалог подключения устройства: номер устройства, режим (подключение или работа оффлайн),
    /// тип связи, COM-порт и его скорость, IP-адрес, TCP-порт и таймаут ответа.
    /// </summary>
    public partial class DeviceConnectionForm : Form
    {
        #region [Константы]
        private const int MIN_DEVICE_NUMBER = 1;
        private const int MAX_DEVICE_NUMBER = 247;
        private const string TITLE = "Подключение устройства";

        /// <summary>
        /// Типы связи в порядке строк списка типа связи
        /// </summary>
        private static readonly ModbusType[] _linkTypes = { ModbusType.RTU, ModbusType.TCP, ModbusType.TCP_EN };
        #endregion [Константы]

        #region [Поля]
        /// <summary>
        /// Номера COM-портов в порядке строк списка портов
        /// </summary>
        private readonly List<int> _portNumbers;
        #endregion [Поля]

        #region [Конструктор]
        /// <summary>
        /// Создает диалог подключения устройства
        /// </summary>
        /// <param name="deviceName">Имя устройства для заголовка; пустое - заголовок без имени</param>
        /// <param name="portNumbers">Номера последовательных портов компьютера</param>
        /// <param name="slave">Занятые номера устройств, которые не предлагаются к выбору</param>
        /// <param name="gotoRegim">Начальное состояние флажка "Подключиться к устройству"</param>
        /// <param name="deviceSlaveAddress">Начальный номер устройства</param>
        public DeviceConnectionForm(string deviceName, List<int> portNumbers, List<int> slave, bool gotoRegim,
            byte deviceSlaveAddress)
        {
            this.InitializeComponent();

            this.Text = string.IsNullOrEmpty(deviceName) ? TITLE : TITLE + " " + deviceName;

            for (int number = MIN_DEVICE_NUMBER; number <= MAX_DEVICE_NUMBER; number++)
            {
                if (slave == null || !slave.Contains(number))
                {
                    this._deviceNumberComboBox.Items.Add(number);
                }
            }

            this._portNumbers = portNumbers != null ? new List<int>(portNumbers) : new List<int>();
            foreach (int port in this._portNumbers)
            {
                this._portComboBox.Items.Add("COM" + port);
            }

            this.SelectDeviceNumber(deviceSlaveAddress);
            this.SelectPort(this._portNumbers.Count > 0 ? this._portNumbers[0] : 0);
            this._connectionModeCheckBox.Checked = gotoRegim;
            this._linkTypeComboBox.SelectedIndex = 0;
            this._baudeRateComboBox.SelectedItem = new DeviceDlgInfo().BaudeRate;
            this.UpdateControlsState();
        }
        #endregion [Конструктор]

        #region [Показ диалога]
        /// <summary>
        /// Показывает диалог модально
        /// </summary>
        /// <param name="current">Текущие параметры связи устройства; null - значения конструктора</param>
        /// <returns>Новые параметры; IsOkPressed = true только при нажатии "ОК"</returns>
        public DeviceDlgInfo ShowDialog(DeviceDlgInfo current)
        {
            if (current != null)
            {
                this.FillControls(current);
            }

            if (this.ShowDialog() != DialogResult.OK)
            {
                return new DeviceDlgInfo { IsOkPressed = false };
            }

            return new DeviceDlgInfo
            {
                DeviceNumber = Convert.ToByte(this._deviceNumberComboBox.SelectedItem),
                IsConnectionMode = this._connectionModeCheckBox.Checked,
                IsOkPressed = true,
                ModbusType = this.SelectedLinkType,
                PortNumber = this._portComboBox.SelectedIndex >= 0
                    ? this._portNumbers[this._portComboBox.SelectedIndex]
                    : current?.PortNumber ?? 0,
                BaudeRate = (int)this._baudeRateComboBox.SelectedItem,
                Ip = this._ipTextBox.Text.Trim(),
                TcpPort = (int)this._tcpPortNumericUpDown.Value,
                ReceiveTimeout = (int)this._timeoutNumericUpDown.Value
            };
        }

        /// <summary>
        /// Переносит параметры связи в элементы диалога
        /// </summary>
        private void FillControls(DeviceDlgInfo info)
        {
            this.SelectDeviceNumber(info.DeviceNumber);
            this._connectionModeCheckBox.Checked = info.IsConnectionMode;
            int linkIndex = Array.IndexOf(_linkTypes, info.ModbusType);
            this._linkTypeComboBox.SelectedIndex = linkIndex >= 0 ? linkIndex : 0;
            this.SelectPort(info.PortNumber);
            this._baudeRateComboBox.SelectedItem = info.BaudeRate;
            this._ipTextBox.Text = info.Ip ?? string.Empty;
            this._tcpPortNumericUpDown.Value = Clamp(info.TcpPort, this._tcpPortNumericUpDown);
            this._timeoutNumericUpDown.Value = Clamp(info.ReceiveTimeout, this._timeoutNumericUpDown);
            this.UpdateControlsState();
        }
        #endregion [Показ диалога]

        #region [Вспомогательные]
        private ModbusType SelectedLinkType =>
            this._linkTypeComboBox.SelectedIndex >= 0 ? _linkTypes[this._linkTypeComboBox.SelectedIndex] : ModbusType.RTU;

        /// <summary>
        /// Выбирает номер устройства; если он не предлагается - первый свободный
        /// </summary>
        private void SelectDeviceNumber(int number)
        {
            int index = this._deviceNumberComboBox.Items.IndexOf(number);
            if (index < 0 && this._deviceNumberComboBox.Items.Count > 0)
            {
                index = 0;
            }
            this._deviceNumberComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Выбирает COM-порт по номеру; если такого нет - первый из списка
        /// </summary>
        private void SelectPort(int portNumber)
        {
            int index = this._portNumbers.IndexOf(portNumber);
            if (index < 0 && this._portNumbers.Count > 0)
            {
                index = 0;
            }
            this._portComboBox.SelectedIndex = index;
        }

        private static decimal Clamp(int value, NumericUpDown numeric)
        {
            return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value));
        }

        /// <summary>
        /// Включает параметры связи по режиму и типу связи
        /// </summary>
        private void UpdateControlsState()
        {
            bool isRtu = this.SelectedLinkType == ModbusType.RTU;
            this._connectionGroupBox.Enabled = this._connectionModeCheckBox.Checked;
            this._portComboBox.Enabled = isRtu;
            this._baudeRateComboBox.Enabled = isRtu;
            this._ipTextBox.Enabled = !isRtu;
            this._tcpPortNumericUpDown.Enabled = !isRtu;
        }

        private void ShowWarning(string message)
        {
            MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion [Вспомогательные]

        #region [Обработчики]
        private void OnConnectionModeCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControlsState();
        }

        private void OnLinkTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateControlsState();
        }

        /// <summary>
        /// Проверяет выбор и закрывает диалог с DialogResult.OK; при ошибке диалог остается открытым
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            if (this._deviceNumberComboBox.SelectedItem == null)
            {
                this.ShowWarning("Не выбран номер устройства");
                return;
            }

            if (this._connectionModeCheckBox.Checked)
            {
                if (this.SelectedLinkType == ModbusType.RTU)
                {
                    if (this._portComboBox.SelectedIndex < 0)
                    {
                        this.ShowWarning("Не выбран COM-порт");
                        return;
                    }
                }
                else if (!IPAddress.TryParse(this._ipTextBox.Text.Trim(), out IPAddress _))
                {
                    this.ShowWarning("Неверный IP-адрес");
                    this._ipTextBox.Focus();
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
        }
        #endregion [Обработчики]
    }
}
