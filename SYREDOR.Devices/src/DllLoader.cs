/*
 * Finds device and form types in the SYREDOR.*.dll files beside this assembly. Each public
 * accessor first calls Load, which scans only once and fills the caches: public concrete Device
 * subclasses, IFormView classes with a parameterless constructor, and the node name and image of
 * each device type that implements INodeView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using SYREDOR.Interfaces;

namespace SYREDOR.Devices
{
    /// <summary>
    /// Загружает сборки SYREDOR.*.dll из папки программы (по порядку имен) и собирает типы
    /// устройств и их форм. Загрузка выполняется при первом обращении.
    /// </summary>
    public static class DllLoader
    {
        private static List<Type> _deviceTypes;
        private static List<Type> _formTypes;
        private static Dictionary<Type, string> _deviceNameHash;
        private static Dictionary<Type, Image> _deviceImageHash;

        public static List<Type> DeviceTypes
        {
            get
            {
                Load();
                return _deviceTypes;
            }
        }

        /// <summary>
        /// Имя узла для каждого типа устройства, реализующего INodeView
        /// </summary>
        public static Dictionary<Type, string> DeviceNameHash
        {
            get
            {
                Load();
                return _deviceNameHash;
            }
        }

        public static Dictionary<Type, Image> DeviceImageHash
        {
            get
            {
                Load();
                return _deviceImageHash;
            }
        }

        /// <summary>
        /// Формы, у которых FormDevice - данный тип устройства
        /// </summary>
        public static Type[] GetFormTypes(Type deviceType)
        {
            Load();
            // Each call creates one instance of every known form type just to read FormDevice, so
            // form constructors run here. The types are compared exactly, so a form made for a
            // base device type does not match a subclass.
            return _formTypes.Where(t => ((IFormView)Activator.CreateInstance(t)).FormDevice == deviceType).ToArray();
        }

        public static List<string> GetDeviceNames()
        {
            return DeviceNameHash.Values.ToList();
        }

        private static void Load()
        {
            if (_deviceTypes != null) return;
            var deviceTypes = new List<Type>();
            var formTypes = new List<Type>();
            _deviceNameHash = new Dictionary<Type, string>();
            _deviceImageHash = new Dictionary<Type, Image>();
            string folder = Path.GetDirectoryName(typeof(DllLoader).Assembly.Location);
            // Ordinal sorting of the paths keeps the same file order on every run, and so the same
            // order in DeviceTypes.
            foreach (string file in Directory.GetFiles(folder, "SYREDOR.*.dll").OrderBy(f => f, StringComparer.Ordinal))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception)
                {
                    // A file that fails to load, or whose types can't be listed, is skipped
                    // silently.
                    continue;
                }
                foreach (Type type in types.Where(t => t.IsClass && !t.IsAbstract && t.IsPublic))
                {
                    if (typeof(Device).IsAssignableFrom(type) && type != typeof(Device))
                    {
                        deviceTypes.Add(type);
                        if (typeof(INodeView).IsAssignableFrom(type))
                        {
                            // A throwaway instance is created to read NodeName and NodeImage,
                            // which needs a public parameterless constructor on the device type.
                            var view = (INodeView)Activator.CreateInstance(type);
                            _deviceNameHash[type] = view.NodeName;
                            _deviceImageHash[type] = view.NodeImage;
                        }
                    }
                    else if (typeof(IFormView).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        // A class that is both a Device and an IFormView counts only as a device,
                        // because the device branch is tested first.
                        formTypes.Add(type);
                    }
                }
            }
            // _deviceTypes is set last because Load treats it as its done flag; if the scan throws
            // earlier, the next access scans again and rebuilds the name and image maps.
            _formTypes = formTypes;
            _deviceTypes = deviceTypes;
        }
    }
}
