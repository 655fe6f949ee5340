/*
 * Pairs one current channel and one voltage channel into the group's measuring transformer part,
 * in that order, which puts the current words first in the 8-word image.
 */
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer.Ittl;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer
{
    /// <summary>
    /// Измерительный трансформатор (8 слов): канал тока (4) и канал напряжения (4)
    /// </summary>
    public class MeasuringTransformerStruct : StructBase
    {
        [Layout(0)] private ChannelI _channelI;
        [Layout(1)] private ChannelU _channelU;

        /// <summary>
        /// Канал тока
        /// </summary>
        [XmlElement(ElementName = "Канал_I")]
        public ChannelI ChannelI
        {
            get { return this._channelI; }
            // A null from the XML or the caller is replaced by a new default channel, so the
            // layout never has a missing part.
            set { this._channelI = value ?? new ChannelI(); }
        }

        /// <summary>
        /// Канал напряжения
        /// </summary>
        [XmlElement(ElementName = "Канал_U")]
        public ChannelU ChannelU
        {
            get { return this._channelU; }
            set { this._channelU = value ?? new ChannelU(); }
        }
    }
}
