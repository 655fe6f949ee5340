using System;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Уставки всех групп: 6 групп T подряд (6 × 930 = 5580 слов). Первое поле - массив групп,
    /// как требует SetpointsValidator.
    /// </summary>
    /// <typeparam name="T">Группа уставок</typeparam>
    public class AllGroupSetpoints<T> : StructBase where T : StructBase, new()
    {
        /// <summary>
        /// Число групп уставок
        /// </summary>
        public const int GROUPS_COUNT = 6;

        [Layout(0, Count = GROUPS_COUNT)] private T[] _groups;

        /// <summary>
        /// Группы уставок по порядку. Запись копирует группы в имеющийся массив (число групп не
        /// меняется).
        /// </summary>
        [XmlElement(ElementName = "Группа")]
        public T[] Groups
        {
            get { return this._groups; }
            set
            {
                if (value == null) return;
                for (int i = 0; i < Math.Min(value.Length, this._groups.Length); i++)
                {
                    if (value[i] != null) this._groups[i] = value[i];
                }
            }
        }
    }

    /// <summary>
    /// Уставки всех групп (до версии 3.15 включительно)
    /// </summary>
    public class AllGroupSetpointStruct : AllGroupSetpoints<GroupSetpoint>
    {
    }

    /// <summary>
    /// Уставки всех групп МР771 (до версии 1.20 включительно)
    /// </summary>
    public class AllGroupSetpointStruct771 : AllGroupSetpoints<GroupSetpoint771>
    {
    }

    /// <summary>
    /// Уставки всех групп МР771 версии 1.21 и выше
    /// </summary>
    public class AllGroupSetpointStruct771Vers121 : AllGroupSetpoints<GroupSetpoint771Vers121>
    {
    }

    /// <summary>
    /// Уставки всех групп МР761ОБР
    /// </summary>
    public class AllGroupSetpointStructOBR : AllGroupSetpoints<GroupSetpointOBR>
    {
    }

    /// <summary>
    /// Уставки всех групп МР761ОБР со 114 дискретными входами
    /// </summary>
    public class AllGroupSetpointStructObrBig : AllGroupSetpoints<GroupSetpointObrBig>
    {
    }

    /// <summary>
    /// Уставки всех групп версии 3.16 и выше
    /// </summary>
    public class AllGroupSetpointStructVers316 : AllGroupSetpoints<GroupSetpointVers316>
    {
    }
}
