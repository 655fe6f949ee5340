using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Switch
{
    /// <summary>
    /// Уставки выключателя (30 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class SwitchStruct : StructBase
    {
        [Layout(0, Count = 30)] private ushort[] _reserve;
    }
}
