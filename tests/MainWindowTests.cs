using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Forms;
using SYREDOR.Forms.DeviceConnectionForm;
using SYREDOR.Framework.BusinessLogic;
using SYREDOR.MBServer;
using SYREDOR.MR5;
using SYREDOR.MRUNIVERSAL;
using FileSharingForm = SYREDOR.MRUNIVERSAL.FileSharingService.FileSharingForm;
using Unicon.Common.Logging;
using Xunit;

namespace SYREDOR.Tests
{
    /// <summary>
    /// Start, adding and connecting devices and the device menu, run through the main window and
    /// the program's managers against the stand-in.
    /// </summary>
    [Collection("Program")]
    public class MainWindowTests
    {
        /// <summary>
        /// Both TCP link types show the "(TCP)" suffix, so the rows for TCP and TCP_EN expect this
        /// same caption.
        /// </summary>
        private const string MR761_TCP = "№1 Контроль РЗА771 (KRZA761 ver.3.16 (TCP))";

        private readonly StandIns _standIns;

        public MainWindowTests(StandIns standIns)
        {
            this._standIns = standIns;
            // Each test starts with only the project root, so NodeText finds only the nodes that
            // test adds.
            Ui.ResetTree();
        }

        [Fact]
        public void MainWindowHasTreeDeviceMenuAndLoadedTypes()
        {
            Assert.Equal(new[] { "Проект" }, Ui.Run(() => TreeManager.Tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
            Assert.Contains(typeof(UniversalDevice), DllLoader.DeviceTypes);
            Assert.Equal(new[] { "Контроль РЗА", "Контроль РЗА771" },
                Ui.Run(() => Texts(Ui.Field<ToolStripDropDownButton>(Ui.Window, "_addDeviceButton").DropDownItems)));

            // Plugins adds NodeDevice to the loaded types only inside this using block; the
            // asserted list is the order AddDeviceItems produces for all three types.
            using (new Plugins(typeof(NodeDevice)))
            {
                Assert.Equal(new[] { "Контроль-сеть=NodeDevice", "Контроль РЗА=K_RZA", "Контроль РЗА771=K_RZA_Universal" }, Ui.Run(() =>
                {
                    var item = new ToolStripMenuItem();
                    MenuManager.AddDeviceItems(item);
                    return item.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text + "=" + (i.Tag as Type)?.Name).ToArray();
                }));
            }
        }

        [Fact]
        public void DeviceMenuAddsDeviceWithChosenVersionAndForms()
        {
            {
                ToolStripItem item = Ui.Run(() =>
                {
                    var menu = new ContextMenuStrip();
                    MenuManager.AddDeviceItems(menu);
                    return menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Контроль РЗА771");
                });
                // Posted, because the click opens the modal version chooser.
                Ui.Post(() => item.PerformClick());
                var choose = Ui.WaitForm<ChooseVersion>();
                Ui.Run(() =>
                {
                    Ui.Field<ComboBox>(choose, "_versionComboBox").SelectedItem = "3.16";
                    Ui.Field<Button>(choose, "_okButton").PerformClick();
                });

                // The node appears only after the chooser closes, and its offline caption carries
                // the chosen version.
                WaitCaption(n => n.Tag is K_RZA_Universal, "№1 Контроль РЗА771 (оффлайн-режим ver.3.16)");
                // The device node sits under the project root and has two form nodes.
                Assert.Equal("Проект/Конфигурация,Работа с файлами", Ui.Run(() =>
                {
                    TreeNode node = Ui.Find(n => n.Tag is K_RZA_Universal);
                    return node.Parent.Text + "/" + string.Join(",", node.Nodes.Cast<TreeNode>().Select(n => n.Text));
                }));
            }
        }

        [Fact]
        public void UniversalButtonAddsUniversalDevice()
        {
            // This button adds a device without any dialog, so a plain Run is enough.
            Ui.Run(() => Ui.Field<ToolStripButton>(Ui.Window, "_universalDeviceButton").PerformClick());

            // The universal device has no version, so its caption ends in "ver.)".
            Assert.Equal("№1 Универсальное устройство (оффлайн-режим ver.)", Ui.NodeText(n => n.Tag is UniversalDevice));
            Assert.Equal("Добавлено устройство №1 Универсальное устройство",
                Ui.Run(() => Ui.Field<ListBox>(Ui.Window, "_messageList").Items.Cast<string>().Last()));
        }

        /// <summary>
        /// Connect: the version read decides the type; with no type for the model nothing is added
        /// </summary>
        [Theory]
        [InlineData(true, ModbusType.TCP, "Подключенное устройство №1 ", MR761_TCP)]
        [InlineData(true, ModbusType.TCP_EN, "Подключенное устройство №1 ", MR761_TCP)]
        [InlineData(false, ModbusType.TCP, "Тип устройства не определен.", null)]
        public void ConnectReadsVersionAndChoosesType(bool plugin, ModbusType link, string message, string caption)
        {
            // Without this type, the version read finds no type for the model. The type is
            // restored in finally, because DllLoader.DeviceTypes is shared by every test in the
            // collection.
            if (!plugin) DllLoader.DeviceTypes.Remove(typeof(K_RZA_Universal));
            try
            {
                Ui.Post(() => Ui.Field<ToolStripButton>(Ui.Window, "_connectButton").PerformClick());
                // The TCP row uses the plain TCP port and the TCP_EN row uses the Rtu port;
                // FillConnection picks combo index 2 for any link other than TCP.
                FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 1, link, link == ModbusType.TCP ? this._standIns.Tcp : this._standIns.Rtu);

                Assert.Equal(message, Ui.AnswerMessageBox(DialogResult.OK));
                Assert.Equal(caption, Ui.NodeText(n => n.Tag is Device));
                // The file sharing form node exists only when a device was added.
                Assert.Equal(plugin, Ui.NodeText(n => n.Tag as Type == typeof(FileSharingForm)) != null);
            }
            finally
            {
                if (!plugin) DllLoader.DeviceTypes.Add(typeof(K_RZA_Universal));
            }
        }

