using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem
{
    /// <summary>
    /// Настройки Ethernet (10 слов): [0..3] IP-адрес порта 1, [4..7] IP-адрес портов 1/2
    /// (новые версии ПО), [8..9] резерв. Каждое слово - один октет адреса (0..255),
    /// старший октет первым.
    /// </summary>
    public class ConfigIpStruct : StructBase
    {
        #region [Fields]

        [Layout(0)] private ushort _ip1Hi2;
        [Layout(1)] private ushort _ip1Hi1;
        [Layout(2)] private ushort _ip1Lo2;
        [Layout(3)] private ushort _ip1Lo1;
        [Layout(4)] private ushort _port12Hi2;
        [Layout(5)] private ushort _port12Hi1;
        [Layout(6)] private ushort _port12Lo2;
        [Layout(7)] private ushort _port12Lo1;
        [Layout(8, Count = 2)] private ushort[] _reserve;

        #endregion [Fields]

        #region [IP-адрес порта 1]

        /// <summary>
        /// Первый (старший) октет IP-адреса порта 1
        /// </summary>
        [XmlElement(ElementName = "IP_октет_1")]
        [BindingProperty(0)]
        public ushort Ip1Hi2
        {
            get { return this._ip1Hi2; }
            set { this._ip1Hi2 = value; }
        }

        /// <summary>
        /// Второй октет IP-адреса порта 1
        /// </summary>
        [XmlElement(ElementName = "IP_октет_2")]
        [BindingProperty(1)]
        public ushort Ip1Hi1
        {
            get { return this._ip1Hi1; }
            set { this._ip1Hi1 = value; }
        }

        /// <summary>
        /// Третий октет IP-адреса порта 1
        /// </summary>
        [XmlElement(ElementName = "IP_октет_3")]
        [BindingProperty(2)]
        public ushort Ip1Lo2
        {
            get { return this._ip1Lo2; }
            set { this._ip1Lo2 = value; }
        }

        /// <summary>
        /// Четвертый (младший) октет IP-адреса порта 1
        /// </summary>
        [XmlElement(ElementName = "IP_октет_4")]
        [BindingProperty(3)]
        public ushort Ip1Lo1
        {
            get { return this._ip1Lo1; }
            set { this._ip1Lo1 = value; }
        }

        #endregion [IP-адрес порта 1]

        #region [IP-адрес портов 1/2]

        /// <summary>
        /// Первый (старший) октет IP-адреса портов 1/2 (новые версии ПО)
        /// </summary>
        [XmlElement(ElementName = "IP_портов_1_2_октет_1")]
        [BindingProperty(4)]
        public ushort Port12Hi2
        {
            get { return this._port12Hi2; }
            set { this._port12Hi2 = value; }
        }

        /// <summary>
        /// Второй октет IP-адреса портов 1/2
        /// </summary>
        [XmlElement(ElementName = "IP_портов_1_2_октет_2")]
        [BindingProperty(5)]
        public ushort Port12Hi1
        {
            get { return this._port12Hi1; }
            set { this._port12Hi1 = value; }
        }

        /// <summary>
        /// Третий октет IP-адреса портов 1/2
        /// </summary>
        [XmlElement(ElementName = "IP_портов_1_2_октет_3")]
        [BindingProperty(6)]
        public ushort Port12Lo2
        {
            get { return this._port12Lo2; }
            set { this._port12Lo2 = value; }
        }

        /// <summary>
        /// Четвертый (младший) октет IP-адреса портов 1/2
        /// </summary>
        [XmlElement(ElementName = "IP_портов_1_2_октет_4")]
        [BindingProperty(7)]
        public ushort Port12Lo1
        {
            get { return this._port12Lo1; }
            set { this._port12Lo1 = value; }
        }

        #endregion [IP-адрес портов 1/2]
    }
}
