using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls
{
    /// <summary>
    /// Восемь логических сигналов (128 слов): 8 × LsStruct. Каждый ЛС - отдельное поле, чтобы
    /// StructUnion связывал его со своей таблицей формы.
    /// </summary>
    public abstract class LsBlockStruct : StructBase
    {
        /// <summary>
        /// Число ЛС в блоке
        /// </summary>
        public const int LS_COUNT = 8;

        #region [Fields]

        [Layout(0)] private LsStruct _ls1;
        [Layout(1)] private LsStruct _ls2;
        [Layout(2)] private LsStruct _ls3;
        [Layout(3)] private LsStruct _ls4;
        [Layout(4)] private LsStruct _ls5;
        [Layout(5)] private LsStruct _ls6;
        [Layout(6)] private LsStruct _ls7;
        [Layout(7)] private LsStruct _ls8;

        #endregion [Fields]

        #region [Properties]

        /// <summary>
        /// ЛС 1 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС1")]
        public LsStruct Ls1
        {
            get { return this._ls1; }
            set { this._ls1 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 2 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС2")]
        public LsStruct Ls2
        {
            get { return this._ls2; }
            set { this._ls2 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 3 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС3")]
        public LsStruct Ls3
        {
            get { return this._ls3; }
            set { this._ls3 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 4 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС4")]
        public LsStruct Ls4
        {
            get { return this._ls4; }
            set { this._ls4 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 5 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС5")]
        public LsStruct Ls5
        {
            get { return this._ls5; }
            set { this._ls5 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 6 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС6")]
        public LsStruct Ls6
        {
            get { return this._ls6; }
            set { this._ls6 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 7 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС7")]
        public LsStruct Ls7
        {
            get { return this._ls7; }
            set { this._ls7 = value ?? new LsStruct(); }
        }

        /// <summary>
        /// ЛС 8 блока
        /// </summary>
        [XmlElement(ElementName = "ЛС8")]
        public LsStruct Ls8
        {
            get { return this._ls8; }
            set { this._ls8 = value ?? new LsStruct(); }
        }

        #endregion [Properties]
    }

    /// <summary>
    /// Логические сигналы "И" (128 слов): 8 × LsStruct
    /// </summary>
    public class LsAndStruct : LsBlockStruct
    {
    }

    /// <summary>
    /// Логические сигналы "ИЛИ" (128 слов): 8 × LsStruct
    /// </summary>
    public class LsOrStruct : LsBlockStruct
    {
    }
}