        /// <summary>
        /// A device that does not answer: the version read, its retry over the shorter range, the
        /// question, then the offline choice
        /// </summary>
        [Fact]
        public void MrClick_DeviceNotAnswering_RetriesAsksAndGoesOffline()
        {
            var relay = new Relay(this._standIns.Tcp);
            {
                Ui.Post(MenuManager.MrClick);
                // Unit number 2 with a 300 ms timeout makes the connection fail, as the question
                // asserted next shows.
                FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 2, ModbusType.TCP, relay.Port, 300);

                Assert.Equal("Не удалось подключиться к устройству! \nПодключиться оффлайн?", Ui.AnswerMessageBox(DialogResult.Yes));
                // Both requests use function 3 at 0x0500: the first asks for 0x20 registers, and
                // the retry asks for 0x10.
                Assert.Equal(new[] { "02 03 05 00 00 20", "02 03 05 00 00 10" }, ReadRequests(relay.Sent));

                var offline = Ui.WaitForm<ChoiseDeviceNameAndType>();
                Ui.Run(() =>
                {
                    Ui.Field<ComboBox>(offline, "_nameComboBox").SelectedItem = "MR761";
                    Ui.Field<ComboBox>(offline, "_versionComboBox").Text = "3.16";
                    Ui.Field<TextBox>(offline, "_plantTextBox").Text = "T8N4D40R35";
                    Ui.Field<Button>(offline, "_okButton").PerformClick();
                });
                WaitCaption(n => n.Tag is K_RZA_Universal, "№2 Контроль РЗА771 (оффлайн-режим ver.3.16)");

                Click(Ui.Run(() => Ui.Find(n => n.Tag is K_RZA_Universal)), "Посмотреть информацию об устройстве");
                var about = Ui.WaitForm<AboutDevice>();
                Assert.Equal("2 MR761 3.16 T8N4D40R35 оффлайн", Ui.Run(() => string.Join(" ", new[] { 0, 1, 2, 3, 7 }
                    .Select(i => Ui.Field<TextBox>(about, "_infoTextBox").Lines[i].Split(':')[1].Trim()))));
            }
        }

        /// <summary>
        /// A device that does not answer and the offline question declined: its link is closed
        /// </summary>
        [Fact]
        public void MrClick_OfflineDeclined_ClosesTheLink()
        {
            var relay = new Relay(this._standIns.Tcp);
            Ui.Post(MenuManager.MrClick);
            FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 2, ModbusType.TCP, relay.Port, 300);

