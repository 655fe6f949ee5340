using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.BlockInput
{
    /// <summary>
    /// Блокировка входов (182 слова; последняя часть конфигурации). Содержимое не показывается:
    /// слова хранятся как есть.
    /// </summary>
    public class BlockInputStruct : StructBase
    {
        [Layout(0, Count = 182)] private ushort[] _reserve;
    }
}
