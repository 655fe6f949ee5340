using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.Resistance
{
    /// <summary>
    /// Характеристики зон сопротивления (10 слов): пять зон × (R, X), вторичные Ом в сотых
    /// (слова R1, X1, R2, X2, ..., R5, X5).
    /// </summary>
    public class ResistanceStruct : StructBase
    {
        #region [Fields]

        [Layout(0)] private ushort _r1;
        [Layout(1)] private ushort _x1;
        [Layout(2)] private ushort _r2;
        [Layout(3)] private ushort _x2;
        [Layout(4)] private ushort _r3;
        [Layout(5)] private ushort _x3;
        [Layout(6)] private ushort _r4;
        [Layout(7)] private ushort _x4;
        [Layout(8)] private ushort _r5;
        [Layout(9)] private ushort _x5;

        #endregion [Fields]

        #region [Properties]

        /// <summary>
        /// Активное сопротивление зоны 1, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "R1_Ом")]
        [BindingProperty(0)]
        public double R1
        {
            get { return StructConvert.FromHundredths(this._r1); }
            set { this._r1 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Реактивное сопротивление зоны 1, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "X1_Ом")]
        [BindingProperty(1)]
        public double X1
        {
            get { return StructConvert.FromHundredths(this._x1); }
            set { this._x1 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Активное сопротивление зоны 2, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "R2_Ом")]
        [BindingProperty(2)]
        public double R2
        {
            get { return StructConvert.FromHundredths(this._r2); }
            set { this._r2 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Реактивное сопротивление зоны 2, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "X2_Ом")]
        [BindingProperty(3)]
        public double X2
        {
            get { return StructConvert.FromHundredths(this._x2); }
            set { this._x2 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Активное сопротивление зоны 3, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "R3_Ом")]
        [BindingProperty(4)]
        public double R3
        {
            get { return StructConvert.FromHundredths(this._r3); }
            set { this._r3 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Реактивное сопротивление зоны 3, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "X3_Ом")]
        [BindingProperty(5)]
        public double X3
        {
            get { return StructConvert.FromHundredths(this._x3); }
            set { this._x3 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Активное сопротивление зоны 4, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "R4_Ом")]
        [BindingProperty(6)]
        public double R4
        {
            get { return StructConvert.FromHundredths(this._r4); }
            set { this._r4 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Реактивное сопротивление зоны 4, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "X4_Ом")]
        [BindingProperty(7)]
        public double X4
        {
            get { return StructConvert.FromHundredths(this._x4); }
            set { this._x4 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Активное сопротивление зоны 5, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "R5_Ом")]
        [BindingProperty(8)]
        public double R5
        {
            get { return StructConvert.FromHundredths(this._r5); }
            set { this._r5 = StructConvert.ToHundredths(value); }
        }

        /// <summary>
        /// Реактивное сопротивление зоны 5, Ом (вторичное)
        /// </summary>
        [XmlElement(ElementName = "X5_Ом")]
        [BindingProperty(9)]
        public double X5
        {
            get { return StructConvert.FromHundredths(this._x5); }
            set { this._x5 = StructConvert.ToHundredths(value); }
        }

        #endregion [Properties]
    }
}
