using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.Resistance;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Группа уставок (930 слов): измерительный трансформатор (8), характеристики сопротивления
    /// (10), ЛС "И" (128), ЛС "ИЛИ" (128), защиты (656).
    /// </summary>
    public class GroupSetpoint : StructBase
    {
        #region [Fields]

        [Layout(0)] private MeasuringTransformerStruct _measuringTransformer;
        [Layout(1)] private ResistanceStruct _resistance;
        [Layout(2)] private LsAndStruct _lsAnd;
        [Layout(3)] private LsOrStruct _lsOr;
        [Layout(4)] private DefensesStruct _defenses;

        #endregion [Fields]

        #region [Properties]

        /// <summary>
        /// Измерительный трансформатор
        /// </summary>
        [XmlElement(ElementName = "Измерительный_трансформатор")]
        public MeasuringTransformerStruct MeasureTransformer
        {
            get { return this._measuringTransformer; }
            set { this._measuringTransformer = value ?? new MeasuringTransformerStruct(); }
        }

        /// <summary>
        /// Характеристики зон сопротивления
        /// </summary>
        [XmlElement(ElementName = "Характеристики_сопротивления")]
        public ResistanceStruct Resistance
        {
            get { return this._resistance; }
            set { this._resistance = value ?? new ResistanceStruct(); }
        }

        /// <summary>
        /// Логические сигналы "И"
        /// </summary>
        [XmlElement(ElementName = "ЛС_И")]
        public LsAndStruct LsAnd
        {
            get { return this._lsAnd; }
            set { this._lsAnd = value ?? new LsAndStruct(); }
        }

        /// <summary>
        /// Логические сигналы "ИЛИ"
        /// </summary>
        [XmlElement(ElementName = "ЛС_ИЛИ")]
        public LsOrStruct LsOr
        {
            get { return this._lsOr; }
            set { this._lsOr = value ?? new LsOrStruct(); }
        }

        #endregion [Properties]
    }

    /// <summary>
    /// Группа уставок МР771 (раскладка как у GroupSetpoint)
    /// </summary>
    public class GroupSetpoint771 : GroupSetpoint
    {
    }

    /// <summary>
    /// Группа уставок МР771 версии 1.21 и выше (раскладка как у GroupSetpoint)
    /// </summary>
    public class GroupSetpoint771Vers121 : GroupSetpoint
    {
    }

    /// <summary>
    /// Группа уставок МР761ОБР (раскладка как у GroupSetpoint)
    /// </summary>
    public class GroupSetpointOBR : GroupSetpoint
    {
    }

    /// <summary>
    /// Группа уставок МР761ОБР со 114 дискретными входами (раскладка как у GroupSetpoint)
    /// </summary>
    public class GroupSetpointObrBig : GroupSetpoint
    {
    }

    /// <summary>
    /// Группа уставок версии 3.16 и выше (раскладка как у GroupSetpoint)
    /// </summary>
    public class GroupSetpointVers316 : GroupSetpoint
    {
    }
}
