/*
 * Saves and loads a device's setpoint configuration as an XML file, and exports it to HTML.
 * Serialize picks one setpoint struct by device type, version and discrete count. It stores that
 * struct's values as Base64 in a head element with TYPE and CONFIG attributes, and adds a
 * SIGNATURES tree with the device and user names for the signals grid and the oscillograph grid.
 * Deserialize checks the attributes against the connected device, refills both grids,
 * reinitialises the form and passes the decoded bytes to InitValues, which pads shorter layouts.
 * SaveToHtml uses the same struct choice for HTML export, so the three switches must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SYREDOR.Devices.Structures;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SYREDOR.Forms;
using SYREDOR.Forms.Export;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.Resistance;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Properties;
using SYREDOR.Interfaces;
using Unicon.Common;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    public partial class ConfigurationForm : Form, IFormView, INodeView
    {
        /// <summary>
        ///     Сериализация
        /// </summary>
        /// <param name="fileName"></param>
        public void Serialize(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                // The root element is named after the device, and it is the document's only
                // top-level child. Deserialize looks up the head element under doc.FirstChild and
                // the SIGNATURES element under doc.LastChild, and both resolve to this root.
                doc.AppendChild(doc.CreateElement(this._device.Info.NameEltechnica));

                ushort[] values;

                List<string> deviceSignals;
                // The variable ends up holding the return value of SaveToFile, which overwrites
                // whatever was written to the out argument. Argument 1 gives the list stored under
                // SIGNATURES_IN_DEVICE and argument 2 the list stored under SIGNATURES_USERS.
                deviceSignals = this.signaturesSignalsConfigControl.SaveToFile(out deviceSignals, 1);

                List<string> userSignals;
                userSignals = this.signaturesSignalsConfigControl.SaveToFile(out userSignals, 2);

                List<string> deviceOscSignals;
                deviceOscSignals = this.signaturesOscControl.SaveToFile(out deviceOscSignals, 1);

                List<string> userOscSignals;
                userOscSignals = this.signaturesOscControl.SaveToFile(out userOscSignals, 2);

                XmlElement element = doc.CreateElement(this._device.Info.NameEltechnica + ConfigurationForm.XML_HEAD);
                // Cases are tried top to bottom and the first match wins, so their order decides
                // the struct. An MR771 at version 3.16 matches the first case (3.16 >= 1.21), not
                // the generic 3.16 case. An MR761OBR with 114 discretes at 3.15 takes
                // ObrBigVers315. The cases 1.2 and 3.15 are exact double constants, so version 1.2
                // and version 3.15 each match only their own case. InitValues and SaveToHtml
                // repeat this switch, and a file saved by one branch must be read by the same
                // branch.
                switch ((this._device.DeviceType, this._version, this._device.Info.DiskretsCount))
                {
                    case ("MR771", var x, _) when x >= 1.21:
                        values = this._currentSetpointsStruct771Vers121.GetValues();
                        break;
                    case ("MR771", 1.2, _):
                        values = this._currentSetpointsStruct771Vers120.GetValues();
                        break;
                    case ("MR771", _, _):
                        values = this._currentSetpointsStruct771.GetValues();
                        break;
                    case ("MR761OBR", var x, 114) when x >= 3.15:
                        values = this._currentSetpointsStructObrBigVers315.GetValues();
                        break;
                    case ("MR761OBR", var x, _) when x >= 3.15:
                        values = this._currentSetpointsStructOBRVers315.GetValues();
                        break;
                    case ("MR761OBR", _, 114):
                        values = this._currentSetpointsStructObrBig.GetValues();
                        break;
                    case ("MR761OBR", _, _):
                        values = this._currentSetpointsStructOBR.GetValues();
                        break;
                    case (_, var x, _) when x >= 3.16:
                        values = this._currentSetpointsStructVers316.GetValues();
                        break;
                    case (_, 3.15, _):
                        values = this._currentSetpointsStructVers315.GetValues();
                        break;
                    default:
                        values = this._currentSetpointsStruct.GetValues();
                        break;
                }
                // The ushort values are turned into bytes by TOBYTES and stored as Base64 text.
                // Deserialize reverses this with Convert.FromBase64String and gives the raw bytes
                // to InitValues.
                element.InnerText = Convert.ToBase64String(Unicon.Common.Connection.Common.TOBYTES(values, false));
                // TYPE is appended before CONFIG. Deserialize reads the two attributes by position
                // (index 0 and index 1), not by name, so this order has to be kept.
                XmlAttribute deviceType = doc.CreateAttribute("TYPE");
                deviceType.Value = this._device.Info.NameEltechnica;
                element.Attributes.Append(deviceType);
                XmlAttribute devicePlant = doc.CreateAttribute("CONFIG");
                devicePlant.Value = this._device.DevicePlant;
                element.Attributes.Append(devicePlant);
                if (doc.DocumentElement == null)
                {
                    throw new NullReferenceException();
                }

                // Under SIGNATURES_FOR_SIGN and SIGNATURES_FOR_OSC the two inner nodes share the
                // same names. Deserialize tells them apart only by position: the first child holds
                // device names and the last child holds user names.
                XmlElement outerSignatures = doc.CreateElement("SIGNATURES");
                XmlElement signalsNode = doc.CreateElement("SIGNATURES_FOR_SIGN");
                XmlElement oscNode = doc.CreateElement("SIGNATURES_FOR_OSC");
                XmlElement inDeviceNodeForSign = doc.CreateElement("SIGNATURES_IN_DEVICE");
                XmlElement inUsersNodeForSign = doc.CreateElement("SIGNATURES_USERS");
                XmlElement inDeviceNodeForOsc = doc.CreateElement("SIGNATURES_IN_DEVICE");
                XmlElement inUsersNodeForOsc = doc.CreateElement("SIGNATURES_USERS");

                // Для сигналов
                if (deviceSignals != null)
                {
                    for (int i = 0; i < deviceSignals.Count; i++)
                    {
                        // Each entry is numbered from 1, giving SIGNALS_1, SIGNALS_2 and so on. On
                        // load the names are ignored and the children are read in document order,
                        // so the list order is the only thing that carries meaning.
                        XmlElement inDeviceSignature = doc.CreateElement(String.Format("SIGNALS_{0}", i + 1));
                        XmlText signature = doc.CreateTextNode(deviceSignals[i]);

                        inDeviceSignature.AppendChild(signature);

                        inDeviceNodeForSign.AppendChild(inDeviceSignature);
                    }
                }

                if (userSignals != null)
                {
                    for (int i = 0; i < userSignals.Count; i++)
                    {
                        XmlElement userSignature = doc.CreateElement(String.Format("SIGNALS_{0}", i + 1));
                        XmlText signature = doc.CreateTextNode(userSignals[i]);

                        userSignature.AppendChild(signature);

                        inUsersNodeForSign.AppendChild(userSignature);
                    }
                }

                if (deviceOscSignals != null)
                {
                    for (int i = 0; i < deviceOscSignals.Count; i++)
                    {
                        XmlElement inDeviceSignature = doc.CreateElement(String.Format("SIGNALS_{0}", i + 1));
                        XmlText signature = doc.CreateTextNode(deviceOscSignals[i]);

                        inDeviceSignature.AppendChild(signature);

                        inDeviceNodeForOsc.AppendChild(inDeviceSignature);
                    }
                }

                if (userOscSignals != null)
                {
                    for (int i = 0; i < userOscSignals.Count; i++)
                    {
                        XmlElement userSignature = doc.CreateElement(String.Format("SIGNALS_{0}", i + 1));
                        XmlText signature = doc.CreateTextNode(userOscSignals[i]);

                        userSignature.AppendChild(signature);

                        inUsersNodeForOsc.AppendChild(userSignature);
                    }
                }

                // These appends fix the child order that Deserialize depends on.
                // SIGNATURES_FOR_SIGN comes before SIGNATURES_FOR_OSC, and inside each one the
                // device list comes before the user list.
                signalsNode.AppendChild(inDeviceNodeForSign);
                signalsNode.AppendChild(inUsersNodeForSign);
                oscNode.AppendChild(inDeviceNodeForOsc);
                oscNode.AppendChild(inUsersNodeForOsc);
                outerSignatures.AppendChild(signalsNode);
                outerSignatures.AppendChild(oscNode);

                // The Base64 head element is appended before SIGNATURES. Both are children of the
                // single root, and a null signal list still produces an empty section here.
                doc.DocumentElement.AppendChild(element);
                doc.DocumentElement.AppendChild(outerSignatures);
                doc.Save(fileName);
                // IsProcess is cleared on success and in the catch block. This keeps the form from
                // being left marked as busy.
                this.IsProcess = false;
                this._statusLabel.Text = "Файл " + fileName + " успешно сохранён";
            }
            catch (Exception)
            {
                // Any exception raised in the try block ends here, including failures while
                // reading the grids or the struct. That means a failure before doc.Save leaves no
                // file written.
                this._statusLabel.Text = "Ошибка сохранения файла " + fileName;
                MessageBox.Show(ConfigurationForm.FILE_SAVE_FAIL);
                this.IsProcess = false;
            }
        }

        /// <summary>
        ///     Десериализация
        /// </summary>
        /// <param name="fileName"></param>
        public async void Deserialize(string fileName)
        {
            // Because the method is async void, callers cannot await it. Completion is signalled
            // only through the status text, the progress bar and IsProcess. Exceptions thrown
            // after an await are still caught by this try block.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                // If the file was saved for a device with a different NameEltechnica, the head
                // element is not found here. In that case loading stops with a mismatch message
                // before any grid is touched.
                XmlNode configNode = doc.FirstChild.SelectSingleNode(this._device.Info.NameEltechnica + ConfigurationForm.XML_HEAD);
                if (configNode is null)
                {
                    this.UpdateStatus("Ошибка загрузки файла " + fileName, false);
                    this.StartStopProgressBar(false);
                    this.IsProcess = false;
                    MessageBox.Show(
                        @"Невозможно загрузить файл. Устройство не соответствует конфигурации."
                        , @"Ошибка загрузки файла конфигурации"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Hand);
                    return;
                }

                if (configNode.Attributes != null)
                {
                    // The attributes are read by index, and the order matches Serialize: index 0
                    // is TYPE and index 1 is CONFIG.
                    string type = configNode.Attributes[0]?.Value;
                    string partConfig = configNode.Attributes[1]?.Value;
                    // The combined check must come before the two single checks. Otherwise a file
                    // that matches neither the name nor the plant would show only the device-name
                    // message.
                    if (this._device.Info.NameEltechnica != type && this._device.DevicePlant != partConfig)
                    {
                        this.UpdateStatus("Ошибка загрузки файла " + fileName, false);
                        this.StartStopProgressBar(false);
                        this.IsProcess = false;
                        MessageBox.Show(
                            @"Невозможно загрузить файл. Устройство и аппаратная часть не соответствует конфигурации."
                            , @"Ошибка загрузки файла конфигурации"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Hand);
                        return;
                    }
                    if (this._device.Info.NameEltechnica != type)
                    {
                        this.UpdateStatus("Ошибка загрузки файла " + fileName, false);
                        this.StartStopProgressBar(false);
                        this.IsProcess = false;
                        MessageBox.Show(
                            @"Невозможно загрузить файл. Устройство не соответствует конфигурации."
                            , @"Ошибка загрузки файла конфигурации"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Hand);
                        return;
                    }
                    if (this._device.DevicePlant != partConfig)
                    {
                        this.UpdateStatus("Ошибка загрузки файла " + fileName, false);
                        this.StartStopProgressBar(false);
                        this.IsProcess = false;
                        MessageBox.Show(
                            @"Невозможно загрузить файл. Аппаратная часть не соответствует конфигурации."
                            , @"Ошибка загрузки файла конфигурации"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Hand);
                        return;
                    }

                }

                List<string> signalsInDeviceForSign = new List<string>();
                List<string> signalsUserForSign = new List<string>();
                List<string> signalsInDeviceForOsc = new List<string>();
                List<string> signalsUserForOsc = new List<string>();

                // If SIGNATURES is missing, outerNodeForSign is null and the next line throws.
                // Control then goes to the catch block, which shows FILE_LOAD_FAIL. The section
                // nodes are taken by position, exactly as Serialize appended them.
                XmlNode outerNodeForSign = doc.LastChild.SelectSingleNode("SIGNATURES");
                XmlNode signalsNode = outerNodeForSign.FirstChild;
                XmlNode oscNode = outerNodeForSign.LastChild;
                // If a section holds only one child, FirstChild and LastChild return the same
                // node. Both lists would then be read from it.
                XmlNode inDeviceNodeForSign = signalsNode.FirstChild;
                XmlNode inUsersNodeForSing = signalsNode.LastChild;
                XmlNode inDeviceNodeForOsc = oscNode.FirstChild;
                XmlNode inUsersNodeForOsc = oscNode.LastChild;

                // Для сигналов и осциллографа
                if (inDeviceNodeForSign != null)
                {
                    for (int i = 0; i < inDeviceNodeForSign.ChildNodes.Count; i++)
                    {
                        signalsInDeviceForSign.Add(inDeviceNodeForSign.ChildNodes[i].InnerText);
                    }
                }

                if (inUsersNodeForSing != null)
                {
                    for (int i = 0; i < inUsersNodeForSing.ChildNodes.Count; i++)
                    {
                        signalsUserForSign.Add(inUsersNodeForSing.ChildNodes[i].InnerText);
                    }
                }

                // The grid is cleared before either fill path, so rows from the previous
                // configuration never remain.
                this.signaturesSignalsConfigControl.ClearDgv();

                if (inDeviceNodeForSign != null || inUsersNodeForSing != null)
                {
                    // defaultSignals is the default signal list without any "резерв" (reserve) entry or
                    // "НЕТ" (none) entry, and the loaded lists are trimmed to match it.
                    List<string> defaultSignals = 
                        Strings.DefaultSignaturesSignals.Values.ToList();
                    defaultSignals.RemoveAll(i => i.ToLower() == "резерв");
                    defaultSignals.Remove("НЕТ");

                    // Each reserve entry is removed from the device list, and the user entry at
                    // the same index is removed with it, which keeps the two lists aligned. For
                    // example, device ["A","резерв","B"] with user ["x","y","z"] becomes ["A","B"]
                    // with ["x","z"]. The loop condition tests only two spellings, but FindIndex
                    // matches any letter case.
                    while (signalsInDeviceForSign.Contains("резерв") || signalsInDeviceForSign.Contains("РЕЗЕРВ"))
                    {
                        int index = signalsInDeviceForSign.FindIndex(i => i.ToLower() == "резерв");
                        signalsInDeviceForSign.RemoveAt(index);
                        signalsUserForSign.RemoveAt(index);
                    }

                    // This handles a file with one signal fewer than the current defaults when
                    // Strings.ArcSensor is set. The entry "Пит.ЗДЗ" is inserted at index 7 with an
                    // empty user name. For example, 39 loaded names against 40 defaults become 40,
                    // and the rest move down one place.
                    if (defaultSignals.Count == signalsInDeviceForSign.Count + 1 && Strings.ArcSensor)
                    {
                        signalsInDeviceForSign.Insert(7, "Пит.ЗДЗ");
                        signalsUserForSign.Insert(7, "");

                    }

                    // When the loaded device list is one longer than the defaults, the first "НЕТ"
                    // entry is dropped. The defaults had their own "НЕТ" removed above, so this
                    // brings the counts back into line.
                    if (defaultSignals.Count + 1 == signalsInDeviceForSign.Count)
                    {
                        signalsInDeviceForSign.Remove("НЕТ");
                    }

                    // In the same way, when the user list is one longer, its first empty string is
                    // removed.
                    if (defaultSignals.Count + 1 == signalsUserForSign.Count)
                    {
                        signalsUserForSign.Remove("");
                    }

                    // The cleaned default list and both loaded lists are passed in together, so
                    // the grid can match them row by row.
                    this.signaturesSignalsConfigControl.FillSignaturesSignalsDgvOnLoad(defaultSignals, signalsInDeviceForSign, signalsUserForSign);
                }
                else
                {
                    // When the file has no signal sections, the grid is filled from the control's
                    // current SignalsList and the full default list. That default list still
                    // includes any reserve and "НЕТ" entries.
                    this.signaturesSignalsConfigControl.FillSignaturesSignalsDgv(this.signaturesSignalsConfigControl.SignalsList,
                        Strings.DefaultSignaturesSignals.Values.ToList(), true);
                }

                if (inDeviceNodeForOsc != null)
                {
                    for (int i = 0; i < inDeviceNodeForOsc.ChildNodes.Count; i++)
                    {
                        signalsInDeviceForOsc.Add(inDeviceNodeForOsc.ChildNodes[i].InnerText);
                    }
                }

                if (inUsersNodeForOsc != null)
                {
                    for (int i = 0; i < inUsersNodeForOsc.ChildNodes.Count; i++)
                    {
                        signalsUserForOsc.Add(inUsersNodeForOsc.ChildNodes[i].InnerText);
                    }
                }

                this.signaturesOscControl.ClearDgv();
                if (inDeviceNodeForOsc != null || inUsersNodeForOsc != null)
                {
                    // The loaded device names become the control's Messages. They are also passed
                    // as the first list to the fill call, together with the discrete count minus
                    // two.
                    this.signaturesOscControl.Messages = signalsInDeviceForOsc;
                    this.signaturesOscControl.FillSignaturesSignalsDgv(signalsInDeviceForOsc, this._device.Info.DiskretsCount - 2,
                        null, true, signalsInDeviceForOsc, signalsUserForOsc);
                }
                else
                {
                    // Without oscillograph sections, the list passed here is empty, because
                    // nothing was read into it.
                    this.signaturesOscControl.FillSignaturesSignalsDgv(signalsInDeviceForOsc, this._device.Info.DiskretsCount - 2,
                        null, true);
                }

                // The decoded bytes are loaded only after UpdateListsInStringsConfigAsync and
                // InitAsync have both finished. InitValues therefore fills the structs as they
                // stand after initialisation, and ShowConfigurationAsync then displays them.
                this.UpdateStatus("Обновление сигналов", true);
                await this.UpdateListsInStringsConfigAsync();
                this.UpdateStatus("Инициaлиация объектов", true);
                await this.InitAsync();
                // If the head text is not valid Base64, FromBase64String throws a FormatException.
                // This is handled by the catch block below.
                byte[] values = Convert.FromBase64String(configNode.InnerText);

                this.InitValues(values);
                await this.ShowConfigurationAsync();
                this.UpdateStatus("Файл " + fileName + " успешно загружен", false);
                this.StartStopProgressBar(false);
                this.IsProcess = false;
            }
            catch (Exception)
            {
                this.UpdateStatus("Ошибка загрузки файла " + fileName, false);
                this.StartStopProgressBar(false);
                this.IsProcess = false;
                MessageBox.Show(ConfigurationForm.FILE_LOAD_FAIL);
            }
        }
        
        /// <summary>
        /// Fills the setpoint struct chosen by the same switch as Serialize. For the base MR771,
        /// MR761OBR and default structs, a byte array whose length differs from the expected size
        /// is first rebuilt. The rebuild keeps the first part, inserts 20 zero bytes, keeps the
        /// second part, inserts 4 zero bytes, and appends up to BlockInput.GetSize() bytes. Any
        /// later bytes are dropped.
        /// </summary>
        private void InitValues(byte[] values)
        {
            switch ((this._device.DeviceType, this._version, this._device.Info.DiskretsCount))
            {
                case ("MR771", var x, _) when x >= 1.21:
                    this._currentSetpointsStruct771Vers121.InitStruct(values);
                    break;
                case ("MR771", 1.2, _):
                    this._currentSetpointsStruct771Vers120.InitStruct(values);
                    break;
                case ("MR771", _, _):
                    // The expected length is GetSize() minus the count of IgnoredAddresses. Only a
                    // length that differs from it triggers the rebuild.
                    if (values.Length != this._currentSetpointsStruct771.GetSize() - this._currentSetpointsStruct771.IgnoredAddresses.Count)
                    {
                        var inital = new List<byte>();

                        // As a worked example, take FirstPartSize 100, SecondPartSize 50 and a
                        // BlockInput size of 10. An input of 160 bytes becomes 100 + 20 + 50 + 4 +
                        // 10 = 184 bytes. If the input is shorter, Take returns fewer bytes and
                        // the result is shorter by the same amount.
                        var stap1 = values.Take(this._currentSetpointsStruct771.FirstPartSize);
                        inital.AddRange(stap1);
                        for (int i = 0; i < 20; i++)
                        {
                            inital.Add(0);
                        }
                        var stap2 = values.Skip(stap1.Count())
                            .Take(this._currentSetpointsStruct771.SecondPartSize);
                        inital.AddRange(stap2);
                        for (int i = 0; i < 4; i++)
                        {
                            inital.Add(0);
                        }
                        inital.AddRange(values.Skip(stap1.Count() + stap2.Count())
                            .Take(this._currentSetpointsStruct771.BlockInput.GetSize()));
                        // This copies the list into an array of the same length, byte for byte in
                        // order.
                        var temp = new byte[inital.Count];
                        int jj = 0;
                        foreach (var value in inital)
                        {
                            temp[jj] = value;
                            jj++;
                        }
                        values = temp;
                    }
                    this._currentSetpointsStruct771.InitStruct(values);
                    break;
                case ("MR761OBR", var x, 114) when x >= 3.15:
                    this._currentSetpointsStructObrBigVers315.InitStruct(values);
                    break;
                case ("MR761OBR", var x, _) when x >= 3.15:
                    this._currentSetpointsStructOBRVers315.InitStruct(values);
                    break;
                case ("MR761OBR", _, 114):
                    // This uses the same rebuild as the MR771 branch, with the sizes taken from
                    // the 114-discrete MR761OBR struct.
                    if (values.Length != this._currentSetpointsStructObrBig.GetSize() - this._currentSetpointsStructObrBig.IgnoredAddresses.Count)
                    {
                        var inital = new List<byte>();

                        var stap1 = values.Take(this._currentSetpointsStructObrBig.FirstPartSize);
                        inital.AddRange(stap1);
                        for (int i = 0; i < 20; i++)
                        {
                            inital.Add(0);
                        }
                        var stap2 = values.Skip(stap1.Count())
                            .Take(this._currentSetpointsStructObrBig.SecondPartSize);
                        inital.AddRange(stap2);
                        for (int i = 0; i < 4; i++)
                        {
                            inital.Add(0);
                        }
                        inital.AddRange(values.Skip(stap1.Count() + stap2.Count())
                            .Take(this._currentSetpointsStructObrBig.BlockInput.GetSize()));
                        var temp = new byte[inital.Count];
                        int jj = 0;
                        foreach (var value in inital)
                        {
                            temp[jj] = value;
                            jj++;
                        }
                        values = temp;
                    }
                    this._currentSetpointsStructObrBig.InitStruct(values);
                    break;
                case ("MR761OBR", _, _):
                    // This uses the same rebuild again, with the sizes taken from the standard
                    // MR761OBR struct.
                    if (values.Length != this._currentSetpointsStructOBR.GetSize() - this._currentSetpointsStructOBR.IgnoredAddresses.Count)
                    {
                        var inital = new List<byte>();

                        var stap1 = values.Take(this._currentSetpointsStructOBR.FirstPartSize);
                        inital.AddRange(stap1);
                        for (int i = 0; i < 20; i++)
                        {
                            inital.Add(0);
                        }
                        var stap2 = values.Skip(stap1.Count())
                            .Take(this._currentSetpointsStructOBR.SecondPartSize);
                        inital.AddRange(stap2);
                        for (int i = 0; i < 4; i++)
                        {
                            inital.Add(0);
                        }
                        inital.AddRange(values.Skip(stap1.Count() + stap2.Count())
                            .Take(this._currentSetpointsStructOBR.BlockInput.GetSize()));
                        var temp = new byte[inital.Count];
                        int jj = 0;
                        foreach (var value in inital)
                        {
                            temp[jj] = value;
                            jj++;
                        }
                        values = temp;
                    }
                    this._currentSetpointsStructOBR.InitStruct(values);
                    break;
                case (_, var x, _) when x >= 3.16:
                    this._currentSetpointsStructVers316.InitStruct(values);
                    break;
                // Only a 3.15 array of exactly 12936 bytes is rearranged here. Every loop reads
                // from the untouched values array and writes into data, so the moves cannot
                // overwrite each other's source bytes.
                case (_, 3.15, _) when values.Length == 12936:
                    List<byte> data = new List<byte>(values);
                    // First the 56 bytes from 11700 to 11755 are zeroed. The bytes there are then
                    // rewritten by the moves below, or left at zero.
                    for (int i = 11700; i < 11756; i++)
                    {
                        data[i] = 0;
                    }
                    // Bytes 11700 to 11707 move 20 places up to 11720. Bytes 11708 to 11727 move 8
                    // places down to 11700. Source bytes 11728 to 11735 are not copied, so their
                    // slots stay at zero.
                    for (int i = 11700; i < 11708; i++)
                    {
                        data[i + 20] = values[i];
                    }
                    for (int i = 11708; i < 11728; i++)
                    {
                        data[i - 8] = values[i];
                    }
                    // Bytes 11736 to 11747 move to 11752 to 11763, which reaches past the zeroed
                    // range. Bytes 11740 to 11755 then go to 11736 to 11751.
                    for (int i = 11736; i < 11748; i++)
                    {
                        data[i + 16] = values[i];
                    }
                    for (int i = 11740; i < 11756; i++)
                    {
                        data[i - 4] = values[i];
                    }
                    // Each pass inserts one zero at index 11756, which adds 224 zero bytes in
                    // total. Everything from 11756 onward, including the bytes written there
                    // above, moves 224 places later. The result is 12936 + 224 = 13160 bytes.
                    for (int i = 11756; i < 11980; i++)
                    {
                        data.Insert(i, 0);
                    }
                    int temp2 = 0;
                    byte[] temp3 = new byte[data.Count];
                    foreach (var value in data)
                    {
                        temp3[temp2] = value;
                        temp2++;
                    }
                    values = temp3;
                    this._currentSetpointsStructVers315.InitStruct(values);
                    break;
                // A 3.15 array of any other length is given to the struct unchanged.
                case (_, 3.15, _):
                    this._currentSetpointsStructVers315.InitStruct(values);
                    break;
                default:
                    {
                        // This uses the same rebuild as the MR771 branch, with the sizes taken
                        // from the default struct.
                        if (values.Length != this._currentSetpointsStruct.GetSize() - this._currentSetpointsStruct.IgnoredAddresses.Count)
                        {
                            var inital = new List<byte>();

                            var stap1 = values.Take(this._currentSetpointsStruct.FirstPartSize);
                            inital.AddRange(stap1);
                            for (int i = 0; i < 20; i++)
                            {
                                inital.Add(0);
                            }
                            var stap2 = values.Skip(stap1.Count())
                                .Take(this._currentSetpointsStruct.SecondPartSize);
                            inital.AddRange(stap2);
                            for (int i = 0; i < 4; i++)
                            {
                                inital.Add(0);
                            }
                            inital.AddRange(values.Skip(stap1.Count() + stap2.Count())
                                .Take(this._currentSetpointsStruct.BlockInput.GetSize()));
                            var temp = new byte[inital.Count];
                            int jj = 0;
                            foreach (var value in inital)
                            {
                                temp[jj] = value;
                                jj++;
                            }
                            values = temp;
                        }
                        this._currentSetpointsStruct.InitStruct(values);
                        break;
                    }
            }
        }

        /// <summary>
        ///     Сохраняет из формы в HTML
        /// </summary>
        private void SaveToHtml()
        {
            try
            {
                // Export happens only if WriteConfiguration returns true. If it returns false,
                // nothing is exported, but IsProcess is still cleared below.
                if (this.WriteConfiguration())
                {
                    this._statusLabel.Text = @"Идет запись конфигурации в HTML";
                    ExportChoseGroup exportChoseGroup = new ExportChoseGroup();
                    // Cancelling the group dialog clears the status text and ends the export
                    // without writing anything.
                    if (exportChoseGroup.ShowDialog() != DialogResult.OK)
                    {
                        this.IsProcess = false;
                        this._statusLabel.Text = String.Empty;
                        return;
                    }

                    List<string> temp;
                    // This is the same struct choice as in Serialize and InitValues. For each
                    // struct, the export fields are filled first, and then the file is written
                    // from the selected groups.
                    switch ((this._device.DeviceType, this._version, this._device.Info.DiskretsCount))
                    {
                        case ("MR771", var x, _) when x >= 1.21:
                            this.InitStruct(this._currentSetpointsStruct771Vers121, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStruct771Vers121, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR771", 1.2, _):
                            this.InitStruct(this._currentSetpointsStruct771Vers120, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStruct771Vers120, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR771", _, _):
                            this.InitStruct(this._currentSetpointsStruct771, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStruct771, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR761OBR", var x, 114) when x >= 3.15:
                            this.InitStruct(this._currentSetpointsStructObrBigVers315, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructObrBigVers315, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR761OBR", var x, _) when x >= 3.15:
                            this.InitStruct(this._currentSetpointsStructOBRVers315, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructOBRVers315, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR761OBR", _, 114):
                            this.InitStruct(this._currentSetpointsStructObrBig, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructObrBig, exportChoseGroup.ExportGroups);
                            break;
                        case ("MR761OBR", _, _):
                            this.InitStruct(this._currentSetpointsStructOBR, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructOBR, exportChoseGroup.ExportGroups);
                            break;
                        case (_, var x, _) when x >= 3.16:
                            this.InitStruct(this._currentSetpointsStructVers316, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructVers316, exportChoseGroup.ExportGroups);
                            break;
                        case (_, 3.15, _):
                            this.InitStruct(this._currentSetpointsStructVers315, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStructVers315, exportChoseGroup.ExportGroups);
                            break;
                        default:
                            this.InitStruct(this._currentSetpointsStruct, out temp, exportChoseGroup);
                            this.SaveToHtml(this._currentSetpointsStruct, exportChoseGroup.ExportGroups);
                            break;
                    }
                }
                this.IsProcess = false;
            }
            catch (Exception)
            {
                // Any exception from the dialog, InitStruct or the HTML export shows this message
                // and clears IsProcess.
                MessageBox.Show(@"Ошибка сохранения");
                this.IsProcess = false;
            }
        }

        /// <summary>
        /// Записывает в структуру для экспорта
        /// </summary>
        private void InitStruct(IConfigurationCommon obj, out List<string> value, ExportChoseGroup exportChoseGroup)
        {
            obj.Signatures = new SignaturesForSaveXml();
            obj.SignaturesOsc = new SignaturesOscXml();
            // The version string is parsed with the invariant culture, so "3.15" reads as 3.15
            // whatever the system locale. A non-numeric version throws, and the exception is
            // caught by SaveToHtml.
            obj.DeviceVersion = Convert.ToDecimal(this._device.DeviceVersion, CultureInfo.InvariantCulture);
            obj.DeviceType = this._device.Info.Name;
            obj.DeviceTypeEltechnica = this._device.Info.NameEltechnica;
            obj.DeviceNumber = this._device.DeviceNumber.ToString();
            obj.DevicePlant = this._device.DevicePlant;
            // Arguments 0, 1 and 2 return the default, device and user lists. These are the same
            // selectors Serialize uses for its device and user lists.
            obj.Signatures.DefaultSignals = this.signaturesSignalsConfigControl.SaveToFile(out value, 0);
            obj.Signatures.DeviceSignals = this.signaturesSignalsConfigControl.SaveToFile(out value, 1);
            obj.Signatures.UserSignals = this.signaturesSignalsConfigControl.SaveToFile(out value, 2);
            obj.SignaturesOsc.DefaultSignals = this.signaturesOscControl.SaveToFile(out value, 0);
            obj.SignaturesOsc.DeviceSignals = this.signaturesOscControl.SaveToFile(out value, 1);
            obj.SignaturesOsc.UserSignals = this.signaturesOscControl.SaveToFile(out value, 2);
            obj.Primary = this._resistCheck.Checked;
            obj.SizeOsc = this._oscSizeTextBox.Text;
            // ExportGroups is read at indexes 0 to 5, so it must hold at least six entries.
            obj.Group1 = exportChoseGroup.ExportGroups[0];
            obj.Group2 = exportChoseGroup.ExportGroups[1];
            obj.Group3 = exportChoseGroup.ExportGroups[2];
            obj.Group4 = exportChoseGroup.ExportGroups[3];
            obj.Group5 = exportChoseGroup.ExportGroups[4];
            obj.Group6 = exportChoseGroup.ExportGroups[5];
            // The coefficient is rounded to four decimals, for example 0.123456 becomes 0.1235.
            obj.Koef = Math.Round(GetKoeff(), 4);
            obj.IsTwoIp = this._device.Info.IsTwoIp;
            obj.CurrentsCount = this._device.Info.CurrentsCount;
            obj.VoltagesCount = this._device.Info.VoltagesCount;
            obj.DiskretsCount = this._device.Info.DiskretsCount;
            obj.RelaysCount = this._device.Info.RelaysCount;
        }
        

        /// <summary>
        /// Builds the output name from the device name, the version with dots turned into
        /// underscores (3.15 becomes 3_15) and the pseudo-plant, or DevicePlant when the
        /// pseudo-plant is null. It then exports with the all-groups template or the single-group
        /// template. The status label shows the string returned by ExportGroupMain.
        /// </summary>
        private void SaveToHtml(StructBase str, ExportStruct group)
        {
            string typeFile;
            if (group == ExportStruct.All)
            {
                typeFile = this._device.Info.NameEltechnica + "_Уставки_версия_" + this._device.DeviceVersion.Replace(".", "_") + "_" + (this._device.Info.PsevdoPlant ?? this._device.DevicePlant) + "_все группы";
                this._statusLabel.Text = HtmlExport.ExportGroupMain(Resources.MrUniversalAll, typeFile, str);
            }
            else
            {
                // The D format specifier writes the enum's numeric value, so the name ends in
                // "группа" followed by that number.
                typeFile = $"{this._device.Info.NameEltechnica}_Уставки_версия_{this._device.DeviceVersion.Replace(".", "_")}_{this._device.Info.PsevdoPlant ?? this._device.DevicePlant}_группа{group:D}" ;
                this._statusLabel.Text = HtmlExport.ExportGroupMain(Resources.MrUniversalGroup, typeFile, str);
            }
        }
    }
}
