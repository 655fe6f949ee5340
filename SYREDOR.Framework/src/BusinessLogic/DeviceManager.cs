/*
 * Refreshes the list of serial port numbers and builds Device objects in three ways: offline from
 * a device type, as a temporary device whose Modbus channel is opened from dialog settings, or as
 * a typed device that takes over given settings and an existing Modbus channel.
 * ShowDeviceNumberDlg rescans the ports before offering them in the connection dialog. Devices
 * built from a type get their port load events routed to TreeManager handlers; the temporary
 * device does not.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Forms;
using SYREDOR.MBServer;

namespace SYREDOR.Framework.BusinessLogic
{
    /// <summary>
    /// Создание устройств и их каналов связи.
    /// </summary>
    public static class DeviceManager
    {
        /// <summary>
        /// Номера последовательных портов компьютера
        /// </summary>
        public static List<int> PortNumbers { get; } = new List<int>();

        /// <summary>
        /// Обновляет список номеров последовательных портов
        /// </summary>
        public static void ModbusInit()
        {
            PortNumbers.Clear();
            // Only the digits of each port name are kept, so "COM3" gives 3; names without digits
            // are skipped, and repeated numbers are kept once, in ascending order.
            PortNumbers.AddRange(SerialPort.GetPortNames()
                .Select(name => new string(name.Where(char.IsDigit).ToArray()))
                .Where(digits => digits.Length > 0)
                .Select(int.Parse)
                .Distinct()
                .OrderBy(n => n));
        }

        /// <summary>
        /// Диалог номера устройства и порта; null - отмена
        /// </summary>
        public static DeviceDlgInfo ShowDeviceNumberDlg()
        {
            // The port list is rebuilt on every call, so the dialog lists the ports present when
            // it opens.
            ModbusInit();
            var form = new Forms.DeviceConnectionForm.DeviceConnectionForm(string.Empty, PortNumbers, new List<int>(), true, 1);
            DeviceDlgInfo info = form.ShowDialog((DeviceDlgInfo)null);
            return info.IsOkPressed ? info : null;
        }

        /// <summary>
        /// Устройство выбранного типа без связи (оффлайн)
        /// </summary>
        public static Device CreateDevice(Type type)
        {
            var device = (Device)Activator.CreateInstance(type);
            // The device number is copied from the DeviceDlgInfo the new instance already holds.
            device.DeviceNumber = device.DeviceDlgInfo.DeviceNumber;
            JoinPortEvents(device);
            return device;
        }

        /// <summary>
        /// Временное устройство с каналом связи из диалога; IsConnect - канал открыт
        /// </summary>
        public static Device CreateDevice(DeviceDlgInfo info)
        {
            var device = new Device { DeviceDlgInfo = info, DeviceNumber = info.DeviceNumber };
            // Without connection mode no channel is opened, and IsConnect only reflects the
            // current state of device.MB.
            if (info.IsConnectionMode)
            {
                if (info.ModbusType == ModbusType.RTU)
                {
                    device.MB = new Modbus(RtuConnectionResolver.CreateRtuConnectionByPortNum(info.PortNumber));
                    device.MB.RtuConnection.BaudeRate = info.BaudeRate;
                    device.MB.RtuConnection.Open();
                }
                else
                {
                    var connForm = new TcpConnectionForm();
                    connForm.SocketConnection(info.Ip, info.TcpPort, info.ReceiveTimeout, false);
                    // Spins on Application.DoEvents until the connection form reports completion,
                    // so the UI keeps processing messages while the caller waits.
                    while (!connForm.Complite)
                    {
                        Application.DoEvents();
                    }
                    // If no socket was obtained, device.MB is left as it was.
                    if (connForm.Socket != null)
                    {
                        device.MB.SetNetworkConnection(connForm.Socket, info.ModbusType);
                    }
                }
            }
            device.IsConnect = device.MB.Opened;
            return device;
        }

        /// <summary>
        /// Устройство определенного типа, принимающее настройки и канал временного устройства
        /// </summary>
        public static Device CreateDeviceMR(Type type, DeviceDlgInfo info, Modbus mb)
        {
            var device = (Device)Activator.CreateInstance(type);
            device.DeviceDlgInfo = info;
            device.MB = mb;
            device.DeviceNumber = info.DeviceNumber;
            // IsConnect is a snapshot of mb.Opened taken at creation time.
            device.IsConnect = mb.Opened;
            JoinPortEvents(device);
            return device;
        }

        /// <summary>
        /// Смена номера устройства перерисовывает подпись его узла
        /// </summary>
        public static void OnDeviceNumberChanged(object sender, PortNumberChangedEventArgs e)
        {
            // The sender must be a Device, otherwise this cast throws.
            var device = (Device)sender;
            TreeManager.ReplaceText(TreeManager.GetDeviceNode(device), device);
        }

        private static void JoinPortEvents(Device device)
        {
            // Port load success and failure are reported to the tree so that the device node can
            // show the result.
            device._portOk += TreeManager.OnPortLoadOk;
            device._portFail += TreeManager.OnPortLoadFail;
        }
    }
}
