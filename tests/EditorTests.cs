using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SchemeEditorSystem;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;
using SYREDOR.NShape;
using static SYREDOR.NShape.WinFormsUI.CommandsList;
using Unicon.Common.Connection;
using Xunit;

namespace SYREDOR.Tests;

/// <summary>
/// The graphic scheme editor and UserCommandsGE (MenuResult has no behaviour of its own)
/// </summary>
[Collection("Program")]
public class EditorTests
{
    private readonly StandIns _standIns;

    /// <summary>
    /// Every test starts from an empty tree and the constructor's device info; a test that needs
    /// the lists empty replaces this info again before opening the form.
    /// </summary>
    public EditorTests(StandIns standIns)
    {
        this._standIns = standIns;
        Ui.ResetTree();
        Strings.InitDeviceInfo(new DeviceInfo { Name = "MR761", Version = "3.16", Plant = "T8N4D40R35" });
    }

    [Fact]
    public void WriteStoresArchiveInputsBitAndReadsBack()
    {
        Strings.InitDeviceInfo(new DeviceInfo()); // no form has filled the lists: the editor fills them
        // Zeroing the 96 registers and clearing the coil first means the assertions after the
        // write can only see values the editor wrote.
        using (var probe = this.Probe())
        {
            probe.WriteMultipleRegisters(1, 0x3100, new ushort[96]);
            probe.WriteSingleCoil(1, 0x0D00, false);
        }
        this.With(form =>
        {
            var diagram = Scheme(form);
            // The text is captured before the write, so the comparison after the read-back proves
            // that tabs, the diagram name and every shape property survive the round trip.
            string written = Ui.Run(() => Shown(form));
            Write(form);
            // Write has already answered the confirmation question; this answers the completion
            // message.
            Assert.EndsWith("успешно завершена.", Ui.AnswerMessageBox(DialogResult.OK));

            Assert.Equal("Схема записана", Status(form));
            Assert.True(File.Exists(this.Stored("GraphicsArch.bin")));
            var inputs = new ushort[96];
            (inputs[0], inputs[1], inputs[3], inputs[64], inputs[72]) = (43, 2, 7, 1 << 2 | 2 << 10, 1);
            using (var probe = this.Probe())
            {
                Assert.Equal(inputs, probe.ReadHoldingRegisters(1, 0x3100, 96));
                // This sends function 1 for one coil at 0x0D00 through the private Exchange, and
                // expects byte 2 of the reply to be 1, meaning the write set the coil.
                Assert.Equal(1, ((byte[])Call(probe, "Exchange", (byte)1, new byte[] { 1, 0x0D, 0, 0, 1 }))[2]);
            }

            // Clearing the shapes makes the final equality prove that they were loaded from the
            // device, not left over from before.
            Ui.Run(() => { diagram.Shapes.Clear(); form.CurrentDisplay.Select(); });
            Ui.Run(() => Click(form, "_readSchemeFromDevice"));
            // The read finishes asynchronously, so the status label is polled instead of waiting
            // for a message box.
            Ui.WaitFor(() => Status(form).EndsWith("завершено"), () => "the read");
            Assert.Equal(written, Ui.Run(() => Shown(form)));
        });
    }

    [Fact]
    public void BinFileGivesOneDiagramPerEntry()
    {
        // The file holds the five bytes shown followed by 29 zeros; loading it is expected to give
        // three diagrams, with the third one current and empty.
        File.WriteAllBytes(this.Stored("Graphics.bin"), new byte[] { 2, 0, 3, 0, 1 }.Concat(new byte[29]).ToArray());
        this.With(form =>
        {
            Ui.Run(() => Click(form, "toolStripButton2"));
            Ui.WaitFor(() => Ui.Run(() => Shown(form)) == "Схема 1,Схема 2,Схема 3 Схема 3: ", () => "the diagrams");
        });
    }

