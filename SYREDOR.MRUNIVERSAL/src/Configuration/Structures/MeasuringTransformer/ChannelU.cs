using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer
{
    /// <summary>
    /// Канал напряжения измерительного трансформатора (4 слова): [0] коэффициент ТН в сотых,
    /// [1..3] резерв.
    /// </summary>
    public class ChannelU : StructBase
    {
        [Layout(0)] private ushort _kthl;
        [Layout(1, Count = 3)] private ushort[] _reserve;

        /// <summary>
        /// Коэффициент трансформации ТН (слово / 100)
        /// </summary>
        [XmlElement(ElementName = "Kтнл")]
        [BindingProperty(0)]
        public double KthlValue
        {
            get { return StructConvert.FromHundredths(this._kthl); }
            set { this._kthl = StructConvert.ToHundredths(value); }
        }
    }
}
