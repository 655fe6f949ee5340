/*
 * Represents the MR5 device: it binds the setpoint group word to device memory, lists its
 * supported versions and forms, and supplies its tree node data. InitVersion copies the parsed
 * version into the static ConfigParamsV50.CurrentVersion, which all instances share, so the device
 * initialized last sets it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Interfaces;
using SYREDOR.MR5.v50;
using SYREDOR.MR5.v50.Configuration.Structures;
using SYREDOR.MR5.v50.Measuring;

namespace SYREDOR.MR5
{
    /// <summary>
    /// Устройство "Контроль РЗА" (МР5)
    /// </summary>
    public class K_RZA : Device, IDeviceVersion, INodeView
    {
        /// <summary>
        /// Адрес слова текущей группы уставок
        /// </summary>
        private const ushort GROUP_ADDRESS = 0x0600;

        public K_RZA()
        {
            // The group entity is bound to this device at GROUP_ADDRESS as soon as the device is
            // created.
            this.Groups50 = new MemoryEntity<GroupsStructV50>(this, GROUP_ADDRESS);
        }

        /// <summary>
        /// Текущая группа уставок
        /// </summary>
        public MemoryEntity<GroupsStructV50> Groups50 { get; private set; }

        /// <summary>
        /// Разбирает ответ о версии и запоминает версию для журналов
        /// </summary>
        public override void InitVersion()
        {
            // The base call runs first, so Info.VersionDouble holds the new version before it is
            // copied.
            base.InitVersion();
            ConfigParamsV50.CurrentVersion = this.Info.VersionDouble;
        }

        #region [IDeviceVersion]
        /// <summary>
        /// A new list is built on each access.
        /// </summary>
        public List<string> Versions => new List<string> { "50.00", "50.06", "50.20" };

        public Type[] Forms => new[] { typeof(MeasuringFormV50), typeof(FileSharingForm) };
        #endregion [IDeviceVersion]

        #region [INodeView]
        public Type ClassType => typeof(K_RZA);

        public INodeView[] ChildNodes => new INodeView[0];

        public bool Deletable => true;

        public bool ForceShow => false;

        public Image NodeImage => SYREDOR.Framework.Properties.Resources.mr5;

        public string NodeName => "Контроль РЗА";
        #endregion [INodeView]
    }
}
