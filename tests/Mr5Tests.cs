using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Forms.DeviceConnectionForm;
using SYREDOR.Forms.ValidatingClasses;
using SYREDOR.Framework.BusinessLogic;
using SYREDOR.MBServer;
using SYREDOR.MR5;
using SYREDOR.MR5.v50;
using SYREDOR.MR5.v50.AlarmJournal.Structures;
using SYREDOR.MR5.v50.Configuration.Structures.Transformer;
using SYREDOR.MR5.v50.Measuring;
using Xunit;

namespace SYREDOR.Tests
{
    /// <summary>
    /// The MR5 plug-in: connect, file exchange, measuring group, alarm journal
    /// </summary>
    [Collection("Program")]
    public class Mr5Tests
    {
        private readonly StandIns _standIns;

        public Mr5Tests(StandIns standIns)
        {
            this._standIns = standIns;
            Ui.ResetTree();
        }

        [Fact]
        public void KrzaReplyGivesKrzaNodeWithItsForms()
        {
            Ui.Post(MenuManager.MrClick);
            var form = Ui.WaitForm<DeviceConnectionForm>();
            Ui.Run(() =>
            {
                // Only the mode, link and port are set; the unit number keeps the form's default.
                Ui.Field<CheckBox>(form, "_connectionModeCheckBox").Checked = true;
                Ui.Field<ComboBox>(form, "_linkTypeComboBox").SelectedIndex = 1;
                Ui.Field<NumericUpDown>(form, "_tcpPortNumericUpDown").Value = this._standIns.KrzaTcp;
                Ui.Field<Button>(form, "_okButton").PerformClick();
            });

            Assert.Equal("Подключенное устройство №1 ", Ui.AnswerMessageBox(DialogResult.OK));
            Assert.Equal("№1 Контроль РЗА (Контроль РЗА ver.50.06 (TCP)): Измерения, Работа с файлами", Ui.Run(() =>
            {
                TreeNode node = Ui.Find(n => n.Tag is K_RZA);
                return node.Text + ": " + string.Join(", ", node.Nodes.Cast<TreeNode>().Select(n => n.Text));
            }));
            Assert.Equal(50.06, ConfigParamsV50.CurrentVersion);
        }

