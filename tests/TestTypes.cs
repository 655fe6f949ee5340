using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Interfaces;

namespace SYREDOR.Tests
{
    /// <summary>
    /// Stands for the plug-in types the program searches by name (DeviceInfo.GetDeviceType,
    /// MenuManager): a device with versions and one form per version.
    /// </summary>
    public class K_RZA_Universal : NodeDevice, IDeviceVersion
    {
        public const string NAME = "Тестовое устройство";

        public override string NodeName => NAME;
        public List<string> Versions => new List<string> { "3.15", "3.16" };
        public Type[] Forms => new[] { typeof(TestForm) };
    }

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

    public class TestForm : Form, IFormView, INodeView
    {
        public TestForm()
        {
        }

        public TestForm(Device device)
        {
            this.Device = device;
        }

        public Device Device { get; }
        public Type FormDevice => typeof(K_RZA_Universal);
        public bool Multishow => false;
        public Type ClassType => typeof(TestForm);
        public INodeView[] ChildNodes => new INodeView[0];
        public bool Deletable => false;
        public bool ForceShow => false;
        public Image NodeImage => null;
        public string NodeName => "Тестовая форма";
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
