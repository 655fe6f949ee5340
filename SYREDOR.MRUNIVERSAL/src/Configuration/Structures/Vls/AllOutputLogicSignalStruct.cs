using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls
{
    /// <summary>
    /// Все выходные логические сигналы (256 слов): ВЛС1..ВЛС16 по 16 слов; StructUnion связывает
    /// каждый элемент массива со своим списком формы.
    /// </summary>
    public class AllOutputLogicSignalStruct : StructBase
    {
        [Layout(0, Count = 16)] private OutputLogicSignalStruct[] _vls;

        [XmlElement(ElementName = "ВЛС")]
        public OutputLogicSignalStruct[] Vls
        {
            get { return this._vls; }
            set { this._vls = value; }
        }
    }
}