    // read: 0 - no archive, 1 - a file operation runs; write: 66 discrete or 25 analog inputs
    [Theory]
    [InlineData(0, "Отсутствует")]
    [InlineData(1, "Файл фархива")]
    [InlineData(66, "Дискретных")]
    [InlineData(25, "Аналоговых")]
    public void RefusesMissingOrBusyArchiveAndTooManyInputs(int inputs, string message)
    {
        // Removing any archive left by another test makes case 0 meet a store with no archive.
        File.Delete(this.Stored("GraphicsArch.bin"));
        this.With(form =>
        {
            // Values above 1 are the write cases, and 0 and 1 are the read cases.
            if (inputs > 1)
            {
                // 66 selects one list with 66 inputs; 25 selects 25 text shapes, each contributing
                // one analog input.
                Scheme(form, inputs > 25 ? new[] { new ListBase { Bases = new string[66], Signals = new string[66] } } : new Shape[25].Select(s => new TextCompositeBase()).ToArray());
                Write(form);
            }
            else Ui.Post(() =>
            {
                // Case 1 starts a 128 KiB file write on the same device just before the read, so
                // the read finds a file operation already running; the write's result is ignored.
                if (inputs == 1) new FileDriver(Ui.Field<Device>(form, "_device"), null).WriteFile((ok, m) => { }, new byte[1 << 17], "busy");
                Click(form, "_readSchemeFromDevice");
            });
            Assert.StartsWith(message, Ui.AnswerMessageBox(DialogResult.OK));
            // the write goes on after the warnings (a fault): its end is waited for
            if (inputs > 1) Ui.AnswerMessageBox(DialogResult.OK);
            // The progress bar hides when the operation ends; waiting for that keeps the form from
            // being disposed in the middle of the operation.
            Ui.WaitFor(() => Ui.Run(() => !Ui.Field<ToolStripProgressBar>(form, "_progressBar").Visible), () => "the end");
        });
    }

