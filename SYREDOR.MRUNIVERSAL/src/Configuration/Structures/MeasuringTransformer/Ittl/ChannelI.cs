using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer.Ittl
{
    /// <summary>
    /// Канал тока измерительного трансформатора (4 слова): [0] первичный номинальный ток ТТ,
    /// [1] вторичный номинальный ток, [2..3] резерв.
    /// </summary>
    public class ChannelI : StructBase
    {
        [Layout(0)] private ushort _ittl;
        [Layout(1)] private ushort _inpIn;
        [Layout(2, Count = 2)] private ushort[] _reserve;

        /// <summary>
        /// Первичный номинальный ток ТТ, А
        /// </summary>
        [XmlElement(ElementName = "Iттл_А")]
        [BindingProperty(0)]
        public ushort Ittl
        {
            get { return this._ittl; }
            set { this._ittl = value; }
        }

        /// <summary>
        /// Вторичный номинальный ток ТТ, А (1 или 5)
        /// </summary>
        [XmlElement(ElementName = "Iн_вторичный_А")]
        [BindingProperty(1)]
        public ushort InpInValue
        {
            get { return this._inpIn; }
            set { this._inpIn = value; }
        }
    }
}
