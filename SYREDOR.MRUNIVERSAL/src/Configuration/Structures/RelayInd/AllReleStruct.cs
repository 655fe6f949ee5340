/*
 * Describes the device's 64 virtual relays as fixed-layout records. In each record, the signal
 * word is shown and serialized as an entry of Strings.DefaultRelaySignals, converted both ways
 * through Validator. The pulse time in milliseconds passes through as a raw word. Layout
 * attributes set the word order of the fields.
 */
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.Forms.ValidatingClasses;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.RelayInd
{
    /// <summary>
    /// Виртуальное реле: сигнал и время импульса
    /// </summary>
    public class ReleStruct : StructBase
    {
        [Layout(0)] private ushort _signal;
        [Layout(1)] private ushort _time;

        [XmlElement(ElementName = "Сигнал")]
        [BindingProperty(0)]
        public string Signal
        {
            get { return Validator.Get(this._signal, Strings.DefaultRelaySignals); }
            set { this._signal = Validator.Set(value, Strings.DefaultRelaySignals); }
        }

        [XmlElement(ElementName = "Импульс_мс")]
        [BindingProperty(1)]
        public ushort Time
        {
            get { return this._time; }
            set { this._time = value; }
        }
    }

    /// <summary>
    /// Все виртуальные реле устройства
    /// </summary>
    public class AllReleStruct : StructBase
    {
        /// <summary>
        /// Count = 64 gives 64 ReleStruct records one after another, starting at the structure's
        /// first word.
        /// </summary>
        [Layout(0, Count = 64)] private ReleStruct[] _rele;
    }
}
