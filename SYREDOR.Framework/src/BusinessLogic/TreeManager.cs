/*
 * Keeps a WinForms project tree in step with the devices in a project: one project root holds the
 * device nodes, and each device node holds form nodes built from that device's form types.
 * AddDeviceNode attaches a device, hooks its connection and version events, and then either starts
 * reading its version or goes straight to the failure path. The version handlers rebuild the form
 * children through ChangeNode and rewrite the caption through ReplaceText. Tree lookups and text
 * changes made from other threads go through Tree.Invoke, and the version and port callbacks
 * serialize on one lock object. All state is static and shared: Tree must be assigned before any
 * other member runs, _devices decides whether a serial link may be closed, and IsTreeChanged
 * records that the tree needs saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.CUSTOM;
using SYREDOR.Devices;
using SYREDOR.Forms;
using SYREDOR.Framework;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using Unicon.Common.Logging;

namespace SYREDOR.Framework.BusinessLogic
{
    /// <summary>
    /// Signature of ReplaceTextImpl, so that method can be passed to Tree.Invoke and run on the UI
    /// thread.
    /// </summary>
    public delegate void ReplaceTextHandler(TreeNode node, string newText);

    public delegate void ReplaceImageHandler(TreeNode node, Image newImage, Image oldImage);

    /// <summary>
    /// Signature of the ActiveNodeChanged event, which the ActiveNode setter raises on every
    /// assignment.
    /// </summary>
    public delegate void ActiveNodeChangedHandler(ActiveNodeChangedEventArgs e);

    public delegate void DeviceAddHandler(DeviceAddEventArgs e);

    /// <summary>
    /// Signature of ChangeNode, so it can run on the UI thread through Tree.Invoke, which passes
    /// the arguments as an object array in this order.
    /// </summary>
    public delegate TreeNode ChangeNodeHandler(object Tag, TreeNode node, TreeNode[] formNodes);

    /// <summary>
    /// Signature of the object-based GetNode overload; Tree.Invoke with this delegate binds to that
    /// overload, not to the INodeView one.
    /// </summary>
    public delegate TreeNode GetNodeHandler(object Tag, TreeNode node);

    public static class TreeManager
    {
        /// <summary>
        /// Дерево изменилось, нужно будет сохранять
        /// </summary>
        public static bool IsTreeChanged { get; set; } = false;

        /// <summary>
        /// Backing field of ActiveNode; it holds the node currently drawn in bold.
        /// </summary>
        private static TreeNode _activeNode;

        /// <summary>
        /// Devices added through AddDeviceNode that are still in the tree. RemoveDeviceNode takes
        /// them out, and CloseModbus searches this list for another device with the same port
        /// number.
        /// </summary>
        private static List<Device> _devices = new List<Device>();

        public static event ActiveNodeChangedHandler ActiveNodeChanged;

        /// <summary>
        /// Serializes the version and port callbacks so two devices cannot open version dialogs or
        /// rebuild nodes at the same time.
        /// The UI thread does not take it (OnDeviceVersionLoadFailWithoutLock): a holder invokes onto
        /// the UI thread.
        /// </summary>
        private static object _synsObj = new object();

        /// <summary>
        /// Tree view that every method works on. The main window constructor assigns it before
        /// adding the project node, and Tree.Nodes[0] is treated as the project root throughout.
        /// </summary>
        public static TreeView Tree { get; set; }

        /// <summary>
        /// Recomputed by each AddDeviceNode call for a device with a version, so it reflects the
        /// last such device added. The version handlers read it to decide whether to show a choice
        /// dialog.
        /// </summary>
        public static bool ShowFrom { get; set; }

        public static TreeNode ActiveNode
        {
            get { return _activeNode; }
            // Every assignment, even of the same node or of null, marks the tree changed and
            // raises ActiveNodeChanged with the new node.
            set
            {
                if (_activeNode != null)
                {
                    // The previous node goes back to regular weight. Text is then set to itself so
                    // the tree re-measures the node for the new font and does not clip its text.
                    _activeNode.NodeFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
                    _activeNode.Text = _activeNode.Text;
                }

                _activeNode = value;

                if (_activeNode != null)
                {
                    // The new node is drawn bold at the same 8.25 point size, followed again by a
                    // Text reassignment to refresh its bounds.
                    _activeNode.NodeFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold);
                    _activeNode.Text = _activeNode.Text;
                    _activeNode = value;
                }

                IsTreeChanged = true;

                ActiveNodeChangedEventArgs args = new ActiveNodeChangedEventArgs(_activeNode);

                if (ActiveNodeChanged != null)
                {
                    ActiveNodeChanged(args);
                }
            }
        }

        /// <summary>
        /// Handles a user's removal request. Device nodes need a confirmation and go through
        /// RemoveDeviceNode, which also closes forms and the device link; any other node is just
        /// detached.
        /// </summary>
        public static void OnRemoveNode(TreeNode node)
        {
            try
            {
                if (NodeManager.IsDeviceNode(node))
                {
                    if (MessageBox.Show("Удалить устройство " + (((INodeView) node.Tag)?.NodeName) + "?",
                            "Контроль ПО",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        RemoveDeviceNode(node, true);
                    }
                }
                else
                {
                    // The project root has no Parent, so this throws and the empty catch leaves
                    // the tree unchanged; every other exception is swallowed the same way.
                    node.Parent.Nodes.Remove(node);
                    IsTreeChanged = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a device caption from its number, node name, optional Caption and a state text,
        /// then writes it on the UI thread. For example, number 3, node name Dev and state text Dev
        /// ver.2.1 give "№3 Dev (Dev ver.2.1)"; with Caption Line1 it becomes "№3 Dev [Line1] (Dev
        /// ver.2.1)". When there is no Caption, an empty state text drops the parentheses.
        /// </summary>
        public static void ReplaceText(TreeNode node, Device device)
        {
            if (node == null) return;
            string versionString = string.Empty;
            string name;
            // The state text is built from the device only for a connected device in connection
            // mode; otherwise it is the offline text with Info.Version.
            if (device.IsConnect && device.DeviceDlgInfo.IsConnectionMode)
            {
                // The RTU branch and the default branch differ only in the " (TCP)" suffix that
                // the default branch adds.
                switch (device.MB.ModbusType)
                {
                    case ModbusType.RTU:
                        // A version containing МЛК is shown as the version string itself instead
                        // of the device name.
                        if (device.Info.Version.IndexOf("МЛК", StringComparison.Ordinal) != -1)
                        {
                            versionString = device.IsConnect
                                ? device.Info.Version
                                : "нет связи с " + device.Info.Version;
                        }
                        else
                        {
                            versionString = device.IsConnect ? device.Info.Name : "нет связи с устройством";
                            // Device name "MR5" is shown as "Контроль РЗА", and names starting
                            // with "MR7" use NameEltechnicaFromDevice.
                            if (versionString == "MR5") versionString = "Контроль РЗА";
                            else if (versionString.StartsWith("MR7"))
                            {
                                versionString = device.Info.NameEltechnicaFromDevice;
                            }

                            // Only devices with a version get the ver. suffix; for example, name
                            // Dev and version 2.1 give "Dev ver.2.1".
                            if (device.HaveVersion) versionString += " ver." + device.DeviceVersion;
                            // Node names containing this text get no state text, so their caption
                            // ends after the node name.
                            if (((INodeView) device).NodeName.Contains("Контроль РЗА-сеть"))
                            {
                                versionString = string.Empty;
                            }
                        }

                        break;
                    default:
                    {
                        if (device.Info.Version.IndexOf("МЛК", StringComparison.Ordinal) != -1)
                        {
                            versionString = device.IsConnect
                                ? device.Info.Version + " (TCP)"
                                : "нет связи с " + device.Info.Version;
                        }
                        else
                        {
                            versionString = device.IsConnect ? device.Info.Name : "нет связи с устройством";
                            if (versionString.StartsWith("MR7"))
                            {
                                versionString = device.Info.NameEltechnicaFromDevice;
                            }
                            else if (versionString == "MR5")
                            {
                                versionString = "Контроль РЗА";
                            }

                            // In this branch " (TCP)" follows only the version, so a device
                            // without a version shows no TCP mark.
                            if (device.HaveVersion) versionString += " ver." + device.DeviceVersion + " (TCP)";
                            if (((INodeView) device).NodeName.Contains("Контроль РЗА-сеть"))
                            {
                                versionString = string.Empty;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                versionString = "оффлайн-режим ver." + device.Info.Version;
            }

            // In the Caption format the arguments are placed out of order: {3} is the Caption in
            // brackets and {2} is the state text in parentheses, which appear even when the state
            // text is empty.
            name = string.IsNullOrEmpty(device.Caption)
                ? string.Format("№{0} {1} {2}", device.DeviceNumber, (((INodeView) node.Tag).NodeName),
                    (string.IsNullOrEmpty(versionString) ? string.Empty : "(" + versionString + ")"))
                : string.Format("№{0} {1} [{3}] ({2})",
                    device.DeviceNumber, (((INodeView) node.Tag).NodeName),
                    versionString, device.Caption);
            ReplaceText(node, name);
        }

        /// <summary>
        /// Sets a node's text on the UI thread; Tree.Invoke blocks the caller until the UI thread
        /// has run ReplaceTextImpl.
        /// </summary>
        public static void ReplaceText(TreeNode node, string text)
        {
            Tree.Invoke(
                new ReplaceTextHandler(ReplaceTextImpl),
                new object[] {node, text});
        }

        private static void ReplaceTextImpl(TreeNode node, string text)
        {
            node.Text = text;
        }

        /// <summary>
        /// Adds a new root built by NodeManager; the rest of this class treats Tree.Nodes[0] as
        /// that root.
        /// </summary>
        public static void AddProjectNode()
        {
            Tree.Nodes.Add(NodeManager.CreateProjectNode());
            IsTreeChanged = true;
        }


        /// <summary>
        /// Adds a device node under parentNode, or under the project node when parentNode is null,
        /// and creates the project root first if the tree is empty.
        /// </summary>
        public static void AddDeviceNode(Device device, TreeNode parentNode, bool bSaveChanges)
        {
            // An empty tree gets its project root first, so Tree.Nodes[0] exists below.
            if (Tree.Nodes.Count == 0)
            {
                AddProjectNode();
            }

            TreeNode node = NodeManager.CreateDeviceNode(device);

            // A placeholder shown until a version handler rewrites the caption.
            if (device.IsConnect && device.DeviceDlgInfo.IsConnectionMode && device.HaveVersion)
            {
                node.Text += "(подключение...)";
            }

            try
            {
                // добавляем формы
                try
                {
                    Type[] types;
                    // Devices with versions supply their own form types; the others are looked up
                    // by their runtime type.
                    if (device is IDeviceVersion deviceVersion)
                    {
                        types = deviceVersion.Forms;
                    }
                    else
                    {
                        types = DllLoader.GetFormTypes(device.GetType());
                    }

                    List<TreeNode> formNodesList = NodeManager.CreateFormNodes(types);
                    int i = 0;
                    TreeNode[] formNodes = new TreeNode[formNodesList.Count];
                    foreach (TreeNode n in formNodesList)
                    {
                        formNodes[i] = n;
                        i++;
                    }

                    string nodeName = string.Empty;
                    if (node.Tag is INodeView currView)
                    {
                        nodeName = currView.NodeName;
                    }

                    // Form children are attached only when the node name is one of the known
                    // device names; otherwise the device node stays without forms.
                    if (DllLoader.GetDeviceNames().Contains(nodeName))
                    {
                        node.Nodes.AddRange(formNodes);
                    }
                }
                catch (Exception)
                {
                    // Any failure while collecting forms ends here, before the node is attached,
                    // events are hooked or the device is registered. As a result, nothing of the
                    // device remains in the tree.
                    MessageBox.Show("Тип устройства не определен!", "Внимание!", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }


                // Without a parent, the device goes under the project root.
                if (parentNode == null)
                {
                    parentNode = Tree.Nodes[0];
                }

                parentNode.Nodes.Add(node);


                // Event handlers are attached only once the node is in the tree, because they look
                // the node up by its device.
                device.DeviceNumberChanged += DeviceManager.OnDeviceNumberChanged;
                device.DeviceConnectStateChanged += DeviceConnectStateChanged;
                if (device.HaveVersion)
                {
                    // True only when the upper-cased device type starts with neither MR nor
                    // КОНТРОЛЬ РЗА; for example, type mr730 gives false, so a version failure
                    // shows no choice dialog.
                    ShowFrom = (!device.DeviceType.ToUpper().StartsWith("MR") && device.DeviceType.ToUpper().StartsWith("КОНТРОЛЬ РЗА") == false);
                    // The version handlers are attached before LoadVersion is called so that its
                    // outcome can reach them.
                    device._versionOk += OnDeviceVersionLoadOk;
                    device._versionFail += OnDeviceVersionLoadFail;

                    if (device.MB != null)
                    {
                        // The version is read only from a connected device that has a serial
                        // connection with a non-zero port number, or has networking enabled. Every
                        // other case takes the failure path at once on the calling thread, without
                        // the lock.
                        if ((device.MB.RtuConnection != null && (device.MB.RtuConnection.PortNum != 0 || device.MB.NetworkEnabled)) && device.IsConnect)
                        {
                            device.LoadVersion(device);
                        }
                        else
                        {
                            OnDeviceVersionLoadFailWithoutLock(device);
                        }
                    }
                    else
                    {
                        OnDeviceVersionLoadFailWithoutLock(device);
                    }
                }
                else
                {
                    // A device without a version gets its final caption now, since no version
                    // handler will run for it.
                    ReplaceText(GetDeviceNode(device), device);
                }

                //Если наследуем от ICustomizeNode
                if (device is ICustomizeNode)
                {
                    ((ICustomizeNode) device).CustomNodeTextChanged += TreeManager_CustomNodeTextChanged;
                }

                // Expanding both the root and the new node shows the device's form children at
                // once.
                Tree.Nodes[0].Expand();
                node.Expand();

                // The device is registered only after every step above has succeeded; CloseModbus
                // relies on this list.
                _devices.Add(device);


                IsTreeChanged = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Finds the node whose Tag is this device by running the object-based GetNode on the UI
        /// thread; it returns null when no node matches or the tree is empty.
        /// </summary>
        public static TreeNode GetDeviceNode(Device device)
        {
            return (TreeNode) Tree.Invoke(
                new GetNodeHandler(GetNode),
                new object[] {device, null});
        }

        /// <summary>
        /// Handler for the device's connection-state event, attached in AddDeviceNode.
        /// </summary>
        public static void DeviceConnectStateChanged(Device device)
        {
            TreeNode n = GetDeviceNode(device);

            if (!device.IsConnect)
            {
                // When the link drops, the device's link is closed (a serial port only when no
                // other device shares it) before the caption is redrawn as disconnected.
                CloseModbus(device);
            }

            ReplaceText(n, device);
        }

        /// <summary>
        /// Removes every T from the first two parts and joins them with the current culture's
        /// decimal separator, then removes "до " and parses with the current culture. For example,
        /// {"T2", "10"} under a comma separator becomes "2,10" and returns 2.1. A null array, fewer
        /// than two parts, or text that does not parse gives 0.0.
        /// </summary>
        public static double ConvertVersionFromString(string[] version)
        {
            if (version != null)
            {
                try
                {
                    string str = version[0].Replace("T", string.Empty) + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator +
                                version[1].Replace("T", string.Empty);
                    str = str.Replace("до ", string.Empty);
                    return Convert.ToDouble(str);
                }
                catch
                {
                    return 0.0d;
                }
            }

            return 0.0d;
        }

        /// <summary>
        /// Mirrors caption changes from a device implementing ICustomizeNode; the node is searched
        /// for and its text set directly on the thread that raises the event.
        /// </summary>
        private static void TreeManager_CustomNodeTextChanged(object sender, CustomNodeTextEventArgs e)
        {
            TreeNode node = GetNode(sender, null);
            if (node != null)
            {
                node.Text = e.Text;
            }
        }

        //Ошибка загрузки версии
        public static void OnDeviceVersionLoadFail(object sender)
        {
            // Handler for a failed version read, attached in AddDeviceNode. The whole handler runs
            // under _synsObj, so only one device at a time shows a dialog or rebuilds its forms.
            lock (_synsObj)
            {
                Device device = (Device) sender;
                // Without a device version, the stored version text is cleared so that the caption
                // and the choices start from empty.
                if (device.DeviceVersion == null)
                {
                    device.Info.Version = string.Empty;
                }

                // Nothing is done once the tree has no handle or has been disposed, since every
                // step below goes through Tree.Invoke.
                if (Tree.IsHandleCreated && Tree.IsDisposed == false)
                {
                    TreeNode deviceNode = GetDeviceNode(device);
                    try
                    {
                        Type[] types;
                        if (device is IDeviceVersion deviceVersion)
                        {
                            // When ShowFrom is set, the user picks the device. Devices whose Info
                            // reports IsMr get a name-and-type dialog that replaces Info; the
                            // others get a version list that sets Info.Version. Cancel keeps the
                            // old values.
                            if (ShowFrom)
                            {
                                if (device.Info.IsMr)
                                {
                                    ChoiseDeviceNameAndType choiseDeviceNameAndType = new ChoiseDeviceNameAndType(device);

                                    if (choiseDeviceNameAndType.ShowDialog() == DialogResult.OK)
                                    {
                                        device.Info = choiseDeviceNameAndType.Info;
                                    }
                                }
                                else
                                {
                                    ChooseVersion chooseVersion = new ChooseVersion(deviceVersion.Versions,
                                        ((INodeView) device).NodeName);
                                    if (chooseVersion.ShowDialog() == DialogResult.OK)
                                    {
                                        device.Info.Version = chooseVersion.Vers;
                                    }
                                }
                            }

                            types = deviceVersion.Forms;
                        }
                        else
                        {
                            types = DllLoader.GetFormTypes(device.GetType());
                        }

                        List<TreeNode> formNodesList = NodeManager.CreateFormNodes(types);
                        int i = 0;
                        TreeNode[] formNodes = new TreeNode[formNodesList.Count];
                        foreach (TreeNode n in formNodesList)
                        {
                            formNodes[i] = n;
                            i++;
                        }

                        // The form children are replaced on the UI thread. Any exception in this
                        // block is swallowed, and deviceNode keeps the value found before.
                        deviceNode = (TreeNode) Tree.Invoke(
                            new ChangeNodeHandler(ChangeNode),
                            new object[] {sender, null, formNodes});
                    }
                    catch
                    {
                    }

                    if (deviceNode?.Tag is INodeView)
                    {
                        // Only an empty string is replaced by 1.0; a null version stays null.
                        if (device.DeviceVersion == string.Empty)
                        {
                            device.DeviceVersion = "1.0";
                        }

                        ReplaceText(deviceNode, device);
                    }
                }
            }
        }

        //Ошибка загрузки версии
        public static void OnDeviceVersionLoadFailWithoutLock(object sender)
        {
            // Same steps as OnDeviceVersionLoadFail, but without taking _synsObj; AddDeviceNode
            // calls it directly when no version read is started.
            Device device = (Device) sender;
            if (device.DeviceVersion == null)
            {
                device.Info.Version = string.Empty;
            }

            if (Tree.IsHandleCreated && Tree.IsDisposed == false)
            {
                TreeNode deviceNode = GetDeviceNode(device);
                try
                {
                    Type[] types;
                    if (device is IDeviceVersion deviceVersion)
                    {
                        if (ShowFrom)
                        {
                            if (device.Info.IsMr)
                            {
                                ChoiseDeviceNameAndType choiseDeviceNameAndType = new ChoiseDeviceNameAndType(device);

                                if (choiseDeviceNameAndType.ShowDialog() == DialogResult.OK)
                                {
                                    device.Info = choiseDeviceNameAndType.Info;
                                }
                            }
                            else
                            {
                                ChooseVersion chooseVersion = new ChooseVersion(deviceVersion.Versions,
                                    ((INodeView) device).NodeName);
                                if (chooseVersion.ShowDialog() == DialogResult.OK)
                                {
                                    device.Info.Version = chooseVersion.Vers;
                                }
                            }
                        }

                        types = deviceVersion.Forms;
                    }
                    else
                    {
                        types = DllLoader.GetFormTypes(device.GetType());
                    }

                    List<TreeNode> formNodesList = NodeManager.CreateFormNodes(types);
                    int i = 0;
                    TreeNode[] formNodes = new TreeNode[formNodesList.Count];
                    foreach (TreeNode n in formNodesList)
                    {
                        formNodes[i] = n;
                        i++;
                    }

                    deviceNode = (TreeNode) Tree.Invoke(
                        new ChangeNodeHandler(ChangeNode),
                        new object[] {sender, null, formNodes});
                }
                catch
                {
                }

                if (deviceNode?.Tag is INodeView)
                {
                    if (device.DeviceVersion == string.Empty)
                    {
                        device.DeviceVersion = "1.0";
                    }

                    ReplaceText(deviceNode, device);
                }
            }
        }
        
        /// <summary>
        /// Инициализация порта
        /// </summary>
        /// <param name="sender"></param>
        public static void OnPortLoadOk(object sender)
        {
            // Runs InitPort under the same lock as the version handlers, so port setup does not
            // overlap a version dialog or a form rebuild.
            lock (_synsObj)
            {
                Device device = (Device) sender;
                device.InitPort();
            }
        }

        /// <summary>
        /// Ошибка загрузки порта
        /// </summary>
        /// <param name="sender"></param>
        public static void OnPortLoadFail(object sender)
        {
        }
        
        //Нормальная загрузка версии
        public static void OnDeviceVersionLoadOk(object sender)
        {
            // Handler for a successful version read; the whole handler holds _synsObj.
            lock (_synsObj)
            {
                Device device = (Device) sender;
                // Captured before InitVersion runs, so the comparison below uses the version held
                // before that call.
                string verFile = device.Info.Version;
                device.InitVersion();
                TreeNode deviceNode = (TreeNode) Tree.Invoke(
                                          new GetNodeHandler(GetNode),
                                          new object[] {sender, null});
                // The node may have been removed while the version was read.
                if (deviceNode == null) return;

                // Nodes named КЛ27 always get version 1.00 and name КЛ27, whatever was read.
                var nodeName = (deviceNode.Tag as INodeView).NodeName;
                if (nodeName == "КЛ27")
                {
                    device.DeviceVersion = "1.00";
                    device.Info.Name = "КЛ27";
                }

                // The warning appears only when both versions are non-empty and they differ; the
                // version from the device wins. It is shown on the UI thread, as the message below.
                if (!string.IsNullOrEmpty(device.DeviceVersion) & !string.IsNullOrEmpty(verFile) &&
                    verFile != device.DeviceVersion)
                {
                    Framework.MainWindow.InvokeAction(() => MessageBox.Show(Framework.MainWindow.Instance, string.Format(
                        "Для устройства {0} версия не совпадает. Будет загружена версия из устройства",
                        device.DeviceNumber)));
                }

                try
                {
                    Type[] types;
                    if (device is IDeviceVersion deviceVersion)
                    {
                        // An empty version lets the user choose one from the device's list;
                        // cancelling leaves it empty.
                        if (device.DeviceVersion == string.Empty)
                        {
                            var chooseVersion = new ChooseVersion(deviceVersion.Versions,
                                ((INodeView) device).NodeName)
                            {
                                StartPosition = FormStartPosition.CenterParent
                            };
                            DialogResult result = chooseVersion.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                device.DeviceVersion = chooseVersion.Vers;
                            }
                        }

                        types = deviceVersion.Forms;
                    }
                    else
                    {
                        types = DllLoader.GetFormTypes(device.GetType());
                    }

                    List<TreeNode> formNodesList = NodeManager.CreateFormNodes(types);
                    int i = 0;
                    TreeNode[] formNodes = new TreeNode[formNodesList.Count];
                    foreach (TreeNode n in formNodesList)
                    {
                        formNodes[i] = n;
                        i++;
                    }

                    deviceNode = (TreeNode) Tree.Invoke(
                        new ChangeNodeHandler(ChangeNode),
                        new object[] {sender, null, formNodes});
                }
                catch
                {
                    // Any failure while choosing a version or rebuilding forms clears the stored
                    // version text, and deviceNode keeps the node found earlier.
                    device.Info.Version = string.Empty;
                }

                try
                {
                    string nameNode = (deviceNode.Tag as INodeView)?.NodeName;
                    List<string> devNames = DllLoader.GetDeviceNames();

                    string message = string.Format("Подключенное устройство №{0} ", device.DeviceNumber);

                    // For a known node name with a non-empty Info.Name, the caption is rewritten
                    // and an information message is shown. Two model names get a version suffix;
                    // all others get only the number prefix, such as "Подключенное устройство №4
                    // ".
                    if (devNames.Contains(nameNode) && device.Info.Name != string.Empty)
                    {
                        ReplaceText(deviceNode, device);
                        if (device.Info.Name == "RZT110N")
                        {
                            message += "РЗT-110 ПО В" + device.Info.Version;

                        }
                        else if (device.Info.Name == "MR801")
                        {
                            message += "МР801 В." + device.Info.Version;

                        }

                        // Shown through InvokeAction, so the box is owned by the main window and
                        // runs on its thread.
                        Framework.MainWindow.InvokeAction(() => MessageBox.Show(Framework.MainWindow.Instance, message, @"Устройство"));
                    }

                    // A node name that is not among the known device names means another device
                    // answers on this port. The node is removed, and an error names the port
                    // number.
                    if (!devNames.Contains(nameNode))
                    {
                        deviceNode.Remove();
                        MessageBox.Show(string.Format("К порту №{0} подключено другое устройство.", device.PortNum),
                            @"Конфликт устройства " + nameNode + @".", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                {
                    // Failures here, such as deviceNode becoming null after the rebuild, only
                    // write to the debug output.
                    System.Diagnostics.Debug.WriteLine("НЕТ ДЕРЕВА");
                }
            }
        }

        /// <summary>
        /// Tears down a subtree. For a device node, its forms are closed, the log is saved when
        /// logging is on or the log has entries, its link is closed and the device is unregistered.
        /// Children are handled the same way before the node itself is removed.
        /// </summary>
        public static void RemoveDeviceNode(TreeNode node, bool saveChanges)
        {
            if (NodeManager.IsDeviceNode(node))
            {
                Device device = node.Tag as Device;

                FormManager.Close(device);

                if (device.MB.Logging || !Logger.LogIsEmpty)
                {
                    Logger.SaveLog();
                }

                CloseModbus(device);
                _devices.Remove(device);
            }

            // Each recursive call ends with node.Remove(), so the child leaves the collection; i--
            // then keeps the index at 0 until the collection is empty.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                RemoveDeviceNode(node.Nodes[i], false);
                i--;
            }

            // Clearing ActiveNode un-bolds the node and raises ActiveNodeChanged with null.
            if (node == ActiveNode)
            {
                ActiveNode = null;
            }

            node.Remove();

            IsTreeChanged = true;
        }

        /// <summary>
        /// Releases a device's forms, log and link, but keeps its node and its entry in _devices.
        /// </summary>
        public static void FreePort(TreeNode node)
        {
            if (NodeManager.IsDeviceNode(node))
            {
                Device device = node.Tag as Device;

                FormManager.Close(device);

                if (device.MB.Logging || !Logger.LogIsEmpty)
                {
                    Logger.SaveLog();
                }

                CloseModbus(device);
            }
        }

        /// <summary>
        /// Same as FreePort, except that the device's forms stay open.
        /// </summary>
        public static void FreePortEmul(TreeNode node)
        {
            if (NodeManager.IsDeviceNode(node))
            {
                Device device = node.Tag as Device;
                if (device.MB.Logging || !Logger.LogIsEmpty)
                {
                    Logger.SaveLog();
                }

                CloseModbus(device);
            }
        }

        /// <summary>
        /// Disposes the device's link when it has no serial connection, when networking is enabled,
        /// or when no other registered device has the same port number. For example, of two devices
        /// on port 3, closing one keeps the shared port open while the other is still registered.
        /// </summary>
        public static void CloseModbus(Device device)
        {
            if ((device.MB.RtuConnection == null || !_devices.Any(d => d.PortNum == device.PortNum && d != device)) ||
                device.MB.NetworkEnabled)
            {
                device.MB.Dispose();
            }
        }

        /// <summary>
        /// Searches the whole subtree under parentNode and removes node wherever it sits; nothing
        /// is closed for devices.
        /// </summary>
        public static void RemoveNode(TreeNode node, TreeNode parentNode)
        {
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                if (node == parentNode.Nodes[i])
                {
                    parentNode.Nodes.Remove(node);
                    IsTreeChanged = true;
                }
                else
                {
                    RemoveNode(node, parentNode.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// Clears every node, the project root included, without going through RemoveDeviceNode; on
        /// an empty tree TopNode is null and nothing happens.
        /// </summary>
        public static void RemoveProjectNode()
        {
            if (Tree.TopNode != null)
            {
                Tree.Nodes.Clear();
            }
        }

        /// <summary>
        /// Walks up from a node to the nearest node whose Tag is a Device, so a form node yields
        /// its owning device; it returns null when no ancestor holds one.
        /// </summary>
        public static Device FindDevice(TreeNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.Tag is Device)
            {
                return node.Tag as Device;
            }

            return FindDevice(node.Parent);
        }

        /// <summary>
        /// Depth-first search, from node or from the project root when node is null, for the first
        /// node whose Tag is the same object by reference; it returns null when none matches.
        /// </summary>
        public static TreeNode GetNode(object Tag, TreeNode node)
        {
            
            try
            {
                TreeNode newNode = null;
                if (node == null)
                {
                    node = Tree.Nodes[0];
                }

                if (node.Tag == Tag)
                {
                    newNode = node;
                }
                else
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        newNode = GetNode(Tag, node.Nodes[i]);

                        if (newNode != null)
                        {
                            return newNode;
                        }
                    }
                }

                return newNode;

            }
            catch
            {
                // An empty tree makes Tree.Nodes[0] throw, which ends here with null.
                System.Diagnostics.Debug.WriteLine("НЕТ ДЕРЕВА");
                return null;
            }
        }

        /// <summary>
        /// Same depth-first search as GetNode, but the matched node's children are replaced by
        /// formNodes before the node is returned. It has no exception handling, so an empty tree
        /// throws to the caller.
        /// </summary>
        public static TreeNode ChangeNode(object Tag, TreeNode node, TreeNode[] formNodes)
        {
            TreeNode newNode = null;
            if (node == null)
            {
                node = Tree.Nodes[0];
            }

            if (node.Tag == Tag)
            {
                newNode = node;
                newNode.Nodes.Clear();
                newNode.Nodes.AddRange(formNodes);
            }
            else
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    newNode = ChangeNode(Tag, node.Nodes[i], formNodes);

                    if (newNode != null)
                    {
                        return newNode;
                    }
                }
            }

            return newNode;
        }

        /// <summary>
        /// Searches by view instead of Tag, using NodeManager.IsNodesEqual at each node. parentNode
        /// is required, since its Nodes are read whenever it does not match.
        /// </summary>
        public static TreeNode GetNode(INodeView view, TreeNode parentNode)
        {
            TreeNode node = null;
            if (NodeManager.IsNodesEqual(view, parentNode))
            {
                node = parentNode;
            }
            else
            {
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    node = GetNode(view, parentNode.Nodes[i]);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return node;
        }
        
    }
}
