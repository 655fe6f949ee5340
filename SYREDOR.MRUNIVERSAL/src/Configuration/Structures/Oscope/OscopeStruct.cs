using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Oscope
{
    /// <summary>
    /// Конфигурация осциллографа (4 слова): [0] длительность осциллограммы, [1..3] резерв.
    /// </summary>
    public class OscopeConfigStruct : StructBase
    {
        [Layout(0)] private ushort _size;
        [Layout(1, Count = 3)] private ushort[] _reserve;

        /// <summary>
        /// Длительность осциллограммы, периодов (1..100)
        /// </summary>
        [XmlElement(ElementName = "Длительность_осциллограммы")]
        [BindingProperty(0)]
        public ushort Size
        {
            get { return this._size; }
            set { this._size = value; }
        }
    }

    /// <summary>
    /// Каналы осциллографа (56 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class OscopeChannelsStruct : StructBase
    {
        [Layout(0, Count = 56)] private ushort[] _reserve;
    }

    /// <summary>
    /// Осциллограф (60 слов): конфигурация (4) и каналы (56)
    /// </summary>
    public class OscopeStruct : StructBase
    {
        [Layout(0)] private OscopeConfigStruct _config;
        [Layout(1)] private OscopeChannelsStruct _channels;

        /// <summary>
        /// Конфигурация осциллографа
        /// </summary>
        [XmlElement(ElementName = "Конфигурация_осциллографа")]
        public OscopeConfigStruct Config
        {
            get { return this._config; }
            set { this._config = value ?? new OscopeConfigStruct(); }
        }
    }
}
