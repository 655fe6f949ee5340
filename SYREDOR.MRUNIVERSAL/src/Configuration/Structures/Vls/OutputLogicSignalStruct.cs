using System;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls
{
    /// <summary>
    /// Выходной логический сигнал (ВЛС, 16 слов): 256 битов - входит ли сигнал i в ВЛС
    /// (бит i mod 16 слова i/16).
    /// </summary>
    public class OutputLogicSignalStruct : StructBase
    {
        /// <summary>
        /// Число сигналов
        /// </summary>
        public const int SIGNALS_COUNT = 256;

        [Layout(0, Count = 16)] private ushort[] _signals;

        /// <summary>
        /// Сигналы, входящие в ВЛС (256). Лишние элементы записи не учитываются, недостающие
        /// оставляют биты прежними.
        /// </summary>
        [XmlElement(ElementName = "Сигнал")]
        [BindingProperty(0)]
        public bool[] Signals
        {
            get
            {
                bool[] result = new bool[SIGNALS_COUNT];
                for (int i = 0; i < SIGNALS_COUNT; i++)
                {
                    result[i] = (this._signals[i / 16] & (1 << (i % 16))) != 0;
                }
                return result;
            }
            set
            {
                if (value == null) return;
                for (int i = 0; i < Math.Min(value.Length, SIGNALS_COUNT); i++)
                {
                    int mask = 1 << (i % 16);
                    this._signals[i / 16] = (ushort)(value[i] ? this._signals[i / 16] | mask : this._signals[i / 16] & ~mask);
                }
            }
        }
    }
}
