/*
 * Builds the WinForms menu items that add devices to the project tree, and the context menu for a
 * device node. Device types come from DllLoader's type list plus its name and image tables. An add
 * click creates a device through DeviceManager, adds a node through TreeManager, logs it and
 * raises DeviceAddBegin and DeviceAddEnd around the work. MrClick asks for connection settings and
 * tries to read the device version over Modbus, retrying once with a shorter address range through
 * the shared loadVersion flag, or falls back to an offline form. AddDeviceInProject then rebuilds
 * that probe device as a device of its concrete type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Forms;
using SYREDOR.Framework.Properties;
using SYREDOR.Interfaces;
using SYREDOR.Forms.DeviceConnectionForm;
using SYREDOR.MBServer;
using Unicon.Common.Logging;
using Unicon.Common.Configuration;
using Unicon.Common.DependencyInjection;
using Unicon.Common.Connection;

namespace SYREDOR.Framework.BusinessLogic
{
    /// <summary>
    /// All members are static, so the flag, the offline form and the event subscribers are shared
    /// by every menu and device in the process.
    /// </summary>
    public static class MenuManager
    {
        #region [Данные для добавления информации об устройствах]
        /// <summary>
        ///     Событие добавления устройства
        /// </summary>
        public static event DeviceAddHandler DeviceAddBegin;

        /// <summary>
        /// Raised after a creation attempt: with a null device and false when creation threw, or
        /// with the new device and true when it was added to the tree.
        /// </summary>
        public static event DeviceAddHandler DeviceAddEnd;

        #endregion [Данные для добавления информации об устройствах]

        /// <summary>
        ///     Вставить пункты с устройствами в меню
        /// </summary>
        public static void AddDeviceItems(ToolStripDropDownButton button)
        {
            // Unlike the ToolStripMenuItem overload, this one does not clear the drop-down first,
            // so existing items stay.
            GetDeviseItems(button);
        }

        /// <summary>
        /// Adds one item per loaded device type that has both a display name and an image. Text
        /// already present in the menu is skipped, so repeated calls add no duplicates.
        /// </summary>
        public static void AddDeviceItems(ContextMenuStrip curMenu)
        {
            foreach (Type deviceType in DllLoader.DeviceTypes)
            {
                string deviceName;
                Image deviceImage;
                try
                {
                    deviceName = DllLoader.DeviceNameHash[deviceType];
                    deviceImage = DllLoader.DeviceImageHash[deviceType];
                }
                catch (KeyNotFoundException)
                {
                    // A type missing from either table gets no menu item.
                    continue;
                }
                // The Type is kept in Tag, and OnAddDeviceItemClick reads it back from there to
                // create the device.
                var deviceItem = new ToolStripMenuItem(deviceName, deviceImage, OnAddDeviceItemClick)
                {
                    Tag = deviceType
                };
                if (!IsMenuAdded(curMenu.Items, deviceItem))
                {
                    curMenu.Items.Add(deviceItem);
                }
            }
        }

        /// <summary>
        /// Matches on display text only. Two different types with the same name count as one, so
        /// only the first of them is added.
        /// </summary>
        private static bool IsMenuAdded(ToolStripItemCollection menuColl, ToolStripMenuItem item)
        {
            bool result = false;
            foreach (ToolStripMenuItem menu in menuColl)
            {
                if (menu.Text == item.Text)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        ///     Выбор устройства для его добавления
        /// </summary>
        private static void GetDeviseItems(ToolStripDropDownItem rootItem)
        {
            var deviceItems = new List<ToolStripMenuItem>();
            ToolStripMenuItem controlS = null;

            // These two fixed entries are always appended at the end. Their Tag is set in the loop
            // only when a type with the exact name K_RZA or K_RZA_Universal is loaded; otherwise
            // it stays null.
            var mrBItem = new ToolStripMenuItem("Контроль РЗА", Resources.mr5, OnAddDeviceItemClick);
            var mrBItemUn = new ToolStripMenuItem("Контроль РЗА771", Resources.mrBig, OnAddDeviceItemClick);

            // Of the types with both a name and an image, only the one shown as "Контроль-сеть" is
            // kept for the menu.
            foreach (var deviceType in DllLoader.DeviceTypes)
            {
                if (deviceType.Name == "K_RZA")
                    mrBItem.Tag = deviceType;
                if (deviceType.Name == "K_RZA_Universal")
                    mrBItemUn.Tag = deviceType;
                string deviceName;
                Image deviceImage;
                try
                {
                    deviceName = DllLoader.DeviceNameHash[deviceType];
                    deviceImage = DllLoader.DeviceImageHash[deviceType];
                }
                catch (KeyNotFoundException)
                {
                    continue;
                }
                var deviceItem = new ToolStripMenuItem(deviceName, deviceImage, OnAddDeviceItemClick)
                {
                    Tag = deviceType
                };
                // Text already in the drop-down is skipped. After the Clear in the
                // ToolStripMenuItem overload nothing is skipped here.
                if (IsMenuAdded(rootItem.DropDownItems, deviceItem)) continue;
                if (deviceName == "Контроль-сеть")
                {
                    controlS = deviceItem;
                }

            }
            var toArray = deviceItems.ToArray();
            Array.Sort(toArray, new DefCompare());
            // Final order: "Контроль-сеть" if found, then "Контроль РЗА", then "Контроль РЗА771".
            // The fixed two are not checked for duplicates, so a caller that does not clear first
            // gets them again.
            if (controlS != null)
            {
                rootItem.DropDownItems.Add(controlS);
            }
            rootItem.DropDownItems.Add(mrBItem);
            rootItem.DropDownItems.Add(mrBItemUn);
        }

        /// <summary>
        ///     Добавить пункты с устройствами в конкретное меню
        /// </summary>
        public static void AddDeviceItems(ToolStripMenuItem rootItem)
        {
            try
            {
                // Clearing first makes the rebuild repeatable, and the fixed entries do not stack
                // up.
                rootItem.DropDownItems.Clear();
                GetDeviseItems(rootItem);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                MessageBox.Show(e.InnerException.Message + ". Исправление ошибки средствами программы невозможно.");
            }
        }

        /// <summary>
        ///     Обработка нажатия кнопки подключения
        /// </summary>
        public static void SetClick(object sender, EventArgs e)
        {
            // The sender must be a ToolStripButton. Whatever button is pressed, the type named
            // "UniversalDevice" is created, and the button text goes only into the event
            // arguments.
            var item = (ToolStripButton)sender;
            DeviceAddBegin?.Invoke(new DeviceAddEventArgs(null, item.Text, true));
            Device newDevice;
            // The new node is placed under the first root node, or passed a null parent when the
            // tree is empty.
            TreeNode rootTree = TreeManager.Tree.Nodes.Count == 0 ? null : TreeManager.Tree.Nodes[0];
            // This lookup is outside the try, so when no type named "UniversalDevice" is loaded,
            // the indexer throws to the caller instead of showing a message.
            var selectedType = DllLoader.DeviceTypes.Where(s => s.Name == "UniversalDevice").ToList()[0];
            try
            {
                newDevice = DeviceManager.CreateDevice(selectedType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DeviceAddEnd?.Invoke(new DeviceAddEventArgs(null, item.Text, false));
                return;
            }
            // When CreateDevice returns null without throwing, nothing is added and DeviceAddEnd
            // is not raised.
            if (newDevice != null)
            {
                TreeManager.AddDeviceNode(newDevice, rootTree, true);
                Log.AddDevice(newDevice);
                DeviceAddEnd?.Invoke(new DeviceAddEventArgs(newDevice, item.Text, true));
            }
        }

        /// <summary>
        /// Same flow as SetClick, but the type comes from the menu item's Tag, as set by
        /// AddDeviceItems or GetDeviseItems.
        /// </summary>
        public static void OnAddDeviceItemClick(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            DeviceAddBegin?.Invoke(new DeviceAddEventArgs(null, item.Text, true));
            Device newDevice;
            TreeNode rootTree = TreeManager.Tree.Nodes.Count == 0 ? null : TreeManager.Tree.Nodes[0];
            var selectedType = (Type)item.Tag;
            try
            {
                newDevice = DeviceManager.CreateDevice(selectedType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DeviceAddEnd?.Invoke(new DeviceAddEventArgs(null, item.Text, false));
                return;
            }
            if (newDevice != null)
            {
                TreeManager.AddDeviceNode(newDevice, rootTree, true);
                Log.AddDevice(newDevice);
                DeviceAddEnd?.Invoke(new DeviceAddEventArgs(newDevice, item.Text, true));
            }
        }

        /// <summary>
        /// Lets OnDeviceVersionLoadFail retry only once. MrClick resets it, and the first failure
        /// sets it to true, so a second failure in the same attempt is ignored.
        /// </summary>
        private static bool loadVersion = false;
        /// <summary>
        /// Подключение МР
        /// </summary>
        public static void MrClick()
        {
            loadVersion = false;
            // A null result means the dialog was dismissed, so nothing is created.
            DeviceDlgInfo info = DeviceManager.ShowDeviceNumberDlg();
            if (info == null) return;
            Device newDevice;
            try
            {
                newDevice = DeviceManager.CreateDevice(info);
               
            }
            catch (Exception e)
            {
                MessageBox.Show("Не удалось создать устройство!\n" + e.Message, "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Without connection mode or a live link, no version read is tried and the user goes
            // straight to the offline form.
            if (!newDevice.DeviceDlgInfo.IsConnectionMode || !newDevice.IsConnect)
            {
                OfflineMode(newDevice, info);
            }
            //если подключились - получить ответ устройства
            else
            {
                if (FeaturesConfigHelpers.IsEnabled(FeaturesConfig.UseRtuConnectionService))
                {
                    // Raises the port's timeout to 700 if it is lower, before the version read
                    // goes over it.
                    StaticContainer.Container
                        .Resolve<IRtuConnectionService>()
                        .SetMaxTimeoutIfLess(newDevice.PortNum, 700);
                }

                // The failure handler is attached before the read starts, so the first failure can
                // trigger the fallback range.
                newDevice._versionTaskFail += OnDeviceVersionLoadFail;
                // The first version read uses 0x500–0x520. The failure handler narrows it to
                // 0x500–0x510.
                newDevice._infoSlot = new Device.slot(0x500, 0x520);

                if (FeaturesConfigHelpers.IsEnabled(FeaturesConfig.UseRtuConnectionService))
                {
                    // With the connection service the load runs on the calling thread. Otherwise
                    // it runs on the thread pool while WaitAll blocks the caller, so either way it
                    // finishes before the checks below.
                    newDevice.LoadVersionTask(newDevice);
                }
                else
                {
                    Task connectionVersionTask = Task.Run(() => newDevice.LoadVersionTask(newDevice));
                    Task.WaitAll(connectionVersionTask);
                }

                if (FeaturesConfigHelpers.IsEnabled(FeaturesConfig.UseRtuConnectionService) &&
                    FeaturesConfigHelpers.IsEnabled(FeaturesConfig.EnableExtendedLoggingMode))
                {
                    Logger.SaveLog();
                }

                // Checked again after the version read, since the read may leave IsConnect false.
                if (!info.IsConnectionMode || !newDevice.IsConnect)
                {
                    // The Modbus link is closed before the question so the port is not held by a
                    // device that will work without it or is dropped.
                    TreeManager.CloseModbus(newDevice);
                    // Answering No drops the probe device, and nothing is added to the project.
                    if (MessageBox.Show("Не удалось подключиться к устройству! \nПодключиться оффлайн?",
                         "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        OfflineMode(newDevice, info);
                    }
                }
                else
                {
                    // A successful read fills Info, and AddDeviceInProject needs it to pick the
                    // concrete device type.
                    GetDeviceVersionAndType(newDevice);
                    if (FeaturesConfigHelpers.IsEnabled(FeaturesConfig.UseRtuConnectionService))
                    {
                        // The port name is built as "COM" plus the number; for example, PortNum 3
                        // gives "COM3".
                        StaticContainer.Container.Resolve<IRtuConnectionService>()
                            .TryUpdateExistingPortsConfiguration(new List<string> { "COM" + newDevice.PortNum });
                    }
                }
            }
        }

        /// <summary>
        /// The sender is the Device whose version read failed. Only the first call after MrClick
        /// acts, narrowing the address range and starting the read again.
        /// </summary>
        private static void OnDeviceVersionLoadFail(object sender)
        {
            if (!loadVersion)
            {
                loadVersion = true;

                Device device = (Device)sender;

                if (FeaturesConfigHelpers.IsEnabled(FeaturesConfig.UseRtuConnectionService) &&
                    FeaturesConfigHelpers.IsEnabled(FeaturesConfig.EnableExtendedLoggingMode))
                {
                    Logger.AddMessageToLog($"Попытка чтения версии по адресу: " +
                        $"[{device._infoSlot.Start.ToString("X")},{device._infoSlot.End.ToString("X")}]" +
                        $" не удалась. Следующая будет по адресу: [0x500, 0x510]");
                }
                device._infoSlot = new Device.slot(0x500, 0x510);

                // The pending query name is "version on task" plus the device number, for example
                // "version on task5" for device 5. It is removed so the retry does not run beside
                // the old query.
                device.MB.RemoveQuery("version on task" + device.DeviceNumber);
                device.LoadVersionTask(device);
            }
        }

        /// <summary>
        /// Получение версии и типа устройства
        /// </summary>
        /// <param name="device"></param>
        private static void GetDeviceVersionAndType(Device device)
        {
            // InitVersion and InitGE fill the device Info, which AddDeviceInProject reads to
            // decide the device type.
            device?.InitVersion();
            device?.InitGE();
            AddDeviceInProject(device);
        }

        /// <summary>
        /// One dialog instance is created when the class initializes and is reused for every
        /// offline addition, so its state carries over between calls.
        /// </summary>
        private static ChoiseDeviceNameAndType _offlineForm = new ChoiseDeviceNameAndType();
        /// <summary>
        /// Оффлайн режим работы программы
        /// </summary>
        private static void OfflineMode(Device device, DeviceDlgInfo deviceDlgInfo, string name = "")
        {
            // Cancel leaves the device out of the project; any other result goes on.
            if (_offlineForm.ShowDialog() == DialogResult.Cancel) return;
            device.DeviceNumber = deviceDlgInfo.DeviceNumber;
            // The Info chosen in the form decides the concrete type that AddDeviceInProject
            // creates.
            device.Info = _offlineForm.Info;
            AddDeviceInProject(device);
        }

        /// <summary>
        /// Добавление устройства в проект
        /// </summary>
        /// <param name="oldDevice"></param>
        public static void AddDeviceInProject(Device oldDevice)
        {
            DeviceAddBegin?.Invoke(new DeviceAddEventArgs(null, oldDevice.Info.NameEltechnica, true));
            Device newDevice;
            TreeNode rootTree = TreeManager.Tree.Nodes.Count == 0 ? null : TreeManager.Tree.Nodes[0];

            try
            {
                var type = oldDevice.Info.GetDeviceType();

                if (type == null)
                {
                    // The method stops here before a device is created. The Begin event above has
                    // already been raised.
                    MessageBox.Show("Тип устройства не определен.");
                    return;
                }

                newDevice = DeviceManager.CreateDeviceMR(type, oldDevice.DeviceDlgInfo, oldDevice.MB);
                newDevice.Info = oldDevice.Info;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DeviceAddEnd?.Invoke(new DeviceAddEventArgs(null, oldDevice.Info.NameEltechnica, false));
                return;
            }
            // Reached only when the type was found and creation succeeded. Because of the catch
            // above, failures never get this far.
            TreeManager.AddDeviceNode(newDevice, rootTree, true);
            Log.AddDevice(newDevice);
            DeviceAddEnd?.Invoke(new DeviceAddEventArgs(newDevice, oldDevice.Info.NameEltechnica, true));
            // Expands the first root node so that its children, including the new device, are
            // shown.
            TreeManager.Tree.Nodes[0].Expand();
        }

        /// <summary>
        /// A separator is added only when the menu already has items, so the menu never starts with
        /// one. The same menu is returned so the call can be chained.
        /// </summary>
        public static ContextMenuStrip AddDeleteItem(ContextMenuStrip menu)
        {
            if (menu.Items.Count > 0)
            {
                menu.Items.Add(new ToolStripSeparator());
            }
            menu.Items.Add("Удалить", Resources.delete, OnDeleteItemClick);
            return menu;
        }

        private static void OnDeleteItemClick(object sender, EventArgs e)
        {
            // Removes the node selected in the tree at the moment of the click, which is not
            // necessarily the node the menu was built for.
            TreeManager.OnRemoveNode(TreeManager.Tree.SelectedNode);
        }
        /// <summary>
        /// Orders strings that start with "РЗТ" before all others, and otherwise compares
        /// ordinally. For example, ("РЗТ-1", "МР") gives -1, ("МР", "РЗТ-1") gives 1, and equal
        /// strings give 0.
        /// </summary>
        class DefCompare : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (x.ToString().StartsWith("РЗТ") && x.ToString() == y.ToString()) return 0;
                else if (x.ToString().StartsWith("РЗТ") && x.ToString() != y.ToString()) return -1;
                else if (y.ToString().StartsWith("РЗТ") && x.ToString() != y.ToString()) return 1;
                else return string.CompareOrdinal(x.ToString(), y.ToString());
            }
        }

        #region [Контекстное меню устройсва]
        /// <summary>
        ///     Создает контекстное меню для устройств
        /// </summary>
        public static ContextMenuStrip CreateDeviceNodeMenu(TreeNodeMouseClickEventArgs e)
        {
            // Nodes that are not device nodes get an empty menu.
            var curMenu = new ContextMenuStrip();
            if (NodeManager.IsDeviceNode(e.Node))
            {
                var currentDevice = (Device)e.Node.Tag;

                // Each handler runs through MainWindow.InvokeAction and uses the device taken from
                // the clicked node when the menu was built.
                curMenu.Items.Add("Подключиться", new Bitmap(10, 10), (sender, args) => MainWindow.InvokeAction(() =>
                {
                    DeviceManager.ModbusInit();
                    // Starting values for the connection form: an empty slave list, mode switching
                    // on and slave address 1.
                    var slave = new List<int>(256);
                    var gotoRegim = true;
                    byte deviceSlaveAddress = 1;
                    var currentDeviceName = string.Empty;
                    try
                    {
                        // If reading the name throws, the form gets an empty string. A device that
                        // is not an INodeView yields null.
                        currentDeviceName = (currentDevice as INodeView)?.NodeName;
                    }
                    catch (Exception)
                    {

                    }
                    var deviceConnectionForm = new DeviceConnectionForm(currentDeviceName, DeviceManager.PortNumbers, slave,
                        gotoRegim, deviceSlaveAddress);

                    DeviceDlgInfo newDeviceDlgInfo = deviceConnectionForm.ShowDialog(currentDevice.DeviceDlgInfo);

                    // Cancelling keeps the old settings. After OK the new settings are stored
                    // before connecting, so they stay even if the connection fails.
                    if (!newDeviceDlgInfo.IsOkPressed) return;
                    currentDevice.DeviceDlgInfo = newDeviceDlgInfo;
                    if (!newDeviceDlgInfo.IsConnectionMode)
                    {
                        // Choosing offline closes the link and hands the device to TreeManager's
                        // offline handling, with ShowFrom set first.
                        currentDevice.MB.Dispose();

                        TreeManager.ShowFrom = true;
                        TreeManager.OnDeviceVersionLoadFailWithoutLock(currentDevice);
                    }
                    else
                    {
                        try
                        {
                            // The old connection is disposed before a new one is built, so if the
                            // steps below fail, the device is left without a link.
                            currentDevice.MB.Dispose();
                            if (newDeviceDlgInfo.ModbusType == ModbusType.RTU)
                            {
                                // The baud rate from the dialog is set on the port connection
                                // before it is attached, and the Modbus type is set to RTU after
                                // that.
                                RtuConnectionResolver.CreateRtuConnectionByPortNum(newDeviceDlgInfo.PortNumber).BaudeRate = newDeviceDlgInfo.BaudeRate;
                                currentDevice.MB.SetNewRtuConnection(
                                    RtuConnectionResolver.CreateRtuConnectionByPortNum(newDeviceDlgInfo.PortNumber));
                                currentDevice.MB.SetModbusType(ModbusType.RTU);
                            }
                            else if (newDeviceDlgInfo.ModbusType == ModbusType.TCP_EN)
                            {
                                // This branch and the last one differ only in the Modbus type they
                                // set. Any type other than RTU and TCP_EN is handled as plain TCP.
                                TcpConnectionForm connForm = new TcpConnectionForm();

                                connForm.SocketConnection(newDeviceDlgInfo.Ip, newDeviceDlgInfo.TcpPort,
                                    newDeviceDlgInfo.ReceiveTimeout, false);
                                // Pumps window messages until the socket attempt finishes, which
                                // keeps the UI responsive; other UI events can run during the
                                // wait.
                                while (!connForm.Complite)
                                {
                                    Application.DoEvents();
                                }
                                // A null socket means the attempt failed; the old link is already
                                // disposed.
                                if (connForm.Socket == null)
                                {
                                    MessageBox.Show("Не удалось подключиться к устройству!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                currentDevice.MB.SetModbusType(ModbusType.TCP_EN);
                                currentDevice.MB.SetNetworkConnection(connForm.Socket,
                                    newDeviceDlgInfo.ModbusType);
                            }
                            else
                            {
                                TcpConnectionForm connForm = new TcpConnectionForm();

                                connForm.SocketConnection(newDeviceDlgInfo.Ip, newDeviceDlgInfo.TcpPort,
                                    newDeviceDlgInfo.ReceiveTimeout, false);
                                while (!connForm.Complite)
                                {
                                    Application.DoEvents();
                                }
                                if (connForm.Socket == null)
                                {
                                    MessageBox.Show("Не удалось подключиться к устройству!", "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                currentDevice.MB.SetModbusType(ModbusType.TCP);
                                currentDevice.MB.SetNetworkConnection(connForm.Socket, newDeviceDlgInfo.ModbusType);
                            }

                            // The device number is updated before the version and port are loaded,
                            // so both use the new address.
                            currentDevice.DeviceNumber = newDeviceDlgInfo.DeviceNumber;
                            currentDevice.LoadVersion(currentDevice);
                            currentDevice.LoadPort(currentDevice);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Не удалось подключиться к устройству!\n" + ex.Message, "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }));
                // Offered only while the serial connection is open; it frees the port, closes the
                // link and closes the device's forms.
                if (currentDevice.MB.RtuConnection.Opened)
                {
                    curMenu.Items.Add("Освободить порт", new Bitmap(10, 10), (sender, args) => MainWindow.InvokeAction(() =>
                    {
                        var node = TreeManager.GetDeviceNode(currentDevice);
                        TreeManager.FreePort(node);
                        currentDevice.MB.Dispose();
                        FormManager.Close(currentDevice);
                    }));
                }
                try
                {
                    // An empty Name means no info item. Exceptions here, such as a null Info, are
                    // swallowed so the rest of the menu is still built.
                    if (currentDevice.Info.Name != "") curMenu.Items.Add("Посмотреть информацию об устройстве", new Bitmap(10, 10),
                        (sender, args) => MainWindow.InvokeAction(() =>
                        {
                            var formAbout = new AboutDevice(currentDevice);
                            formAbout.ShowDialog();
                        }));
                }
                catch (Exception)
                {
                }
                // Offered only while a network link is active. It can appear together with the
                // port item above.
                if (currentDevice.MB.NetworkEnabled)
                {
                    curMenu.Items.Add("Отключиться", new Bitmap(10, 10), (sender, args) => MainWindow.InvokeAction(() =>
                    {
                        currentDevice.MB.Dispose();
                        FormManager.Close(currentDevice);
                    }));
                }
                curMenu.Items.Add("Сменить подпись устройства", new Bitmap(10, 10), (sender, args) =>
                    MainWindow.InvokeAction(() =>
                    {
                        // The form opens with the current caption. Only OK applies the change and
                        // refreshes the node text.
                        var captionForm = new ChangeDeviceCaptionForm(currentDevice.Caption);
                        if (captionForm.ShowDialog(MainWindow.Instance) == DialogResult.OK)
                        {
                            currentDevice.Caption = captionForm.Caption;
                            var node = TreeManager.GetDeviceNode(currentDevice);
                            TreeManager.ReplaceText(node, currentDevice);
                        }
                    }));
                // The text and check mark show the logging state when the menu is built. A click
                // toggles it, and turning logging off saves the log.
                var text = currentDevice.MB.Logging ? "Отключить логгирование" : "Включить логгирование";
                var logSetItem = new ToolStripMenuItem(text, null, (sender, args) =>
                    MainWindow.InvokeAction(() =>
                    {
                        currentDevice.MB.Logging = !currentDevice.MB.Logging;
                        if (!currentDevice.MB.Logging)
                        {
                            Logger.SaveLog();
                        }
                    }))
                {
                    Checked = currentDevice.MB.Logging
                };
                curMenu.Items.Add(logSetItem);
            }
            return curMenu;
        }
        #endregion [Контекстное меню устройсва]
    }
}