        [Fact]
        public void FileSharingWritesReadsBackDeletesAndReportsMissingFile()
        {
            string local = Path.Combine(this._standIns.Files, "..", "local.bin");
            string copy = local + ".copy";
            // A varying byte pattern makes any shifted or truncated copy fail the comparison.
            byte[] data = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(local, data);
            FileSharingForm form = Ui.Run(() =>
            {
                var f = new FileSharingForm(this.Connect());
                f.Show();
                return f;
            });

            string Do(string button, string deviceFile, string localFile)
            {
                Ui.Run(() =>
                {
                    Ui.Field<TextBox>(form, "_deviceFileTextBox").Text = deviceFile;
                    Ui.Field<TextBox>(form, "_localFileTextBox").Text = localFile;
                    Ui.Field<Button>(form, button).PerformClick();
                });
                // The buttons panel is enabled again when an operation ends, and only then is the
                // status label read.
                Ui.WaitFor(() => Ui.Run(() => Ui.Field<Panel>(form, "_buttonsPanel").Enabled), () => "the end of " + button);
                return Ui.Run(() => Ui.Field<Label>(form, "_statusLabel").Text);
            }

            try
            {
                Assert.Equal(FileDriver.OPERATION_OK, Do("_writeButton", "data.bin", local));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(this._standIns.Files, "data.bin")));
                Assert.Equal("Файл прочитан (1000 байт)", Do("_readButton", "data.bin", copy));
                Assert.Equal(data, File.ReadAllBytes(copy));
                // An empty local path makes saving the local copy fail, even though the device
                // read succeeds.
                Assert.StartsWith("Не удалось записать локальный файл", Do("_readButton", "data.bin", ""));
                Assert.Equal(FileDriver.OPERATION_OK, Do("_deleteButton", "data.bin", copy));
                Assert.False(File.Exists(Path.Combine(this._standIns.Files, "data.bin")));
                Assert.Equal(FileDriver.FILE_NOT_FOUND, Do("_readButton", "data.bin", copy));
            }
            finally
            {
                Ui.Run(form.Close);
            }
        }

        [Fact]
        public void FileDriver_RefusesSecondOperationOnTheSameDevice()
        {
            var driver = new FileDriver(this.Connect(), null);
            var done = new System.Threading.ManualResetEventSlim();

            // The delete is accepted, and a second operation on the same device is refused while
            // it runs. Waiting for the delete's callback lets it finish before the test ends.
            Assert.True(driver.DeleteFile((ok, message) => done.Set(), "none.bin"));
            Assert.False(driver.ReadFile((bytes, message) => { }, "none.bin"));
            Assert.True(done.Wait(5000));
        }

        [Theory]
        [InlineData("50.06", 2, "Группа 3")]
        [InlineData("50.00", 1, "Резервная")]
        public void MeasuringFormShowsGroupThenNotDeterminedWhenDeviceStops(string version, ushort group, string text)
        {
            K_RZA device = this.Connect();
            // The version is set before the form is created; the group register at 0x600 gives
            // "Группа 3" from 2 under 50.06 and "Резервная" from 1 under 50.00.
            device.DeviceVersion = version;
            device.MB.WriteMultipleRegisters(1, 0x600, new[] { group });
            MeasuringFormV50 form = Ui.Run(() =>
            {
                var f = new MeasuringFormV50(device);
                f.Show();
                return f;
            });
            try
            {
                Ui.WaitFor(() => Ui.Run(() => Ui.Field<Label>(form, "_setpointLabel").Text) == text, () => text);
                // Disposing the link makes the form's reads fail, and the label then falls back to
                // "не определена".
                device.MB.Dispose();
                Ui.WaitFor(() => Ui.Run(() => Ui.Field<Label>(form, "_setpointLabel").Text) == "не определена", () => "не определена");
            }
            finally
            {
                Ui.Run(form.Close);
            }
        }

        [Fact]
        public void AlarmJournalReadFromDeviceAndDecoded()
        {
            K_RZA device = this.Connect();
            ConfigParamsV50.CurrentVersion = 50.06;
            // Record 0 at 0x2000: message 2, 05.03.24 14:07:09,12, stage 1 in group 2, phases A and
            // C with parameter 3 (Ia), value half scale, Ia 100, inputs 5. Record 1 (0x2040) empty.
            device.MB.WriteMultipleRegisters(1, 0x2000, new ushort[] { 2, 24, 3, 5, 14, 7, 9, 12, 0x0201, 0x0305, 32768, 100 });
            // Word 27 of the record holds the inputs, the same index the mask width test uses.
            device.MB.WriteMultipleRegisters(1, 0x2000 + 27, new ushort[] { 5 });
            // Record 1 is all zeros, which is what IsEmpty expects.
            device.MB.WriteMultipleRegisters(1, 0x2040, new ushort[28]);
            var journal = new MemoryEntity<AlarmJournalStructV50>(device, 0x2000);
            var read = new System.Threading.ManualResetEventSlim();
            // The handler is attached before LoadStruct so the completion cannot be missed.
            journal.AllReadOk += sender => read.Set();

            journal.LoadStruct();

            Assert.True(read.Wait(10000));
            AlarmJournalRecordStructV50 record = journal.Value.Records[0];
            Assert.Equal("05.03.24 14:07:09,12 Срабатывание I>> Группа 3 AC Ia",
                $"{record.GetTime} {record.Message} {record.Stage} {record.GroupOfSetpoints(50.06)} {record.TypeDamage} {record.WorkParametr}");
            Assert.Equal("2000.00 А", record.ValueParametr(Transformer(100, 10)));
            Assert.Equal((ushort)100, record.Ia);
            // At 50.06 the mask has 16 positions with the lowest bit first: 5 sets bits 0 and 2.
            // The mask width test shows 8 positions at 50.2.
            Assert.Equal("  1010000000000000", record.Discret);
            Assert.False(record.IsEmpty);
            Assert.True(journal.Value.Records[1].IsEmpty);
        }

        #region [Rules]
        /// <summary>
        /// A structure is its [Layout] fields in index order; its slots follow GetSlots
        /// </summary>
        [Fact]
        public void StructBase_LayoutValuesAndSlots()
        {
            // Slot 1 starts at 0x40, matching the second record at 0x2040 above.
            Assert.Equal(new[] { "0-1C", "40-5C" },
                ((Device.slot[])new AlarmJournalStructV50().GetSlots(0, true, 64)).Take(2).Select(s => $"{s.Start:X}-{s.End:X}").ToArray());
            // 32 records × 28 words × 2 bytes = 1792 bytes.
            Assert.Equal(32 * 28 * 2, new AlarmJournalStructV50().GetSize());
        }

        [Theory]
        [InlineData((ushort)0x0005, new[] { 0, 2 }, "D")]
        [InlineData((ushort)0x0007, new[] { 0, 1, 2 }, "XXXXX")]
        public void Validator_GetsAndSetsBitFields(ushort value, int[] bits, string expected)
        {
            var list = new System.Collections.Generic.List<string> { "A", "B", "C", "D" };

            // Value 5 at bits 0 and 2 gives 1 + 2 = 3, which is "D". Value 7 at bits 0, 1 and 2
            // gives 7, which is outside the list, so Get shows "XXXXX" and GetJornal shows the
            // number.
            Assert.Equal(expected, Validator.Get(value, list, bits));
            Assert.Equal(expected == "XXXXX" ? "7" : expected, Validator.GetJornal(value, list, bits));
            // "B" is index 1, so only the first listed bit is set on top of 0xF000. With bits 0
            // and 2, for example, that gives 0xF001.
            Assert.Equal((ushort)(0xF000 | (1 << bits[0])), Validator.Set("B", list, 0xF000, bits));
        }

        [Theory]
        [InlineData(50.2, 5, "  10100000")]
        public void AlarmRecord_MaskWidthFollowsVersion(double version, ushort inputs, string expected)
        {
            ConfigParamsV50.CurrentVersion = version;
            var record = new AlarmJournalRecordStructV50();
            // 27 zero words and then the inputs word; 5 shows as "  10100000" with 8 positions at
            // version 50.2.
            record.InitStruct(Unicon.Common.Connection.Common.TOBYTES(Enumerable.Repeat((ushort)0, 27).Concat(new[] { inputs }).ToArray(), false));

            Assert.Equal(expected, record.Discret);
        }

        [Theory]
        [InlineData((ushort)0x010B, "_AB", "In", "250.00 А")]
        [InlineData((ushort)0x1B00, "", "XXXXX", "")]
        public void AlarmRecord_DamageTypeParameterAndScaling(ushort type, string damage, string parametr, string value)
        {
            var record = new AlarmJournalRecordStructV50();
            // The damage type word sits at index 9 and the scaled value, 32768, at index 10.
            record.InitStruct(Unicon.Common.Connection.Common.TOBYTES(new ushort[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, type, 32768 }, false));

            Assert.Equal(damage, record.TypeDamage);
            Assert.Equal(parametr, record.WorkParametr);
            Assert.Equal(value, record.ValueParametr(Transformer(100, 100)));
        }
        #endregion [Rules]

        #region [Helpers]
        private K_RZA Connect()
        {
            // Each call opens its own connection; only the measuring test disposes one.
            return new K_RZA { DeviceNumber = 1, MB = StandIns.Connect(this._standIns.KrzaTcp, ModbusType.TCP), IsConnect = true };
        }

        private static MeasuringTransformerV50 Transformer(ushort tt, ushort ttnp)
        {
            var transformer = new MeasuringTransformerV50();
            // The transformer structure is built from two words, tt then ttnp.
            transformer.InitStruct(Unicon.Common.Connection.Common.TOBYTES(new[] { tt, ttnp }, false));
            return transformer;
        }
        #endregion [Helpers]
    }
}
