using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.Forms.ValidatingClasses;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose
{
    /// <summary>
    /// Блок GOOSE-сигналов (БГС, 9 слов): [0] режим работы, [1..8] 64 входа по два бита
    /// (Нет / Да / Инверс).
    /// </summary>
    public class Goose : StructBase
    {
        /// <summary>
        /// Число входов блока
        /// </summary>
        public const int INPUTS_COUNT = 64;

        [Layout(0)] private ushort _operation;
        [Layout(1, Count = 8)] private ushort[] _inputs;

        /// <summary>
        /// Режим работы блока (биты 0..1 слова 0): строка списка Strings.GooseConfig
        /// </summary>
        [XmlElement(ElementName = "Режим")]
        [BindingProperty(0)]
        public string Operation
        {
            get { return Validator.Get(this._operation, Strings.GooseConfig, 0, 1); }
            set { this._operation = Validator.Set(value, Strings.GooseConfig, this._operation, 0, 1); }
        }

        /// <summary>
        /// Входы блока (64): вход i - биты (2i mod 16, 2i+1 mod 16) слова 1 + i/8, строка списка
        /// Strings.GooseSignal
        /// </summary>
        [XmlElement(ElementName = "Вход")]
        [BindingProperty(1)]
        public string[] Inputs
        {
            get { return StructConvert.GetSignals(this._inputs, Strings.GooseSignal); }
            set { StructConvert.SetSignals(this._inputs, value, Strings.GooseSignal); }
        }
    }
}
