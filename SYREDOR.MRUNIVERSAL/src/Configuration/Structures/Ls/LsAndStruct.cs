using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls
{
    /// <summary>
    /// Восемь логических сигналов (128 слов): 8 × LsStruct; StructUnion связывает каждый элемент
    /// массива со своей таблицей формы.
    /// </summary>
    public abstract class LsBlockStruct : StructBase
    {
        [Layout(0, Count = 8)] private LsStruct[] _ls;

        [XmlElement(ElementName = "ЛС")]
        public LsStruct[] Ls
        {
            get { return this._ls; }
            set { this._ls = value; }
        }
    }

    /// <summary>
    /// Логические сигналы "И" группы уставок
    /// </summary>
    public class LsAndStruct : LsBlockStruct
    {
    }

    /// <summary>
    /// Логические сигналы "ИЛИ" группы уставок
    /// </summary>
    public class LsOrStruct : LsBlockStruct
    {
    }
}