            Assert.Equal("Не удалось подключиться к устройству! \nПодключиться оффлайн?", Ui.AnswerMessageBox(DialogResult.No));
            // The link is closed after the answer, so the relay's flag is polled.
            Ui.WaitFor(() => relay.Closed, () => "the link closed");
            Assert.Null(Ui.NodeText(n => n.Tag is Device));
        }

        /// <summary>
        /// A device added while another device's version answer shows its message: neither waits
        /// for the other
        /// </summary>
        [Fact]
        public void AddDevice_WhileAnotherDevicesVersionMessageIsOpen()
        {
            var device = new K_RZA_Universal { Info = { Name = "MR761", Version = "3.15" } };
            Ui.Run(() => TreeManager.AddDeviceNode(device, null, true));
            Click(TreeManager.GetDeviceNode(device), "Подключиться");
            FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 1, ModbusType.TCP, this._standIns.Tcp);
            // Waits only until the message box is open, without answering, so the second device is
            // added while the box is still showing.
            Ui.WaitMessageBox();

            // Adding the second device has to return even though the first message box is still
            // unanswered.
            Ui.Run(() => TreeManager.AddDeviceNode(new K_RZA_Universal { Info = { Name = "MR761", Version = "3.16" } }, null, true));
            Assert.Equal("Для устройства 1 версия не совпадает. Будет загружена версия из устройства", Ui.AnswerMessageBox(DialogResult.OK));
            // The boxes are answered in order: first the version mismatch, then the connection
            // confirmation.
            Assert.Equal("Подключенное устройство №1 ", Ui.AnswerMessageBox(DialogResult.OK));
            // The caption now shows the version loaded from the device.
            WaitCaption(n => n.Tag == device, MR761_TCP);
        }

        [Fact]
        public void DeviceMenuConnectsCaptionsLogsAndDeletes()
        {
            Ui.Run(() => Ui.Field<ToolStripButton>(Ui.Window, "_universalDeviceButton").PerformClick());
            TreeNode node = Ui.Run(() => Ui.Find(n => n.Tag is UniversalDevice));
            var device = (Device)node.Tag;
            Assert.DoesNotContain("Отключиться", MenuTexts(node));

            // Logging is switched on before connecting, so the version read gets written to the
            // log.
            Click(node, "Включить логгирование");
            Click(node, "Подключиться");
            FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 1, ModbusType.TCP, 1);
            Assert.Equal("Не удалось подключиться к устройству!", Ui.AnswerMessageBox(DialogResult.OK));
            Click(node, "Подключиться");
            FillConnection(Ui.WaitForm<DeviceConnectionForm>(), 1, ModbusType.TCP, this._standIns.Tcp);
            // The caption of a connected universal device ends with a space and has nothing in
            // parentheses.
            WaitCaption(n => n == node, "№1 Универсальное устройство ");
            Ui.WaitFor(() => device.Info.ConnectionPort == DeviceInfo.ConnectionPortEnum.TCPIP, () => "the connection port");
            string[] items = MenuTexts(node);
            Assert.Contains("Отключиться", items);
            Assert.DoesNotContain("Освободить порт", items);

            Click(node, "Отключить логгирование");
            // The log must contain the version read as the tail of the TCP header (length 6),
            // followed by unit 1, function 3, address 0x0500 and 0x20 registers.
            Assert.Contains(Directory.GetFiles(Logger.LogDirectory), f => File.ReadAllText(f).Contains("00 06 01 03 05 00 00 20"));

            Click(node, "Сменить подпись устройства");
            var captionForm = Ui.WaitForm<ChangeDeviceCaptionForm>();
            Ui.Run(() =>
            {
                // The spaces around the caption are trimmed when it is shown in brackets.
                Ui.Field<TextBox>(captionForm, "_captionTextBox").Text = " Щит 1 ";
                Ui.Field<Button>(captionForm, "_okButton").PerformClick();
            });
            WaitCaption(n => n == node, "№1 Универсальное устройство [Щит 1] ()");
            // Changing only the number updates the caption; polling waits for that update.
            device.DeviceNumber = 3;
            WaitCaption(n => n == node, "№3 Универсальное устройство [Щит 1] ()");

            Click(node, "Отключиться");
            // Click waits until the UI thread has run the posted click, so the link is already
            // closed here.
            Assert.False(device.MB.Opened);
            Assert.DoesNotContain("Отключиться", MenuTexts(node));

            Click(node, "Удалить");
            // Deleting asks for confirmation, and answering OK removes the node.
            Assert.Equal("Удалить устройство Универсальное устройство?", Ui.AnswerMessageBox(DialogResult.OK));
            Ui.WaitFor(() => Ui.NodeText(n => n == node) == null, () => "the node removed");
        }

        [Fact]
        public void FormOpensForItsDeviceAndClosesWithPortOrNode()
        {
            {
                var device = new K_RZA_Universal { Info = { Name = "MR761", Version = "3.16" } };
                Ui.Run(() =>
                {
                    // With 40 filler nodes and the tree scrolled to the last one, the assertion
                    // below checks that the device still goes under the project root.
                    for (int i = 0; i < 40; i++) TreeManager.Tree.Nodes[0].Nodes.Add("узел " + i);
                    TreeManager.Tree.Nodes[0].Expand();
                    TreeManager.Tree.TopNode = TreeManager.Tree.Nodes[0].LastNode;
                    TreeManager.AddDeviceNode(device, null, true);
                });
                TreeNode deviceNode = TreeManager.GetDeviceNode(device);
                Assert.Same(TreeManager.Tree.Nodes[0], deviceNode.Parent);
                // Child 1 is the file sharing form node.
                TreeNode formNode = Ui.Run(() => deviceNode.Nodes[1]);

                FileSharingForm Open() => Ui.Run(() =>
                {
                    FormManager.Open(formNode);
                    FormManager.Open(formNode);
                    // The form is opened twice; Single throws if that created a second form.
                    return Application.OpenForms.OfType<FileSharingForm>().Single();
                });

                FileSharingForm form = Open();
                Assert.Same(device, Ui.Field<Device>(form, "_device"));
                // Freeing the port must close the forms opened for the device, just as removing
                // its node does.
                Ui.Run(() => TreeManager.FreePort(deviceNode));
                Assert.True(form.IsDisposed);

                form = Open();
                Ui.Run(() => TreeManager.RemoveDeviceNode(deviceNode, true));
                Assert.True(form.IsDisposed);
                Assert.Null(Ui.NodeText(n => n.Tag == device));
            }
        }

        /// <summary>
        /// The caption for each link and mode
        /// </summary>
        [Theory]
        [InlineData(true, ModbusType.RTU, "", "№1 Контроль РЗА771 (KRZA761 ver.3.16)")]
        [InlineData(true, ModbusType.TCP_EN, "Щит 1", "№1 Контроль РЗА771 [Щит 1] (KRZA761 ver.3.16 (TCP))")]
        public void ReplaceText_ShowsModeLinkAndCaption(bool connected, ModbusType link, string caption, string expected)
        {
            // Only connected rows exist, and connection mode mirrors the connected flag.
            var device = new K_RZA_Universal
            {
                DeviceNumber = 1,
                Caption = caption,
                IsConnect = connected,
                Info = { Name = "MR761", Version = "3.16", NameEltechnicaFromDevice = "KRZA761" },
                DeviceDlgInfo = { IsConnectionMode = connected }
            };
            // The link type decides the "(TCP)" suffix: it is present for TCP_EN and absent for
            // RTU. A non-empty caption appears in brackets.
            device.MB.SetModbusType(link);
            var node = new TreeNode { Tag = device };

            TreeManager.ReplaceText(node, device);

            Assert.Equal(expected, node.Text);
        }

        #region [Helpers]
        private static void WaitCaption(Func<TreeNode, bool> match, string caption)
        {
            string text = null;
            // The text from the last poll is kept so a timeout message can show what was actually
            // on screen.
            Ui.WaitFor(() => (text = Ui.NodeText(match)) == caption, () => $"the caption \"{caption}\", shown \"{text}\"");
        }

        private static string[] Texts(ToolStripItemCollection items) => items.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();

        private static ContextMenuStrip Menu(TreeNode node)
        {
            // Selecting the node matches a right click in the main window; the menu is built from
            // a click event for that node and then given the delete item.
            TreeManager.Tree.SelectedNode = node;
            return MenuManager.AddDeleteItem(
                MenuManager.CreateDeviceNodeMenu(new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0)));
        }

        private static string[] MenuTexts(TreeNode node) => Ui.Run(() => Texts(Menu(node).Items));

        /// <summary>
        /// Clicks an item of the node's context menu, built as the main window builds it
        /// </summary>
        private static void Click(TreeNode node, string text)
        {
            // The item is found on the UI thread and its click is posted, so a modal dialog it
            // opens does not block the test. The empty Run after the post waits until the UI
            // thread reaches that call.
            ToolStripItem item = Ui.Run(() => Menu(node).Items.OfType<ToolStripMenuItem>().Single(i => i.Text == text));
            Ui.Post(() => item.PerformClick());
            Ui.Run(() => 0);
        }

        private static void FillConnection(DeviceConnectionForm form, int number, ModbusType link, int port, int timeout = 1000)
        {
            Ui.Run(() =>
            {
                Ui.Field<ComboBox>(form, "_deviceNumberComboBox").SelectedItem = number;
                Ui.Field<CheckBox>(form, "_connectionModeCheckBox").Checked = true;
                // Index 1 selects TCP and index 2 the other link type; the address is always
                // loopback.
                Ui.Field<ComboBox>(form, "_linkTypeComboBox").SelectedIndex = link == ModbusType.TCP ? 1 : 2;
                Ui.Field<TextBox>(form, "_ipTextBox").Text = "127.0.0.1";
                Ui.Field<NumericUpDown>(form, "_tcpPortNumericUpDown").Value = port;
                Ui.Field<NumericUpDown>(form, "_timeoutNumericUpDown").Value = timeout;
                Ui.Field<Button>(form, "_okButton").PerformClick();
            });
        }

        /// <summary>
        /// Unit number and PDU of each Modbus TCP read request in a recorded stream
        /// </summary>
        private static string[] ReadRequests(byte[] sent) => Enumerable.Range(0, sent.Length / 12)
            .Select(i => BitConverter.ToString(sent, i * 12 + 6, 6).Replace("-", " ")).ToArray();
        #endregion [Helpers]
    }
}
