using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Interfaces;
using SYREDOR.MRUNIVERSAL.Configuration;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.RelayInd;
using SYREDOR.MRUNIVERSAL.FileSharingService;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;

namespace SYREDOR.MRUNIVERSAL
{
    /// <summary>
    /// Устройство "Контроль РЗА771": МР741, МР761, МР762, МР771, МР761ОБР
    /// </summary>
    public class K_RZA_Universal : Device, IDeviceVersion, INodeView
    {
        #region [Адреса]
        /// <summary>
        /// Начало конфигурации (все исполнения)
        /// </summary>
        private const ushort CONFIGURATION_ADDRESS = 0x1000;
        private const ushort RELE_ADDRESS = 0x3000;

        /// <summary>
        /// Слово блокировки конфигурации: бит 0 - запись конфигурации запрещена
        /// </summary>
        private const ushort BLOCK_ADDRESS = 0x0D10;

        /// <summary>
        /// Входы графического редактора
        /// </summary>
        private const ushort ELEMENTS_GE_ADDRESS = 0x3100;
        #endregion [Адреса]

        public K_RZA_Universal()
        {
            // All ten configuration entities start at the same address. They are alternative
            // layouts of one memory area, one layout per structure variant, not separate areas, so
            // a write through any of them overwrites the others' data on the device.
            this.Configuration = new MemoryEntity<ConfigurationStruct>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationVers315 = new MemoryEntity<ConfigurationStructVers315>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationVers316 = new MemoryEntity<ConfigurationStructVers316>(this, CONFIGURATION_ADDRESS);
            this.Configuration771 = new MemoryEntity<ConfigurationStruct771>(this, CONFIGURATION_ADDRESS);
            this.Configuration771Vers120 = new MemoryEntity<ConfigurationStruct771Vers120>(this, CONFIGURATION_ADDRESS);
            this.Configuration771Vers121 = new MemoryEntity<ConfigurationStruct771Vers121>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationOBR = new MemoryEntity<ConfigurationStructOBR>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationObrBig = new MemoryEntity<ConfigurationStructObrBig>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationOBRVers315 = new MemoryEntity<ConfigurationStructOBRVers315>(this, CONFIGURATION_ADDRESS);
            this.ConfigurationObrBigVers315 = new MemoryEntity<ConfigurationStructObrBigVers315>(this, CONFIGURATION_ADDRESS);
            this.Rele = new MemoryEntity<AllReleStruct>(this, RELE_ADDRESS);
            this.ElementsGE = new MemoryEntity<ElementsGE>(this, ELEMENTS_GE_ADDRESS);
        }

        #region [Конфигурация]
        public MemoryEntity<ConfigurationStruct> Configuration { get; private set; }
        public MemoryEntity<ConfigurationStructVers315> ConfigurationVers315 { get; private set; }
        public MemoryEntity<ConfigurationStructVers316> ConfigurationVers316 { get; private set; }
        public MemoryEntity<ConfigurationStruct771> Configuration771 { get; private set; }
        public MemoryEntity<ConfigurationStruct771Vers120> Configuration771Vers120 { get; private set; }
        public MemoryEntity<ConfigurationStruct771Vers121> Configuration771Vers121 { get; private set; }
        public MemoryEntity<ConfigurationStructOBR> ConfigurationOBR { get; private set; }
        public MemoryEntity<ConfigurationStructObrBig> ConfigurationObrBig { get; private set; }
        public MemoryEntity<ConfigurationStructOBRVers315> ConfigurationOBRVers315 { get; private set; }
        public MemoryEntity<ConfigurationStructObrBigVers315> ConfigurationObrBigVers315 { get; private set; }

        /// <summary>
        /// Виртуальные реле
        /// </summary>
        public MemoryEntity<AllReleStruct> Rele { get; private set; }

        /// <summary>
        /// Входы графического редактора
        /// </summary>
        public MemoryEntity<ElementsGE> ElementsGE { get; private set; }
        #endregion [Конфигурация]

        /// <summary>
        /// Исполнение устройства
        /// </summary>
        public string DevicePlant => this.Info.Plant;

        /// <summary>
        /// Запись конфигурации запрещена (по последнему чтению LoadBlockConfigAndGroup)
        /// </summary>
        public bool IsNotCanWriteConfig { get; private set; }

        /// <summary>
        /// Читает слово блокировки конфигурации; без ответа запись считается запрещенной
        /// </summary>
        public async Task LoadBlockConfigAndGroup()
        {
            // The try covers both the read and the bit test. An empty answer makes block[0] throw,
            // and that also ends in the forbidding branch.
            try
            {
                ushort[] block = await this.MB.ReadAsync("block" + this.DeviceNumber, this.DeviceNumber, BLOCK_ADDRESS, 1);
                // Only bit 0 is tested, and the other bits of the word are ignored.
                this.IsNotCanWriteConfig = Unicon.Common.Connection.Common.GetBit(block[0], 0);
            }
            catch (Exception)
            {
                // An unknown state counts as forbidden. A failed read therefore also clears a
                // permission left from an earlier successful read.
                this.IsNotCanWriteConfig = true;
            }
        }

        /// <summary>
        /// Списки подписей по умолчанию для этого устройства
        /// </summary>
        public void InitDefaultList()
        {
            Strings.InitDeviceInfo(this.Info);
        }

        #region [IDeviceVersion]
        /// <summary>
        /// A new list is built on every read, so a caller that changes it does not change the
        /// device's list.
        /// </summary>
        public List<string> Versions => new List<string> { "3.09", "3.15", "3.16", "1.14", "1.20", "1.21" };

        /// <summary>
        /// This is evaluated on every read from the current Info. The graphic editor form is
        /// offered only when HaveGraphicEditor is set, and the other two forms are always offered.
        /// </summary>
        public Type[] Forms => this.Info.HaveGraphicEditor
            ? new[] { typeof(ConfigurationForm), typeof(FileSharingForm), typeof(GraphSchemeEditor.DiagramDesignerMainForm) }
            : new[] { typeof(ConfigurationForm), typeof(FileSharingForm) };
        #endregion [IDeviceVersion]

        #region [INodeView]
        public Type ClassType => typeof(K_RZA_Universal);

        /// <summary>
        /// The device node has no children. Each read returns a new empty array, never null.
        /// </summary>
        public INodeView[] ChildNodes => new INodeView[0];

        public bool Deletable => true;

        public bool ForceShow => false;

        public Image NodeImage => SYREDOR.Framework.Properties.Resources.mrBig;

        public string NodeName => "Контроль РЗА771";
        #endregion [INodeView]
    }
}
