using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV
{
    /// <summary>
    /// Уставки УРОВ (20 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class UrovStruct : StructBase
    {
        [Layout(0, Count = 20)] private ushort[] _reserve;
    }
}
