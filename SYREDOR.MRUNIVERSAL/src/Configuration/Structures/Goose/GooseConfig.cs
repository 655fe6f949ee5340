using System;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose
{
    /// <summary>
    /// Все блоки GOOSE-сигналов (72 слова): 8 блоков по 9 слов, имена блоков - Strings.GooseNames
    /// </summary>
    public class GooseConfig : StructBase
    {
        /// <summary>
        /// Число блоков
        /// </summary>
        public const int BLOCKS_COUNT = 8;

        [Layout(0, Count = BLOCKS_COUNT)] private Goose[] _gooses;

        /// <summary>
        /// Блоки по порядку. Запись копирует блоки в имеющийся массив (число блоков не меняется).
        /// </summary>
        [XmlElement(ElementName = "БГС")]
        public Goose[] Gooses
        {
            get { return this._gooses; }
            set
            {
                if (value == null) return;
                for (int i = 0; i < Math.Min(value.Length, this._gooses.Length); i++)
                {
                    if (value[i] != null) this._gooses[i] = value[i];
                }
            }
        }
    }
}
