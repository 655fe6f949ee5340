/*
 * Reads and writes a device's configuration through this form, and chooses one of ten validator,
 * setpoint-structure and configuration triples from the device type or name, the version and the
 * discrete count. ReadConfigAndSignals picks a path from the Modbus link type. Parameter links and
 * slower serial links load default signal captions and call StartRead straight away. File-system
 * links and fast links first read a signatures file, then an oscilloscope signatures file, and
 * only then call StartRead. WriteConfig checks the write lock, asks the user to confirm, lets
 * WriteConfiguration validate and copy the setpoints, checks for duplicate signals and then calls
 * SaveStruct. After the oscilloscope signatures are written, the save bit is set through
 * ConfigAndSignaturesWrited. The IsProcess flag, the progress bar and _isWritedConfig are state
 * shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SYREDOR.Forms;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer.Ittl;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Oscope;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.RelayInd;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls;
using Unicon.Common.Connection;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    public partial class ConfigurationForm : Form, IFormView, INodeView
    {
        #region [Event Handlers]
        //запись подписей осциллографа
        private async void WriteSignaturesForOscIsCompleted(bool success, string message)
        {
            // Only FileDriver.OPERATION_OK counts as success; any other message, including an
            // error text, goes to the default branch.
            switch (message)
            {
                case FileDriver.OPERATION_OK:
                    UpdateStatus("Запись подписей осциллографа успешно завершена", true);
                    UpdateStatus("Обновление данных", true);
                    List<string> oscList;

                    // Rebuilds the oscilloscope signal list from the grid, and that list then
                    // feeds both Strings.OscList and the grid refill below.
                    AddSignalsInListFromDataGridOscBase(out oscList);

                    // ToList gives Strings.OscList a separate list, so later changes to oscList do
                    // not show up there.
                    Strings.OscList = oscList.ToList();

                    // Worked number: with DiskretsCount 114 the grid gets 112 discrete rows,
                    // followed by the entries of oscList.
                    this.signaturesOscControl.FillSignaturesSignalsDgv(
                        this.signaturesOscControl.Messages,
                        _device.Info.DiskretsCount - 2, //количество дискретов без каналов осциллографа
                        oscList); //дискреты + каналы

                    // The save bit is set even here, and the status that follows depends on
                    // whether that bit write succeeded, not on the signature write.
                    await ConfigAndSignaturesWrited();
                    UpdateStatus(this._isWritedConfig ? WRITE_OK : "Запись конфигурации завершилось с ошибкой. Не записан бит подтверждения конфигурации. Конфигурация не применилась", false);
                    break;
                default:
                    UpdateStatus("Обновление данных", true);
                    // After a failed signature write, the setpoints are restored before the save
                    // bit is still attempted. The final text then tells the two outcomes apart:
                    // the configuration was applied but the signatures were not, or nothing was
                    // applied.
                    this.RestoreSetpoints();
                    await ConfigAndSignaturesWrited();
                    UpdateStatus(this._isWritedConfig ? "Запись конфигурации завершилось с ошибкой. Не записаны подписи сигналов осциллографа" : "Конфигурация не записана", false);
                    break;
            }
        }

        /// <summary>
        /// Sets the confirm bit that makes the device apply the written configuration, stores the
        /// result in _isWritedConfig for callers to read, releases the buttons, fills the progress
        /// bar and shows a modal result box.
        /// </summary>
        private async Task ConfigAndSignaturesWrited()
        {
            UpdateStatus("Установка бита сохранения конфигурации", true);
            // The TimeSpan(long) constructor takes ticks, so 1000 here means 1000 ticks (0.1 ms).
            // The awaited result becomes the success flag shared with
            // WriteSignaturesForOscIsCompleted.
            this._isWritedConfig = await this._device.SetBitAsync(this._device.DeviceNumber, 3328, true, "Сохранить конфигурацию", this._device, new TimeSpan(1000));
            UpdateStatus(_isWritedConfig ? WRITE_OK : WRITE_FAIL, false);
            this.IsProcess = false;
            this._progressBar.Value = this._progressBar.Maximum;
            MessageBox.Show(this._isWritedConfig ? WRITE_OK : WRITE_FAIL);
        }

        /// <summary>
        /// Unwinds the UI after a failed write without touching the save bit or _isWritedConfig.
        /// </summary>
        private void ConfigurationWriteFail()
        {
            this.IsProcess = false;
            this.UpdateStatus(WRITE_FAIL, false);
            this._progressBar.Value = this._progressBar.Maximum;
        }
        #endregion [Event Handlers]

        #region [Private members]
        /// <summary>
        /// Для контекстного меню (добавлять по одному или группой)
        /// </summary>
        private void GridOnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The grid whose cell began editing is kept in the menu's Tag, so the menu handlers
            // know which grid to act on.
            this.contextMenu.Tag = sender;
        }

        /// <summary>
        /// The work is queued to the thread pool, and Invoke then marshals ShowConfiguration back
        /// to the UI thread. Invoke blocks until the call finishes, so the returned task completes
        /// only after the screen has been filled.
        /// </summary>
        private async Task ShowConfigurationAsync()
        {
            await Task.Run(() =>
            {
                this.Invoke(new Action(this.ShowConfiguration));
            });
        }

        private void ShowConfiguration()
        {
            // Cases are tested top to bottom, so the narrower guards must stay above the wider
            // ones. For example, MR771 1.25 goes to the 1.21 branch, MR771 1.2 to the 1.2 branch
            // and MR771 1.1 to the generic MR771 branch. MR761OBR 3.15 with 114 discretes goes to
            // ObrBigVers315. Any other name with 3.16 or higher goes to Vers316, exactly 3.15 goes
            // to Vers315, and 3.14 goes to default.
            switch ((Name: this._device.Info.Name, Version: this._version, DiskretsCount: this._device.Info.DiskretsCount))
            {
                case var t when t.Name == "MR771" && t.Version >= 1.21:
                    // The validator shows the secondary values first; when primary display is on,
                    // they are then converted to primary.
                    this._configurationValidator771Vers121.Set(this._currentSetpointsStruct771Vers121);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    // The table is refreshed after any primary conversion, so it shows the same
                    // units as the text boxes.
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;

                case var t when t.Name == "MR771" && t.Version == 1.2:
                    this._configurationValidator771Vers120.Set(this._currentSetpointsStruct771Vers120);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;

                case var t when t.Name == "MR771":
                    this._configurationValidator771.Set(this._currentSetpointsStruct771);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;

                // None of the four MR761OBR branches converts resistance or refreshes the
                // resistance table.
                case var t when t.Name == "MR761OBR" && t.Version >= 3.15 && t.DiskretsCount == 114:
                    this._configurationValidatorObrBigVers315.Set(this._currentSetpointsStructObrBigVers315);
                    break;

                case var t when t.Name == "MR761OBR" && t.Version >= 3.15:
                    this._configurationValidatorOBRVers315.Set(this._currentSetpointsStructOBRVers315);
                    break;

                case var t when t.Name == "MR761OBR" && t.DiskretsCount == 114:
                    this._configurationValidatorObrBig.Set(this._currentSetpointsStructObrBig);
                    break;

                case var t when t.Name == "MR761OBR":
                    this._configurationValidatorOBR.Set(this._currentSetpointsStructOBR);
                    break;

                // Only names that are neither MR771 nor MR761OBR get this far, so the version
                // alone picks the structure.
                case var t when t.Version >= 3.16:
                    this._configurationValidatorVers316.Set(this._currentSetpointsStructVers316);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;

                case var t when t.Version == 3.15:
                    this._configurationValidatorVers315.Set(this._currentSetpointsStructVers315);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;
                default:
                    this._configurationValidator.Set(this._currentSetpointsStruct);
                    if (this._resistCheck.Checked) this.GetPrimaryResistValue();
                    this.resistanceDefTabCtr1.RefreshResistInfoTable();
                    break;
            }
            // The trees are rebuilt after whichever branch ran.
            this.UpdateAllTrees();
        }

        /// <summary>
        /// When the virtual relay grid has no rows, groupBox27 is hidden and groupBox28 moves up to
        /// (3,3). Nothing here shows the box again or moves it back when rows exist.
        /// </summary>
        private void HideElementsAfterRead()
        {
            if (this._virtualReleDataGrid.Rows.Count == 0)
            {
                this.groupBox27.Visible = false;
                this.groupBox28.Location = new Point(3, 3);
            }
        }

        /// <summary>
        /// Copies the four IP octet boxes into memory fields. SetIpAddress writes back whatever the
        /// last call here saved, so calling Set before any Get writes the fields' initial values.
        /// </summary>
        public void GetIpAddress()
        {
            this._ipHi2Mem = this._ip1Hi2.Text;
            this._ipHi1Mem = this._ip1Hi1.Text;
            this._ipLo2Mem = this._ip1Lo2.Text;
            this._ipLo1Mem = this._ip1Lo1.Text;
        }

        public void SetIpAddress()
        {
            this._ip1Hi2.Text = this._ipHi2Mem;
            this._ip1Hi1.Text = this._ipHi1Mem;
            this._ip1Lo2.Text = this._ipLo2Mem;
            this._ip1Lo1.Text = this._ipLo1Mem;
        }

        /// <summary>
        /// Write-only flag: true disables the seven read, write, reset, clear, load, save and XML
        /// buttons, and false enables them. There is no getter, so callers cannot query the current
        /// state.
        /// </summary>
        private bool IsProcess
        {
            set
            {
                this._readConfigBut.Enabled = !value;
                this._writeConfigBut.Enabled = !value;
                this._resetSetpointsButton.Enabled = !value;
                this._clearSetpointBtn.Enabled = !value;
                this._loadConfigBut.Enabled = !value;
                this._saveConfigBut.Enabled = !value;
                this._saveToXmlButton.Enabled = !value;
            }
        }

        /// <summary>
        /// Validates the on-screen setpoints with the validator that matches the device, then
        /// copies them into the current setpoint struct and into the configuration object's Value.
        /// It returns true without sending anything; the caller starts SaveStruct. On failure it
        /// shows a message, releases the buttons, fills the progress bar and returns false.
        /// </summary>
        private bool WriteConfiguration()
        {
            this.IsProcess = true;
            string message;
            // Same case order as ShowConfiguration, but this switch reads _device.DeviceType where
            // ShowConfiguration reads _device.Info.Name.
            switch ((DeviceType: this._device.DeviceType, Version: this._version, DiskretsCount: this._device.Info.DiskretsCount))
            {
                case var t when t.DeviceType == "MR771" && t.Version >= 1.21:
                    if (this._configurationValidator771Vers121.Check(out message, true))
                    {
                        // The primary values on screen are converted back to secondary before
                        // Get(), because the device stores secondary values; the conversion
                        // releases the buttons, so they are taken again for the write.
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStruct771Vers121 = this._configurationValidator771Vers121.Get();
                        this._configuration771Vers121.Value = this._currentSetpointsStruct771Vers121;
                        return true;
                    }
                    break;

                case var t when t.DeviceType == "MR771" && t.Version == 1.2:
                    if (this._configurationValidator771Vers120.Check(out message, true))
                    {
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStruct771Vers120 = this._configurationValidator771Vers120.Get();
                        this._configuration771Vers120.Value = this._currentSetpointsStruct771Vers120;
                        return true;
                    }
                    break;

                case var t when t.DeviceType == "MR771":
                    if (this._configurationValidator771.Check(out message, true))
                    {
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStruct771 = this._configurationValidator771.Get();
                        this._configuration771.Value = this._currentSetpointsStruct771;
                        return true;
                    }
                    break;

                // The MR761OBR branches skip the secondary conversion, matching ShowConfiguration,
                // which never converts them to primary.
                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15 && t.DiskretsCount == 114:
                    if (this._configurationValidatorObrBigVers315.Check(out message, true))
                    {
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructObrBigVers315 = this._configurationValidatorObrBigVers315.Get();
                        this._configurationObrBigVers315.Value = this._currentSetpointsStructObrBigVers315;
                        return true;
                    }
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15:
                    if (this._configurationValidatorOBRVers315.Check(out message, true))
                    {
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructOBRVers315 = this._configurationValidatorOBRVers315.Get();
                        this._configurationOBRVers315.Value = this._currentSetpointsStructOBRVers315;
                        return true;
                    }
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.DiskretsCount == 114:
                    if (this._configurationValidatorObrBig.Check(out message, true))
                    {
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructObrBig = this._configurationValidatorObrBig.Get();
                        this._configurationObrBig.Value = this._currentSetpointsStructObrBig;
                        return true;
                    }
                    break;

                case var t when t.DeviceType == "MR761OBR":
                    if (this._configurationValidatorOBR.Check(out message, true))
                    {
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructOBR = this._configurationValidatorOBR.Get();
                        this._configurationOBR.Value = this._currentSetpointsStructOBR;
                        return true;
                    }
                    break;

                case var t when t.Version >= 3.16:
                    if (this._configurationValidatorVers316.Check(out message, true))
                    {
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructVers316 = this._configurationValidatorVers316.Get();
                        this._configurationVers316.Value = this._currentSetpointsStructVers316;
                        return true;
                    }
                    break;

                case var t when t.Version == 3.15:
                    if (this._configurationValidatorVers315.Check(out message, true))
                    {
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStructVers315 = this._configurationValidatorVers315.Get();
                        this._configurationVers315.Value = this._currentSetpointsStructVers315;
                        return true;
                    }
                    break;
                default:
                    if (this._configurationValidator.Check(out message, true))
                    {
                        if (this._resistCheck.Checked) { GetSecondResistValue(); this.IsProcess = true; }
                        _statusLabel.Text = WRITING_CONFIG;
                        _currentSetpointsStruct = this._configurationValidator.Get();
                        this._configuration.Value = this._currentSetpointsStruct;
                        return true;
                    }
                    break;
            }
            // Reached only when the selected validator's Check returned false, because every
            // successful branch returns early.
            MessageBox.Show("Обнаружены неккоректные уставки. Конфигурация не может быть записана.");
            this.IsProcess = false;
            UpdateStatus("Обнаружены неккоректные уставки. Конфигурация не может быть записана.", false);
            this._progressBar.Value = this._progressBar.Maximum;
            return false;
        }

        /// <summary>
        /// Starts a read only in connection mode. It loads the Rele structure first, then the
        /// configuration structure chosen by the same case order used for writing.
        /// </summary>
        private void StartRead()
        {
            if (!_device.DeviceDlgInfo.IsConnectionMode) return;
            this._device.Rele.LoadStruct();
            switch ((DeviceType: this._device.DeviceType, Version: this._version, DiskretsCount: this._device.Info.DiskretsCount))
            {
                case var t when t.DeviceType == "MR771" && t.Version >= 1.21:
                    // The progress bar is sized to the structure's slot count, so each slot is one
                    // step.
                    SetValueProgressBar(this._configuration771Vers121.Slots.Count);
                    this._configuration771Vers121.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR771" && t.Version == 1.2:
                    SetValueProgressBar(this._configuration771Vers120.Slots.Count);
                    this._configuration771Vers120.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR771":
                    SetValueProgressBar(this._configuration771.Slots.Count);
                    this._configuration771.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15 && t.DiskretsCount == 114:
                    SetValueProgressBar(this._configurationObrBigVers315.Slots.Count);
                    this._configurationObrBigVers315.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15:
                    SetValueProgressBar(this._configurationOBRVers315.Slots.Count);
                    this._configurationOBRVers315.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.DiskretsCount == 114:
                    SetValueProgressBar(this._configurationObrBig.Slots.Count);
                    this._configurationObrBig.LoadStruct();
                    break;

                case var t when t.DeviceType == "MR761OBR":
                    SetValueProgressBar(this._configurationOBR.Slots.Count);
                    this._configurationOBR.LoadStruct();
                    break;

                case var t when t.Version >= 3.16:
                    SetValueProgressBar(this._configurationVers316.Slots.Count);
                    this._configurationVers316.LoadStruct();
                    break;

                case var t when t.Version == 3.15:
                    SetValueProgressBar(this._configurationVers315.Slots.Count);
                    this._configurationVers315.LoadStruct();
                    break;

                default:
                    SetValueProgressBar(this._configuration.Slots.Count);
                    this._configuration.LoadStruct();
                    break;
            }
        }

        /// <summary>
        /// Returns (KthlValue / Ittl) * InpInValue, the factor that turns secondary resistance into
        /// primary. For example, with KthlValue 100, Ittl 600 and InpInValue 5 it returns
        /// (100/600)*5 ≈ 0.8333. When Ittl is 0 it returns 0 instead of dividing by zero.
        /// </summary>
        private double GetKoeff()
        {
            var measureTrans = this._measureTransUnion.Get();
            double iTtl = measureTrans.ChannelI.Ittl;
            double uTtl = measureTrans.ChannelU.KthlValue;
            double iTt = measureTrans.ChannelI.InpInValue;
            return iTtl != 0 ? (uTtl / iTtl) * iTt : 0;
        }

        private void GetSecondResistValue()
        {
            this.IsProcess = true;
            // The factor is inverted for the secondary direction: 0.8333 gives 1.2, so a primary
            // of 10 becomes "12.0000". A factor of 0 gives 0, and every secondary box then shows
            // "0.0000". GetKoeff is called twice, so the union is read twice.
            double ttn = this.GetKoeff() != 0 ? 1 / this.GetKoeff() : 0;
            for (int i = 0; i < this._primary.Length; i++)
            {
                this._second[i].Text = string.Format("{0:F4}", (Convert.ToDouble(this._primary[i].Text) * ttn));
            }
            resistanceDefTabCtr1.GetSecondValue(ttn);
            resistanceDefTabCtr1.RefreshResistInfoTable();
            // The buttons are released at the end, which is why WriteConfiguration sets IsProcess
            // again after calling this.
            this.IsProcess = false;
        }

        /// <summary>
        /// Multiplies each secondary box by the factor into its primary box. For example, a
        /// secondary of 12 times 0.8333 shows "9.9996", because the factor is shown rounded here. A
        /// factor of 0 zeroes every primary box.
        /// </summary>
        private void GetPrimaryResistValue()
        {
            this.IsProcess = true;
            double ttn = this.GetKoeff();

            for (int i = 0; i < this._second.Length; i++)
            {
                this._primary[i].Text = string.Format("{0:F4}", (Convert.ToDouble(this._second[i].Text) * ttn));
            }

            // The resistance tab control gets the same factor, so its values stay in the same
            // units as the text boxes.
            resistanceDefTabCtr1.GetPrimaryValue(ttn);
            resistanceDefTabCtr1.RefreshResistInfoTable();
            resistanceDefTabCtr1.Corner();

            this.IsProcess = false;
        }

        /// <summary>
        /// Write-only flag: true hides the label and the combo box, and false shows them.
        /// </summary>
        private bool IsHideShowUca
        {
            set
            {
                this._ucaLabel.Visible = !value;
                this._ucaComboBox.Visible = !value;
            }
        }

        private void ReadConfigAndSignals()
        {
            // Returns only when the device is neither connected nor in connection mode; otherwise
            // the buttons are locked before the path is chosen.
            if (!this._device.IsConnect && !this._device.DeviceDlgInfo.IsConnectionMode) return;
            this.IsProcess = true;
            switch (this._device.MB.ModbusType)
            {
                case ModbusType.PARAMETERS:
                    this.UpdateStatus(READING_CONFIG, true);
                    // The parameter path reads no files. The captions are the default signals with
                    // the relay signals appended, and the oscilloscope captions are the defaults.
                    this.signaturesSignalsConfigControl.SignalsList = new List<string>(Strings.DefaultSignaturesSignals.Values);
                    this.signaturesSignalsConfigControl.AddedItemInList(Strings.RelaySignals.Values.ToList());
                    this.signaturesSignalsConfigControl.FillSignaturesSignalsDgv(
                        this.signaturesSignalsConfigControl.SignalsList,
                        Strings.DefaultSignaturesSignals.Values.ToList());
                    signaturesOscControl.Messages = Strings.DefaultSignaturesForOsc;

                    StartRead();
                    break;
                case ModbusType.FILE_SYSTEM:
                    UpdateStatus(READING_BDLIST, true);
                    // The file path sizes the progress bar to 6 steps, and SignaturesListRead
                    // continues the chain when the read ends.
                    SetValueProgressBar(6);
                    _fileDriver.ReadFile(SignaturesListRead, LIST_FILE_NAME);
                    break;
                case ModbusType.TCP:
                case ModbusType.TCP_EN:
                case ModbusType.DEFAULT:
                    // Baud rates below 921600 take the register path, as PARAMETERS does; for
                    // example, 115200 reads registers while 921600 reads files.
                    if (this._device.MB.BaudeRate < 921600)
                    {
                        this.UpdateStatus(READING_CONFIG, true);
                        this.signaturesSignalsConfigControl.SignalsList = new List<string>(Strings.DefaultSignaturesSignals.Values);
                        this.signaturesSignalsConfigControl.AddedItemInList(Strings.RelaySignals.Values.ToList());
                        this.signaturesSignalsConfigControl.FillSignaturesSignalsDgv(
                            this.signaturesSignalsConfigControl.SignalsList,
                            Strings.DefaultSignaturesSignals.Values.ToList());
                        signaturesOscControl.Messages = Strings.DefaultSignaturesForOsc;
                        StartRead();
                    }
                    else
                    {
                        UpdateStatus(READING_BDLIST, true);
                        SetValueProgressBar(6);
                        _fileDriver.ReadFile(SignaturesListRead, LIST_FILE_NAME);
                    }
                    break;
            }
        }

        /// <summary>
        /// File-read callback. A null or empty buffer, a non-OK message or any parse error falls
        /// into the catch, which loads the defaults. Both outcomes go on to read the oscilloscope
        /// signatures file.
        /// </summary>
        private void SignaturesListRead(byte[] readBytes, string mes)
        {
            try
            {
                if (readBytes != null && readBytes.Length != 0 && mes == FileDriver.OPERATION_OK)
                {
                    using (StreamReader reader = new StreamReader(new MemoryStream(readBytes), Encoding.GetEncoding("windows-1251")))
                    using (XmlTextReader xmlReader = new XmlTextReader(reader))
                    {
                        // With no resolver, the reader does not fetch external DTDs or entities
                        // named in the file.
                        xmlReader.XmlResolver = null;
                        // The XML root element name comes from the device name through
                        // GetDeviceType, so a file with a different root fails to deserialize and
                        // the catch path is taken.
                        XmlRootAttribute root = new XmlRootAttribute(this._fileDriver.GetDeviceType(this._device.Info.Name));
                        XmlSerializer serializer = new XmlSerializer(typeof(ListsOfConfigurations), root);
                        ListsOfConfigurations lists = (ListsOfConfigurations)serializer.Deserialize(xmlReader);

                        //Исправление #1043 и #1056
                        if (Strings.ArcSensor && lists.SignalsList.MessagesList[8].Contains("резерв") || lists.SignalsList.MessagesList[8] == string.Empty)
                        {
                            lists.SignalsList.MessagesList[8] = "Пит.ЗДЗ";
                        }

                        this.signaturesSignalsConfigControl.SignalsList = lists.SignalsList.MessagesList;//сигналов

                        UpdateStatus("Чтение подписей успешно завершено. Идет чтение подписей сигналов осциллографа", true);
                        // The bar is set to 1 before the second file read starts.
                        SetValueProgressBar(1);
                        _fileDriver.ReadFile(SignaturesForOscListRead, LIST_FILE_NAME_FOR_OSC);
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                // The fallback matches the parameter path, so a failed file read still leaves
                // usable captions.
                this.signaturesSignalsConfigControl.SignalsList = new List<string>(Strings.DefaultSignaturesSignals.Values);
                this.signaturesSignalsConfigControl.AddedItemInList(Strings.RelaySignals.Values.ToList());
                this.signaturesSignalsConfigControl.FillSignaturesSignalsDgv(
                    this.signaturesSignalsConfigControl.SignalsList,
                    Strings.DefaultSignaturesSignals.Values.ToList());
                signaturesOscControl.Messages = Strings.DefaultSignaturesForOsc;
                UpdateStatus("Чтение подписей завершилось с ошибкой. Идет чтение подписей сигналов осциллографа", true);
                _fileDriver.ReadFile(SignaturesForOscListRead, LIST_FILE_NAME_FOR_OSC);
            }
        }

        /// <summary>
        /// Second callback in the chain. Whether the oscilloscope file reads or fails, it updates
        /// the string lists and then calls StartRead, so the configuration read always follows.
        /// </summary>
        private async void SignaturesForOscListRead(byte[] readBytes, string mes)
        {
            try
            {
                if (readBytes != null && readBytes.Length != 0 && mes == FileDriver.OPERATION_OK)
                {
                    using (StreamReader streamReader = new StreamReader(new MemoryStream(readBytes), Encoding.GetEncoding("windows-1251")))
                    using (XmlTextReader reader = new XmlTextReader(streamReader))
                    {
                        reader.XmlResolver = null;
                        XmlRootAttribute root = new XmlRootAttribute(this._fileDriver.GetDeviceType(this._device.Info.Name));
                        XmlSerializer serializer = new XmlSerializer(typeof(SignaturesForOsc), root);
                        SignaturesForOsc lists = (SignaturesForOsc)serializer.Deserialize(reader);

                        List<string> Discrets = lists.SignaturesDiskrets.MessagesList;
                        List<string> Channels = lists.SignaturesChannels.MessagesList;

                        // Discretes come first and channels after them; for example, 3 discretes
                        // and 2 channels give 5 entries, with the channels at indexes 3 and 4.
                        List<string> DiscretsAndChannels = new List<string>(Discrets.Concat(Channels));

                        signaturesOscControl.Messages?.Clear();
                        lists.Signatures.MessagesList?.Clear();
                        // The same list instance is given to both the control and the deserialized
                        // object, so a change made through either one shows up in the other.
                        signaturesOscControl.Messages = lists.Signatures.MessagesList = DiscretsAndChannels;

                        // The lists are updated before StartRead so the configuration read starts
                        // with the new captions in place.
                        await this.UpdateListsInStringsConfigAsync();
                        UpdateStatus("Чтение подписей сигналов осциллографа завершилось успешно. Чтение конфигурации", true);
                        StartRead();
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                // On failure, the lists are updated from whatever is already held, and the
                // configuration read still starts.
                UpdateStatus("Обновление сигналов на форме", true);
                await this.UpdateListsInStringsConfigAsync();
                UpdateStatus("Чтение подписей сигналов осциллографа завершилось с ошибкой. Чтение конфигурации", true);
                StartRead();
            }
        }

        /// <summary>
        /// Order of the write: lock check, confirmation, accepting the signals, validation and
        /// copy, duplicate check, then SaveStruct. Any step that fails returns before anything is
        /// sent.
        /// </summary>
        private async void WriteConfig()
        {
            // Считываем информацию о блокировке конфигурации
            await _device.LoadBlockConfigAndGroup();
            // The flag is set by the awaited LoadBlockConfigAndGroup. Returning here happens
            // before IsProcess is touched, so the buttons stay as they were.
            if (_device.IsNotCanWriteConfig)
            {
                MessageBox.Show("Запись конфигурации заблокирована!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The IP in the prompt comes from GetIp, so the user sees the same address that the
            // chosen structure will write.
            DialogResult result = MessageBox.Show($"Записать конфигурацию {this._device.Info.NameEltechnica} №{this._device.DeviceNumber}? " +
                $"\nВ устройство будет записан IP-адрес: {this.GetIp(this._device.DeviceType, this._device.DeviceVersion)}!",
                "Запись", MessageBoxButtons.YesNo);
            if (!(result == DialogResult.Yes))
            {
                UpdateStatus("Отмена записи конфигурации", false);
                return;
            }

            // The signal edits are accepted before validation, so the duplicate check below sees
            // them.
            this.signaturesSignalsConfigControl.AcceptSignals(false);
            UpdateStatus("Проверка уставок", true);
            // On false, WriteConfiguration has already released the buttons and reported the
            // error.
            if (!this.WriteConfiguration()) return;
            // Runs after the setpoints are copied into the configuration object but before
            // SaveStruct, so duplicate signals stop the write before anything reaches the device.
            // The signatures tab is then brought to the front.
            if (!this.signaturesSignalsConfigControl.CheckDublicatValue(null, true))
            {
                this.IsProcess = false;
                UpdateStatus("Ошибка записи конфигурации", false);
                this._configurationTabControl.SelectedTab = this._configurationTabControl.TabPages[this._signaturesSignalsPage.Name];
                MessageBox.Show("Дублирование значений. Сигналы не могут быть записаны!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            UpdateStatus(WRITING_CONFIG, true);
            switch ((DeviceType: this._device.DeviceType, Version: this._version, DiskretsCount: this._device.Info.DiskretsCount))
            {
                case var t when t.DeviceType == "MR771" && t.Version >= 1.21:
                    SetValueProgressBar(this._configuration771Vers121.Slots.Count);
                    // TimeSpan(100) is 100 ticks, which is 10 microseconds.
                    this._configuration771Vers121.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR771" && t.Version == 1.2:
                    SetValueProgressBar(this._configuration771Vers120.Slots.Count);
                    this._configuration771Vers120.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR771":
                    SetValueProgressBar(this._configuration771.Slots.Count);
                    this._configuration771.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15 && t.DiskretsCount == 114:
                    SetValueProgressBar(this._configurationObrBigVers315.Slots.Count);
                    this._configurationObrBigVers315.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.Version >= 3.15:
                    SetValueProgressBar(this._configurationOBRVers315.Slots.Count);
                    this._configurationOBRVers315.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR761OBR" && t.DiskretsCount == 114:
                    SetValueProgressBar(this._configurationObrBig.Slots.Count);
                    this._configurationObrBig.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.DeviceType == "MR761OBR":
                    SetValueProgressBar(this._configurationOBR.Slots.Count);
                    this._configurationOBR.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.Version >= 3.16:
                    SetValueProgressBar(this._configurationVers316.Slots.Count);
                    this._configurationVers316.SaveStruct(new TimeSpan(100));
                    break;

                case var t when t.Version == 3.15:
                    SetValueProgressBar(this._configurationVers315.Slots.Count);
                    this._configurationVers315.SaveStruct(new TimeSpan(100));
                    break;

                default:
                    SetValueProgressBar(this._configuration.Slots.Count);
                    this._configuration.SaveStruct(new TimeSpan(100));
                    break;
            }            
        }

        /// <summary>
        /// Converts the version string and picks the port-12 octet boxes for MR771 at 1.18 or
        /// higher, and for MR761, MR761OBR or MR762 at 3.13 or higher. All other cases use the
        /// first IP boxes; for example, MR761 with a converted version of 3.12 uses the first
        /// boxes.
        /// </summary>
        private string GetIp(string type, string version)
        {
            switch (type, Unicon.Common.Connection.Common.VersionConverter(version))            //версии до конвертаци в double
            {
                case ("MR771", var v771) when v771 >= 1.18:
                case ("MR761", var v761) when v761 >= 3.13:
                case ("MR761OBR", var v761Obr) when v761Obr >= 3.13:
                case ("MR762", var v762) when v762 >= 3.13:
                    // The octet texts are joined with dots exactly as typed; nothing here checks
                    // their range.
                    return this._ipPort12Hi2.Text + "." + this._ipPort12Hi1.Text + "." + this._ipPort12Lo2.Text + "." + this._ipPort12Lo1.Text;
                default:
                    return this._ip1Hi2.Text + "." + this._ip1Hi1.Text + "." + this._ip1Lo2.Text + "." + this._ip1Lo1.Text;
            }               
        }

        #endregion [Private Member]
    }
}