    // a folder where the device stores the archive: the write error; where the temporary project
    // is saved: the archive error, and the store keeps the user's project
    [Theory]
    [InlineData(true, "Ошибка при записи файла в устройство!")]
    [InlineData(false, "Ошибка при формировании архива графического ИЧМ!")]
    public void ArchiveNotStoredOrNotSavedIsReported(bool stored, string message)
    {
        string folder = stored ? this.Stored("GraphicsArch.bin") : Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "graphicsArchTemp.nspj");
        File.Delete(folder);
        Directory.CreateDirectory(folder);
        try
        {
            this.With(form =>
            {
                Scheme(form);
                Write(form);
                Assert.StartsWith(message, Ui.AnswerMessageBox(DialogResult.OK));
                // After the failure, the cached repository must not be left pointing at the
                // temporary project.
                Assert.NotEqual("graphicsArchTemp", Ui.Field<CachedRepository>(form, "_cachedRepository").Store.ProjectName);
            });
        }
        finally
        {
            // Runs in finally so later tests can create the file again.
            Directory.Delete(folder);
        }
    }

    // words: byte count, 1, 0, the compressed bytes low byte first (odd: the last one alone)
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void Archive_PacksProjectAndUnpacksIt(int odd)
    {
        // Takes the first generated text whose compressed length has the parity odd, so both the
        // even and the odd packing paths are run.
        byte[] file = Enumerable.Range(1, 50).Select(n => System.Text.Encoding.ASCII.GetBytes($"<p>{string.Concat(Enumerable.Range(0, n))}</p>"))
            .First(b => new ZIPCompressor().Compress(b).Length % 2 == odd), zip = new ZIPCompressor().Compress(file);
        string temp = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "graphicsArchTemp.nspj");
        File.WriteAllBytes(temp, file);
        this.With(form =>
        {
            byte[] words = Common.TOBYTES((ushort[])Call(form, "CompresseProject"), false);
            File.Delete(temp);
            // Worked example: with a compressed length of 41, the words hold the bytes 41, 0, 1,
            // 0, 0, 0, then 41 data bytes and one padding zero, 48 bytes in all; the single byte
            // for the length assumes fewer than 256 bytes.
            Assert.Equal(new byte[] { (byte)zip.Length, 0, 1, 0, 0, 0 }.Concat(zip).Concat(new byte[odd]), words);
            // Unpacking the words must give back exactly the original file bytes.
            Assert.Equal(file, (byte[])Call(form, "Uncompress", words));
        });
    }

    // input i: base (i + i / 4) % 4 in bits 2i, 2i + 1 of the base words, signal i % 17 of its base's list
    [Fact]
    public void ElementsGE_BasesAndRelaySignalsComeBack()
    {
        // Examples: i = 5 gives (5 + 1) % 4 = 2, and i = 12 gives (12 + 3) % 4 = 3, so every group
        // of eight inputs uses all four bases.
        Func<int, int> Base = i => (i + i / 4) % 4;
        var inputs = Enumerable.Range(0, 64).Select(i => new DiskretsInputSignals(Bases[Base(i)], new[] { RelaysSignals, Faults, Parameters, Gooses }[Base(i)][i % 17])).ToList();
        var analogs = Enumerable.Range(0, 24).Select(i => AnalogSignals[i % 10]).ToList();
        var elements = new ElementsGE();

        elements.FillStructForWriteSignals(inputs, analogs);

        // Word w packs inputs 8w to 8w + 7. For w = 0 the bases are 0,1,2,3,1,2,3,0, which gives 4
        // + 32 + 192 + 256 + 2048 + 12288 = 14820.
        Assert.Equal(Enumerable.Range(0, 8).Select(w => Enumerable.Range(0, 8).Sum(k => Base(w * 8 + k) << 2 * k)), elements.GetValues().Skip(64).Take(8).Select(v => (int)v));
        // Reading the signals back must return the same inputs in the same order.
        Assert.Equal(inputs, elements.GetDiskretsSignals());
        Assert.Equal(analogs, elements.GetAnalogSignals());
    }

    // command n: bits 4(n - 1)..4n - 1 counted across the six words
    [Fact]
    public void UserCommandsGE_CommandNIsNibbleNOfTheWords()
    {
        // Every nibble differs, so a command read from the wrong nibble changes the result.
        ushort[] words = { 0x3210, 0x7654, 0xBA98, 0xFEDC, 0x1357, 0x9BDF };
        var commands = new UserCommandsGE();
        commands.InitStruct(Common.TOBYTES(words, false));

        // Command n should equal nibble (n - 1) % 4 of word (n - 1) / 4; command 6, for example,
        // is bits 4 to 7 of 0x7654, which is 5. Element i of each CommandN array counts as bit i.
        Assert.Equal(Enumerable.Range(0, 24).Select(c => words[c / 4] >> c % 4 * 4 & 15), Enumerable.Range(1, 24).Select(n =>
            ((bool[])typeof(UserCommandsGE).GetProperty("Command" + n).GetValue(commands)).Select((bit, i) => bit ? 1 << i : 0).Sum()));
    }

    private Modbus Probe() => StandIns.Connect(this._standIns.KrzaTcp, ModbusType.TCP);

    private string Stored(string file) => Path.Combine(this._standIns.Files, file);

    // the editor of a connected MR761 3.16 (a stand-in with a file store)
    private void With(Action<DiagramDesignerMainForm> test)
    {
        // The device info matches the constructor's, and connection mode is on, so the editor
        // treats the device as online and uses the probe connection.
        var device = new K_RZA_Universal { DeviceNumber = 1, MB = this.Probe(), IsConnect = true, Info = { Name = "MR761", Version = "3.16", Plant = "T8N4D40R35", HaveGraphicEditor = true }, DeviceDlgInfo = { IsConnectionMode = true } };
        var form = Ui.Run(() => new DiagramDesignerMainForm(device));
        try
        {
            Ui.Run(form.Show);
            test(form);
        }
        finally
        {
            // Disposal runs even when the test throws, so the next test starts with a fresh form
            // and a fresh connection.
            Ui.Run(form.Dispose);
            device.MB.Dispose();
        }
    }

    // shapes on the editor's diagram; default: a text with a list (inputs 0 (ВЛС3), 1; analog Ia), a
    // list of three (input 2 unused, 3 to 5)
    private static Diagram Scheme(DiagramDesignerMainForm form, params Shape[] shapes) => Ui.Run(() =>
    {
        // When no shapes are passed, the default text shape and list are added; the diagram is
        // returned so a test can clear it later.
        Diagram diagram = form.CurrentDisplay.Diagram;
        var (b, r) = (Bases, RelaysSignals);
        foreach (Shape s in shapes.Length > 0 ? shapes : new Shape[]
        {
            new TextCompositeBase { Name = "T", WithList = true, AnalogSignal = "Ia", DiscretFirst = "ВЛС3", BaseSecond = b[1], DiscretSecond = Faults[2] },
            new ListBase { Name = "L", Bases = new[] { b[0], b[0], b[2] }, Signals = new[] { r[7], r[0], r[0] } }
        }) diagram.Shapes.Add(s);
        return diagram;
    });

    // tabs, current diagram, its shapes with all properties
    private static string Shown(DiagramDesignerMainForm form) => string.Join(",", Ui.Field<TabControl>(form, "displayTabControl").TabPages.Cast<TabPage>().Select(p => p.Text))
        + $" {form.CurrentDisplay.Diagram.Name}: " + string.Join(";", form.CurrentDisplay.Diagram.Shapes.Select(s => string.Join(" ",
        s.GetType().GetProperties().Select(p => p.GetValue(s)).Select(v => v is string[] a ? string.Join("|", a) : v))));

    /// <summary>
    /// The click is posted rather than run, because it opens a modal confirmation that the test
    /// thread has to answer with Yes.
    /// </summary>
    private static void Write(Form form)
    {
        Ui.Post(() => Click(form, "_writeSchemeToDevice"));
        Ui.AnswerMessageBox(DialogResult.Yes);
    }

    private static string Status(Form form) => Ui.Run(() => Ui.Field<ToolStripStatusLabel>(form, "_statusLabel").Text);

    private static void Click(Form form, string button) => Ui.Field<ToolStripButton>(form, button).PerformClick();

    /// <summary>
    /// Invokes a non-public instance method, looked up by name only.
    /// </summary>
    private static object Call(object owner, string method, params object[] args) => owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
}
