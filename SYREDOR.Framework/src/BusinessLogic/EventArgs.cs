using System;
using System.Windows.Forms;
using SYREDOR.Devices;

namespace SYREDOR.Framework.BusinessLogic
{
    public class ActiveNodeChangedEventArgs : EventArgs
    {
        public ActiveNodeChangedEventArgs(TreeNode node)
        {
            this.Node = node;
        }

        public TreeNode Node { get; private set; }
    }

    /// <summary>
    /// Начало или конец добавления устройства: устройство (null, пока не создано), имя пункта
    /// меню и успех
    /// </summary>
    public class DeviceAddEventArgs : EventArgs
    {
        public DeviceAddEventArgs(Device device, string name, bool success)
        {
            this.Device = device;
            this.Name = name;
            this.Success = success;
        }

        public Device Device { get; private set; }

        public string Name { get; private set; }

        public bool Success { get; private set; }
    }
}
