using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls
{
    /// <summary>
    /// Логический сигнал (ЛС, 16 слов): 128 входов по два бита (Нет / Да / Инверс)
    /// </summary>
    public class LsStruct : StructBase
    {
        /// <summary>
        /// Число входов
        /// </summary>
        public const int INPUTS_COUNT = 128;

        [Layout(0, Count = 16)] private ushort[] _inputs;

        /// <summary>
        /// Входы (128): вход i - биты (2i mod 16, 2i+1 mod 16) слова i/8, строка списка
        /// Strings.LsSignals
        /// </summary>
        [XmlElement(ElementName = "Вход")]
        [BindingProperty(0)]
        public string[] Inputs
        {
            get { return StructConvert.GetSignals(this._inputs, Strings.LsSignals); }
            set { StructConvert.SetSignals(this._inputs, value, Strings.LsSignals); }
        }
    }
}
