using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Уставки защит группы (656 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class DefensesStruct : StructBase
    {
        [Layout(0, Count = 656)] private ushort[] _reserve;
    }
}
