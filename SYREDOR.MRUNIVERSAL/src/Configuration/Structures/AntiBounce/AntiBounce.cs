using System;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.AntiBounce
{
    /// <summary>
    /// Антидребезг одного дискретного входа (1 слово): время, мс
    /// </summary>
    public class AntiBounce : StructBase
    {
        [Layout(0)] private ushort _time;

        /// <summary>
        /// Время антидребезга, мс
        /// </summary>
        [XmlElement(ElementName = "Время_мс")]
        [BindingProperty(0)]
        public ushort Time
        {
            get { return this._time; }
            set { this._time = value; }
        }
    }

    /// <summary>
    /// Антидребезг всех дискретных входов (128 слов): 128 × AntiBounce
    /// </summary>
    public class AllAntiBounce : StructBase
    {
        /// <summary>
        /// Число входов
        /// </summary>
        public const int COUNT = 128;

        [Layout(0, Count = COUNT)] private AntiBounce[] _antiBounces;

        /// <summary>
        /// Антидребезг входов по порядку. Запись копирует элементы в имеющийся массив (число
        /// элементов не меняется).
        /// </summary>
        [XmlElement(ElementName = "Вход")]
        public AntiBounce[] Inputs
        {
            get { return this._antiBounces; }
            set
            {
                if (value == null) return;
                for (int i = 0; i < Math.Min(value.Length, this._antiBounces.Length); i++)
                {
                    if (value[i] != null) this._antiBounces[i] = value[i];
                }
            }
        }
    }
}
