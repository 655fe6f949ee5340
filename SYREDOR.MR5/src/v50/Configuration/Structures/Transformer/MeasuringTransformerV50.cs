using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MR5.v50.Configuration.Structures.Transformer
{
    /// <summary>
    /// Измерительный трансформатор: номинальные первичные токи ТТ и ТТНП
    /// </summary>
    public class MeasuringTransformerV50 : StructBase
    {
        [Layout(0)] private ushort _tt;
        [Layout(1)] private ushort _ttnp;

        public ushort TT => this._tt;

        public ushort TTNP => this._ttnp;
    }
}
