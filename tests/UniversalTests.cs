/*
 * Drives the MR-Universal ConfigurationForm and FileSharingForm on the shared UI thread against
 * the simulated devices of the StandIns fixture, and checks the layout and file rules beneath
 * them. Prepare loads a known baseline into device 1's registers through a separate Modbus probe.
 * OpenRead opens a connected form and waits for its read status. With runs each test body with a
 * temporary file and then disposes the form and its link. Actions that raise modal message boxes
 * are queued with Ui.Post and answered with Ui.AnswerMessageBox, and private controls and methods
 * are reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Devices.Structures;
using SYREDOR.Forms.Export;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL;
using SYREDOR.MRUNIVERSAL.Configuration;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using Unicon.Common.Connection;
using FileSharingForm = SYREDOR.MRUNIVERSAL.FileSharingService.FileSharingForm;
using Xunit;

namespace SYREDOR.Tests
{
    /// <summary>
    /// The MR-Universal plug-in: the configuration form of an MR761 3.16, file exchange
    /// and the rules beneath them
    /// </summary>
    [Collection("Program")]
    public class UniversalTests
    {
        /// <summary>
        /// Register of the first network address. The configuration is written from 0x1000 and
        /// Baseline puts both addresses 5850 words in, so IP + 3 and IP + 7 are the last octets of
        /// the first and second address.
        /// </summary>
        private const ushort IP = 0x1000 + 5850;
        /// <summary>
        /// Plant of the simulated MR761, used for every device here unless a row gives another.
        /// </summary>
        private const string PLANT = "T8N4D40R35";
        private readonly StandIns _standIns;

        public UniversalTests(StandIns standIns)
        {
            this._standIns = standIns;
            // xUnit builds a new instance for each test, so every test starts from a fresh project
            // tree.
            Ui.ResetTree();
        }

        [Fact]
        public void FormReadsConfigurationAndShowsIt()
        {
            this.Prepare();
            With(this.OpenRead(), (form, path) =>
            {
                // Baseline values of group 0 as read from the device: Iттл 601, Iн 5, address
                // 192.168.0.10.
                Assert.Equal("192.168.0.10 601 5", Ip(form) + " " + Text(form, "_ittlTextBox") + " " + Text(form, "_inpInTextBox"));
            });
        }

        [Fact]
        public void WriteAsksNamingIpThenWritesConfigurationRelaysAndBit()
        {
            this.Prepare();
            With(this.OpenRead(), (form, path) =>
            {
                Ui.Run(() =>
                {
                    // Changes only the last octet of the second address, which the device holds at
                    // IP + 7.
                    Ui.Field<TextBox>(form, "_ipPort12Lo1").Text = "77";
                    var relays = Ui.Field<DataGridView>(form, "_virtualReleDataGrid");
                    // Row 0 is relay 1; Prepare left relay 2 at 2, 30, which must survive the
                    // write.
                    relays[1, 0].Value = "Д1";
                    relays[2, 0].Value = "20";
                });

                // The question is expected to name the device type and number and the new address.
                Assert.Equal("Записать конфигурацию KRZA761 №1? \nВ устройство будет записан IP-адрес: 192.168.0.77!", Write(form));
                Assert.Equal(77, this.Read(IP + 7, 1)[0]);
                // Prepare cleared coil 3328, and a successful write is expected to set it.
                Assert.True(this.Coil(3328));
                // Polled until the registers read 1, 20, 2, 30 or the 10-second timeout passes.
                Ui.WaitFor(() => this.Read(0x3000, 4).SequenceEqual(new ushort[] { 1, 20, 2, 30 }), () => "relay 1 written, relay 2 kept");
            });
        }

        [Theory]
        [InlineData(false, "300", "Обнаружены неккоректные уставки. Конфигурация не может быть записана.")]
        [InlineData(true, "77", "Запись конфигурации заблокирована!")]
        public void WriteRefusesBadValueAndLockedConfiguration(bool locked, string ip, string message)
        {
            this.Prepare();
            With(Open(this.Connected(), true), (form, path) =>
            {
                // 0x0D10 is the register Prepare clears; this row sets it to 1 before the click
                // when the configuration is to be locked.
                using (Modbus probe = this.Probe()) probe.WriteMultipleRegisters(1, 0x0D10, new[] { (ushort)(locked ? 1 : 0) });
                // 300 is outside the 0 to 255 octet range, so the unlocked row is refused after
                // the question; 77 is valid, so only the lock refuses the locked row.
                Ui.Run(() => Ui.Field<TextBox>(form, "_ip1Lo1").Text = ip);

                Ui.Post(() => Ui.Field<Button>(form, "_writeConfigBut").PerformClick());
                // A locked configuration is refused without a question, so only the unlocked row
                // answers one.
                if (!locked) Assert.StartsWith("Записать конфигурацию KRZA761 №1?", Ui.AnswerMessageBox(DialogResult.Yes));
                Assert.Equal(message, Ui.AnswerMessageBox(DialogResult.OK));
                // In both rows the device must still hold the baseline octet 10.
                Assert.Equal(10, this.Read(IP + 3, 1)[0]);
            });
        }

        [Fact]
        public void SavedFileLoadsBackAndAnotherDevicesFileIsRefused()
        {
            With(Open(Offline("MR761", "3.16"), true), (form, path) =>
            {
                // Saves the baseline, then changes group 0's Iттл to 700; loading the file back
                // must restore 601.
                Ui.Run(() => form.Serialize(path));
                Ui.Run(() => Ui.Field<TextBox>(form, "_ittlTextBox").Text = "700");
                Load(form, path);
                WaitStatus(form, "Файл " + path + " успешно загружен");
                Assert.Equal("601", Text(form, "_ittlTextBox"));

                // Renaming the type marker makes the saved file belong to another device.
                File.WriteAllText(path, File.ReadAllText(path).Replace("KRZA761_SET_POINTS", "KRZA771_SET_POINTS"));
                Load(form, path);
                Assert.Equal("Невозможно загрузить файл. Устройство не соответствует конфигурации.", Ui.AnswerMessageBox(DialogResult.OK));
            });
        }

        /// <summary>
        /// "Сохранить в HTML" (in the visible button row), the group chosen in ExportChoseGroup, the
        /// file named in the save dialog
        /// </summary>
        [Theory]
        [InlineData(0, "601 602 603 604 605 606")]
        [InlineData(3, "603")]
        public void HtmlHoldsAllGroupsOrTheChosenOne(int group, string values)
        {
            With(Open(Offline("MR761", "3.16"), true), (form, path) =>
            {
                // The button must lie inside the panel's client area, not merely exist.
                Assert.True(Ui.Run(() => Ui.Field<Panel>(form, "_buttonsPanel").ClientRectangle.Contains(Ui.Field<Button>(form, "_saveToXmlButton").Bounds)));
                Ui.Post(() => Ui.Field<Button>(form, "_saveToXmlButton").PerformClick());
                ExportChoseGroup choice = Ui.WaitForm<ExportChoseGroup>();
                Ui.Run(() =>
                {
                    // Index 0 exports all six groups, 601 to 606; index 3 exports only the group
                    // whose Iттл is 603, Groups[2] in Baseline.
                    Ui.Field<ComboBox>(choice, "_groupComboBox").SelectedIndex = group;
                    choice.DialogResult = DialogResult.OK;
                });
                Form save = null;
                // Mono's save dialog is a form named DialogForm, and its owner field is the file
                // dialog that holds the name box and the Save button.
                Ui.WaitFor(() => (save = Ui.Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible))) != null, () => "the save dialog");
                Ui.Run(() =>
                {
                    var dialog = Ui.Field<CommonDialog>(save, "owner");
                    Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = path + ".html";
                    Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
                });
                WaitStatus(form, "Файл " + path + ".html сохранен");

                string html = File.ReadAllText(path + ".html");
                File.Delete(path + ".html");
                Assert.Contains("<html>", html);
                // Collects the value cell after each Iттл_А label cell, in page order.
                Assert.Equal(values, string.Join(" ", Regex.Matches(html, @"<td>Iттл_А</td>\s*<td>(\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value)));
            });
        }

        [Fact]
        public void GroupsKeepValuesCopyResetAndClear()
        {
            With(Open(Offline("MR761", "3.16"), true), (form, path) =>
            {
                // Selecting a group in the combo shows that group's values, so Show both switches
                // and reads.
                string Show(int group) => Ui.Run(() =>
                {
                    Ui.Field<ComboBox>(form, "_setpointsComboBox").SelectedIndex = group;
                    return Ui.Field<TextBox>(form, "_ittlTextBox").Text;
                });
                Ui.Run(() => Ui.Field<TextBox>(form, "_ittlTextBox").Text = "700");
                // The 700 typed in group 0 survives switching to group 1 (602) and back.
                Assert.Equal("602 700", Show(1) + " " + Show(0));

                // Copies the shown group, 0 after Show(0), into the group at index 2, which then
                // shows 700 while index 3 keeps 604.
                Ui.Run(() => Ui.Field<ComboBox>(form, "_copySetpoinsGroupComboBox").SelectedIndex = 2);
                Click(form, "_copySetpointsButton");
                Assert.Equal("700 604", Show(2) + " " + Show(3));

                // Reset brings back the loaded values: group 0 returns to 601, and the shown group
                // at index 3 stays 604.
                Click(form, "_resetSetpointsButton");
                Assert.Equal("604 601", Text(form, "_ittlTextBox") + " " + Show(0));

                // Clear zeroes Iттл but leaves the network address at 192.168.0.10.
                Click(form, "_clearSetpointBtn");
                Assert.Equal("0 192.168.0.10", Text(form, "_ittlTextBox") + " " + Ip(form));
            });
        }

        [Fact]
        public void ResistancesShownPrimaryAndBackToSecondary()
        {
            With(Open(Offline("MR761", "3.16"), false), (form, path) =>
            {
                Ui.Run(() =>
                {
                    Ui.Field<TextBox>(form, "_ittlTextBox").Text = "600";
                    Ui.Field<TextBox>(form, "_inpInTextBox").Text = "5";
                    Ui.Field<TextBox>(form, "_kthlTextBox").Text = "100";
                    Ui.Field<TextBox[]>(form, "_second")[0].Text = "2";
                    Ui.Field<CheckBox>(form, "_resistCheck").Checked = true;
                });
                // The expected 1.6667 equals 2 × 100 ÷ (600 ÷ 5), rounded to four places.
                Assert.Equal("1.6667", Ui.Run(() => Ui.Field<TextBox[]>(form, "_primary")[0].Text));

                Ui.Run(() => Ui.Field<CheckBox>(form, "_resistCheck").Checked = false);
                // Unchecking converts back, giving the typed 2 in four-place form.
                Assert.Equal("2.0000", Ui.Run(() => Ui.Field<TextBox[]>(form, "_second")[0].Text));

                Ui.Run(() => Ui.Field<CheckBox>(form, "_resistCheck").Checked = true);
                // Clear with primary values shown must zero the shown primary value too.
                Click(form, "_clearSetpointBtn");
                Assert.Equal("0.0000", Ui.Run(() => Ui.Field<TextBox[]>(form, "_primary")[0].Text));
            });
        }

        /// <summary>
        /// A write with the resistances shown primary keeps the buttons taken while it runs (behind
        /// a query to a number no device answers)
        /// </summary>
        [Fact]
        public void WriteInPrimaryKeepsButtonsTakenUntilItEnds()
        {
            this.Prepare();
            With(this.OpenRead(), (form, path) =>
            {
                Ui.Run(() => Ui.Field<CheckBox>(form, "_resistCheck").Checked = true);
                Ui.Post(() => Ui.Field<Button>(form, "_writeConfigBut").PerformClick());
                Ui.WaitMessageBox();
                // Not awaited: a query to unit 2, which no device answers, goes out on the form's
                // own link, so the write is still running when the Read button is checked.
                Ui.Field<Device>(form, "_device").MB.ReadAsync("stall", 2, 0, 1);
                Ui.AnswerMessageBox(DialogResult.Yes);

                // The Read button must stay disabled while the write runs.
                Assert.False(Ui.Run(() => Ui.Field<Button>(form, "_readConfigBut").Enabled));
                Assert.Equal("Конфигурация записана", Ui.AnswerMessageBox(DialogResult.OK));
            });
        }

        [Fact]
        public void GooseVlsLsAndFButtonsWrittenAndReadBack()
        {
            this.Prepare();
            With(this.OpenRead(), (form, path) =>
            {
                Ui.Run(() =>
                {
                    Ui.Field<ComboBox>(form, "goin1").SelectedItem = "Да";
                    Ui.Field<ComboBox>(form, "operationBGS").SelectedItem = "Введено";
                    Ui.Field<CheckedListBox>(form, "VLSclb1Gr1").SetItemChecked(0, true);
                    Ui.Field<DataGridView>(form, "_lsAndDgv1Gr1")[1, 0].Value = "Да";
                    Ui.Field<ComboBox>(form, "_fButton1ComboBox").SelectedItem = "Команда 1";
                });
                // The signals control must be enabled for this connected MR761 3.16.
                Assert.True(Ui.Run(() => Ui.Field<Control>(form, "signaturesSignalsConfigControl").Enabled));
                Write(form);
            });
            // A new form with its own link reads the device again, so the values must come back
            // from the device's registers, not from the first form.
            With(this.OpenRead(), (form, path) => Assert.Equal("Да Введено True Да Команда 1", Ui.Run(() => string.Join(" ",
                Ui.Field<ComboBox>(form, "goin1").SelectedItem, Ui.Field<ComboBox>(form, "operationBGS").SelectedItem,
                Ui.Field<CheckedListBox>(form, "VLSclb1Gr1").GetItemChecked(0), Ui.Field<DataGridView>(form, "_lsAndDgv1Gr1")[1, 0].Value,
                Ui.Field<ComboBox>(form, "_fButton1ComboBox").SelectedItem))));
        }

        [Fact]
        public void FileSharingWritesFileAndReadsItBack()
        {
            // Pattern bytes run from 1 to 250 and repeat, so a short, shifted or zero-filled copy
            // would differ.
            byte[] data = Pattern(500);
            // Device 1 of the second simulator, whose file store is the folder StandIns.Files.
            var device = new K_RZA_Universal { DeviceNumber = 1, MB = StandIns.Connect(this._standIns.KrzaTcp, ModbusType.TCP), IsConnect = true };
            With(Ui.Run(() => new FileSharingForm(device)), (form, path) =>
            {
                // Fills both file names and clicks the button, then waits until the button panel
                // is enabled again, which marks the end of the transfer, and returns the status
                // text.
                string Do(string button)
                {
                    Ui.Run(() =>
                    {
                        Ui.Field<TextBox>(form, "_deviceFileTextBox").Text = "universal.bin";
                        Ui.Field<TextBox>(form, "_localFileTextBox").Text = path;
                        Ui.Field<Button>(form, button).PerformClick();
                    });
                    Ui.WaitFor(() => Ui.Run(() => Ui.Field<Panel>(form, "_buttonsPanel").Enabled), () => "the end of " + button);
                    return Ui.Run(() => Ui.Field<Label>(form, "_statusLabel").Text);
                }
                Ui.Run(form.Show);
                File.WriteAllBytes(path, data);

                Assert.Equal(FileDriver.OPERATION_OK, Do("_writeButton"));
                // The local file is deleted so the read must create it again.
                File.Delete(path);
                Assert.Equal("Файл прочитан (500 байт)", Do("_readButton"));
                Assert.Equal(data, File.ReadAllBytes(path));
            });
        }

        #region [Rules]
        [Theory]
        [InlineData("MR771", "1.21", PLANT, "771Vers121")]
        [InlineData("MR771", "1.20", PLANT, "771Vers120")]
        [InlineData("MR771", "1.14", PLANT, "771")]
        [InlineData("MR761OBR", "3.15", "T8N4D114R35", "ObrBigVers315")]
        [InlineData("MR761OBR", "3.15", PLANT, "OBRVers315")]
        [InlineData("MR761OBR", "3.10", "T8N4D114R35", "ObrBig")]
        [InlineData("MR761OBR", "3.10", PLANT, "OBR")]
        [InlineData("MR761", "3.16", PLANT, "Vers316")]
        [InlineData("MR761", "3.15", PLANT, "Vers315")]
        [InlineData("MR761", "3.10", PLANT, "")]
        public void Layout_ChosenByTypeVersionAndInputs(string name, string version, string plant, string layout)
        {
            With(Ui.Run(() => new ConfigurationForm(Offline(name, version, plant))), (form, path) =>
            {
                // Exactly one layout field may be set, and its suffix names the layout: MR761 3.10
                // uses the plain field, and MR761OBR with plant T8N4D114R35 uses a Big layout.
                Assert.Equal(new[] { "_currentSetpointsStruct" + layout }, typeof(ConfigurationForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.Name.StartsWith("_currentSetpointsStruct") && f.GetValue(form) != null).Select(f => f.Name));
            });
        }

        /// <summary>
        /// A file of the default layout 24 bytes short: 20 zero bytes after the first part, 4 before
        /// the input block
        /// </summary>
        [Fact]
        public void InitValues_LegacyFileGetsItsMissingPartsAsZeros()
        {
            With(Open(Offline("MR761", "3.10"), false), (form, path) =>
            {
                var config = Ui.Field<ConfigurationStruct>(form, "_currentSetpointsStruct");
                // The expected bytes rebuild the file with 20 zeros after the first part and 4
                // after the second; 20 + 4 = 24 brings it back to GetSize() bytes.
                int first = config.FirstPartSize, second = config.SecondPartSize;
                byte[] file = Pattern(config.GetSize() - 24), zeros = new byte[20];

                Assert.Equal(file.Take(first).Concat(zeros).Concat(file.Skip(first).Take(second)).Concat(zeros.Take(4)).Concat(file.Skip(first + second)),
                    InitValues(form, file, "_currentSetpointsStruct"));
            });
        }

        /// <summary>
        /// A 3.15 file of 12936 bytes grows to 13160; the 20 bytes at 11708 land at 11700
        /// </summary>
        [Fact]
        public void InitValues_Version315FileGrowsAndMovesNetworkSettings()
        {
            With(Open(Offline("MR761", "3.15"), false), (form, path) =>
            {
                byte[] file = Pattern(12936);

                byte[] result = InitValues(form, file, "_currentSetpointsStructVers315");

                // 13160 − 12936 = 224 bytes are added.
                Assert.Equal(13160, result.Length);
                // Bytes 0 to 11699 stay in place, the 8 bytes at 11700 to 11707 are dropped there,
                // and bytes 11708 to 11727 move to 11700 to 11719.
                Assert.Equal(file.Take(11700).Concat(file.Skip(11708).Take(20)), result.Take(11720));
            });
        }

        [Theory]
        [InlineData("KRZA771", PLANT, "Устройство не соответствует")]
        [InlineData("KRZA761", "T8N4D72R35", "Аппаратная часть не соответствует")]
        [InlineData("KRZA771", "T8N4D72R35", "Устройство и аппаратная часть не соответствует")]
        public void Deserialize_RefusesFileOfAnotherTypeOrPlant(string type, string plant, string message)
        {
            With(Open(Offline("MR761", "3.16"), false), (form, path) =>
            {
                Ui.Run(() => form.Serialize(path));
                // Rewrites the type and plant attributes of the saved file, and the refusal
                // message names which of them, or both, do not match.
                File.WriteAllText(path, File.ReadAllText(path).Replace($"TYPE=\"KRZA761\" CONFIG=\"{PLANT}\"", $"TYPE=\"{type}\" CONFIG=\"{plant}\""));

                Load(form, path);

                Assert.Equal($"Невозможно загрузить файл. {message} конфигурации.", Ui.AnswerMessageBox(DialogResult.OK));
            });
        }

        [Theory]
        [InlineData(true, 41, "Пит.ЗДЗ")]
        [InlineData(false, 40, "Д40")]
        public void Strings_ArcSensorAddsItsSupplySignal(bool arcSensor, int count, string last)
        {
            try
            {
                // Strings is static and shared; the arc sensor adds one signal, 41 instead of 40,
                // ending with Пит.ЗДЗ.
                Strings.InitDeviceInfo(new DeviceInfo { Name = "MR761", Version = "3.16", Plant = PLANT, ArcSensor = arcSensor });

                Assert.Equal(count + " " + last, Strings.DefaultSignaturesSignals.Count + " " + Strings.DefaultSignaturesSignals.Values.Last());
            }
            finally
            {
                // Restores MR761 3.16 with the default arc-sensor flag so later tests see the
                // usual list.
                Strings.InitDeviceInfo(new DeviceInfo { Name = "MR761", Version = "3.16", Plant = PLANT });
            }
        }
        #endregion [Rules]

        #region [Helpers]
        /// <summary>
        /// A new link to device 1's Modbus TCP port; each caller disposes it after one use.
        /// </summary>
        private Modbus Probe() => StandIns.Connect(this._standIns.Tcp, ModbusType.TCP);

        /// <summary>
        /// Group g: Iттл 601+g, Iн 5; oscillogram 10; both addresses 192.168.0.10 (at byte 11700)
        /// </summary>
        private static void Baseline(ConfigurationStructVers316 config)
        {
            for (int g = 0; g < 6; g++)
            {
                config.Setpoints.Groups[g].MeasureTransformer.ChannelI.Ittl = (ushort)(601 + g);
                config.Setpoints.Groups[g].MeasureTransformer.ChannelI.InpInValue = 5;
            }
            config.Oscope.Config.Size = 10;
            // Keeps the first 5850 words and puts the two addresses in the next 8; 5850 words are
            // the 11700 bytes named above, with bytes taken low first.
            config.InitStruct(Common.TOBYTES(config.GetValues().Take(5850).Concat(new ushort[] { 192, 168, 0, 10, 192, 168, 0, 10 }).ToArray(), false));
        }

        private void Prepare()
        {
            var config = new ConfigurationStructVers316();
            Baseline(config);
            ushort[] words = config.GetValues();
            using (Modbus probe = this.Probe())
            {
                // Writes the image in blocks of 100 registers from 0x1000, and the last block
                // takes what is left; 250 words, for example, go as 100, 100 and 50.
                for (int i = 0; i < words.Length; i += 100)
                {
                    probe.WriteMultipleRegisters(1, (ushort)(0x1000 + i), words.Skip(i).Take(100).ToArray());
                }
                // Unlocks the configuration, puts relay 1 at 0, 0 and relay 2 at 2, 30, and clears
                // coil 3328, so every test starts from the same device state.
                probe.WriteMultipleRegisters(1, 0x0D10, new ushort[] { 0 });
                probe.WriteMultipleRegisters(1, 0x3000, new ushort[] { 0, 0, 2, 30 });
                probe.WriteSingleCoil(1, 3328, false);
            }
        }

        private ushort[] Read(int start, ushort count)
        {
            using (Modbus probe = this.Probe()) return probe.ReadHoldingRegisters(1, (ushort)start, count);
        }

        /// <summary>
        /// A coil read with function 1, which the Modbus class frames but does not offer
        /// </summary>
        private bool Coil(ushort address)
        {
            using (Modbus probe = this.Probe())
            {
                // Calls the private Exchange with unit 1 and a function 1 request: start address
                // high and low byte, then a count of 0, 1.
                var answer = (byte[])typeof(Modbus).GetMethod("Exchange", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(probe, new object[] { (byte)1, new byte[] { 1, (byte)(address >> 8), (byte)address, 0, 1 } });
                // The third byte of the answer is taken as the coil status, in its lowest bit.
                return (answer[2] & 1) != 0;
            }
        }

        /// <summary>
        /// Device 1 on the simulated MR761's Modbus TCP port, in connection mode, with name,
        /// version and plant matching its identity reply, so the form reads it on Load.
        /// </summary>
        private K_RZA_Universal Connected() => new K_RZA_Universal
        {
            DeviceNumber = 1,
            MB = StandIns.Connect(this._standIns.Tcp, ModbusType.TCP),
            IsConnect = true,
            Info = { Name = "MR761", Version = "3.16", Plant = PLANT },
            DeviceDlgInfo = { IsConnectionMode = true }
        };

        /// <summary>
        /// A device with no link, for tests that only need the form and its layouts.
        /// </summary>
        private static K_RZA_Universal Offline(string name, string version, string plant = PLANT) =>
            new K_RZA_Universal { Info = { Name = name, Version = version, Plant = plant } };

        /// <summary>
        /// The form shown once its Load (a read, if connected) has ended; baseline: shown with the baseline
        /// </summary>
        private static ConfigurationForm Open(K_RZA_Universal device, bool baseline)
        {
            ConfigurationForm form = Ui.Run(() =>
            {
                var f = new ConfigurationForm(device);
                // The baseline goes into the 3.16 layout field before Show, so Load starts from
                // it.
                if (baseline) Baseline(Ui.Field<ConfigurationStructVers316>(f, "_currentSetpointsStructVers316"));
                f.Show();
                return f;
            });
            // The Write button becoming enabled is taken as the end of Load.
            Ui.WaitFor(() => Ui.Run(() => Ui.Field<Button>(form, "_writeConfigBut").Enabled), () => "the end of Load");
            return form;
        }

        private ConfigurationForm OpenRead()
        {
            ConfigurationForm form = Open(this.Connected(), false);
            // Waits for the status the read sets on success.
            WaitStatus(form, "Конфигурация прочитана");
            return form;
        }

        /// <summary>
        /// Runs test on the form and a temporary file, then closes the form and its link, deletes the file
        /// </summary>
        private static void With<T>(T form, Action<T, string> test) where T : Form
        {
            // GetTempFileName creates an empty file, which tests overwrite or name others after.
            string path = Path.GetTempFileName();
            try
            {
                test(form, path);
            }
            finally
            {
                // Runs in finally, so a failed assertion still frees the form and its link.
                Close(form);
                File.Delete(path);
            }
        }

        private static void Close(Form form) => Ui.Run(() =>
        {
            // Disposes the form, then the Modbus link of the form's device.
            form.Dispose();
            Ui.Field<Device>(form, "_device").MB.Dispose();
        });

        private static string Write(ConfigurationForm form)
        {
            // Posted rather than run, because the click opens a modal question and Run would wait
            // for it until its timeout.
            Ui.Post(() => Ui.Field<Button>(form, "_writeConfigBut").PerformClick());
            // Answers Yes, expects the confirmation and returns the question text.
            string question = Ui.AnswerMessageBox(DialogResult.Yes);
            Assert.Equal("Конфигурация записана", Ui.AnswerMessageBox(DialogResult.OK));
            return question;
        }

        /// <summary>
        /// Posted because loading may end in a modal message box.
        /// </summary>
        private static void Load(ConfigurationForm form, string path) => Ui.Post(() => form.Deserialize(path));

        private static void Click(Form form, string button) => Ui.Run(() => Ui.Field<Button>(form, button).PerformClick());

        /// <summary>
        /// i = 0 gives 1, i = 249 gives 250 and i = 250 gives 1 again, so no byte is zero.
        /// </summary>
        private static byte[] Pattern(int length) => Enumerable.Range(0, length).Select(i => (byte)(i % 250 + 1)).ToArray();

        /// <summary>
        /// Invokes the private InitValues with the file, then returns the chosen layout's words as
        /// bytes, low byte first.
        /// </summary>
        private static byte[] InitValues(ConfigurationForm form, byte[] file, string layout) => Ui.Run(() =>
        {
            typeof(ConfigurationForm).GetMethod("InitValues", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { file });
            return Common.TOBYTES(Ui.Field<StructBase>(form, layout).GetValues(), false);
        });

        /// <summary>
        /// On timeout the message also names the status that was shown instead.
        /// </summary>
        private static void WaitStatus(ConfigurationForm form, string status) =>
            Ui.WaitFor(() => Text(form, "_statusLabel") == status, () => "the status " + status + ", shown " + Text(form, "_statusLabel"));

        private static string Text(Form form, string field) => Ui.Run(() =>
        {
            object item = Ui.Field<object>(form, field);
            // The field is either a control or a ToolStripItem, such as a status label in a strip.
            return (item as Control)?.Text ?? ((ToolStripItem)item).Text;
        });

        /// <summary>
        /// Joins the octets of the first address in the order Hi2, Hi1, Lo2, Lo1.
        /// </summary>
        private static string Ip(Form form) => string.Join(".", new[] { "Hi2", "Hi1", "Lo2", "Lo1" }.Select(part => Text(form, "_ip1" + part)));
        #endregion [Helpers]
    }
}
