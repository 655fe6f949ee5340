using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls
{
    /// <summary>
    /// Все выходные логические сигналы (256 слов): ВЛС1..ВЛС16 по 16 слов. Каждый ВЛС - отдельное
    /// поле, чтобы StructUnion связывал его со своим списком формы.
    /// </summary>
    public class AllOutputLogicSignalStruct : StructBase
    {
        /// <summary>
        /// Число ВЛС
        /// </summary>
        public const int VLS_COUNT = 16;

        #region [Fields]

        [Layout(0)] private OutputLogicSignalStruct _vls1;
        [Layout(1)] private OutputLogicSignalStruct _vls2;
        [Layout(2)] private OutputLogicSignalStruct _vls3;
        [Layout(3)] private OutputLogicSignalStruct _vls4;
        [Layout(4)] private OutputLogicSignalStruct _vls5;
        [Layout(5)] private OutputLogicSignalStruct _vls6;
        [Layout(6)] private OutputLogicSignalStruct _vls7;
        [Layout(7)] private OutputLogicSignalStruct _vls8;
        [Layout(8)] private OutputLogicSignalStruct _vls9;
        [Layout(9)] private OutputLogicSignalStruct _vls10;
        [Layout(10)] private OutputLogicSignalStruct _vls11;
        [Layout(11)] private OutputLogicSignalStruct _vls12;
        [Layout(12)] private OutputLogicSignalStruct _vls13;
        [Layout(13)] private OutputLogicSignalStruct _vls14;
        [Layout(14)] private OutputLogicSignalStruct _vls15;
        [Layout(15)] private OutputLogicSignalStruct _vls16;

        #endregion [Fields]

        #region [Properties]

        /// <summary>
        /// ВЛС1
        /// </summary>
        [XmlElement(ElementName = "ВЛС1")]
        public OutputLogicSignalStruct Vls1
        {
            get { return this._vls1; }
            set { this._vls1 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС2
        /// </summary>
        [XmlElement(ElementName = "ВЛС2")]
        public OutputLogicSignalStruct Vls2
        {
            get { return this._vls2; }
            set { this._vls2 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС3
        /// </summary>
        [XmlElement(ElementName = "ВЛС3")]
        public OutputLogicSignalStruct Vls3
        {
            get { return this._vls3; }
            set { this._vls3 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС4
        /// </summary>
        [XmlElement(ElementName = "ВЛС4")]
        public OutputLogicSignalStruct Vls4
        {
            get { return this._vls4; }
            set { this._vls4 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС5
        /// </summary>
        [XmlElement(ElementName = "ВЛС5")]
        public OutputLogicSignalStruct Vls5
        {
            get { return this._vls5; }
            set { this._vls5 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС6
        /// </summary>
        [XmlElement(ElementName = "ВЛС6")]
        public OutputLogicSignalStruct Vls6
        {
            get { return this._vls6; }
            set { this._vls6 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС7
        /// </summary>
        [XmlElement(ElementName = "ВЛС7")]
        public OutputLogicSignalStruct Vls7
        {
            get { return this._vls7; }
            set { this._vls7 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС8
        /// </summary>
        [XmlElement(ElementName = "ВЛС8")]
        public OutputLogicSignalStruct Vls8
        {
            get { return this._vls8; }
            set { this._vls8 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС9
        /// </summary>
        [XmlElement(ElementName = "ВЛС9")]
        public OutputLogicSignalStruct Vls9
        {
            get { return this._vls9; }
            set { this._vls9 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС10
        /// </summary>
        [XmlElement(ElementName = "ВЛС10")]
        public OutputLogicSignalStruct Vls10
        {
            get { return this._vls10; }
            set { this._vls10 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС11
        /// </summary>
        [XmlElement(ElementName = "ВЛС11")]
        public OutputLogicSignalStruct Vls11
        {
            get { return this._vls11; }
            set { this._vls11 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС12
        /// </summary>
        [XmlElement(ElementName = "ВЛС12")]
        public OutputLogicSignalStruct Vls12
        {
            get { return this._vls12; }
            set { this._vls12 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС13
        /// </summary>
        [XmlElement(ElementName = "ВЛС13")]
        public OutputLogicSignalStruct Vls13
        {
            get { return this._vls13; }
            set { this._vls13 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС14
        /// </summary>
        [XmlElement(ElementName = "ВЛС14")]
        public OutputLogicSignalStruct Vls14
        {
            get { return this._vls14; }
            set { this._vls14 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС15
        /// </summary>
        [XmlElement(ElementName = "ВЛС15")]
        public OutputLogicSignalStruct Vls15
        {
            get { return this._vls15; }
            set { this._vls15 = value ?? new OutputLogicSignalStruct(); }
        }

        /// <summary>
        /// ВЛС16
        /// </summary>
        [XmlElement(ElementName = "ВЛС16")]
        public OutputLogicSignalStruct Vls16
        {
            get { return this._vls16; }
            set { this._vls16 = value ?? new OutputLogicSignalStruct(); }
        }

        #endregion [Properties]
    }
}
