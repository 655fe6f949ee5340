using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Interfaces;

namespace SYREDOR.Tests
{
    /// <summary>
    /// A device type with a name and an image, named "Контроль-сеть" unless overridden
    /// </summary>
    public class NodeDevice : Device, INodeView
    {
        public Type ClassType => this.GetType();
        public INodeView[] ChildNodes => new INodeView[0];
        public bool Deletable => true;
        public bool ForceShow => false;
        public Image NodeImage => new Bitmap(16, 16);
        public virtual string NodeName => "Контроль-сеть";
    }

    /// <summary>
    /// Adds test device types after the loaded ones (as if found beside the exe) and takes
    /// them out again on Dispose
    /// </summary>
    public sealed class Plugins : IDisposable
    {
        private readonly Type[] _types;

        public Plugins(params Type[] types)
        {
            this._types = types;
            DllLoader.DeviceTypes.AddRange(types);
            foreach (Type type in types)
            {
                if (Activator.CreateInstance(type) is INodeView view)
                {
                    DllLoader.DeviceNameHash[type] = view.NodeName;
                    DllLoader.DeviceImageHash[type] = view.NodeImage;
                }
            }
        }

        public void Dispose()
        {
            foreach (Type type in this._types)
            {
                DllLoader.DeviceTypes.Remove(type);
                DllLoader.DeviceNameHash.Remove(type);
                DllLoader.DeviceImageHash.Remove(type);
            }
        }
    }
}
