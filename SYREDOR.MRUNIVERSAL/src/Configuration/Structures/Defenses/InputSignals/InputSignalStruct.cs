using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.InputSignals
{
    /// <summary>
    /// Входные сигналы (60 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class InputSignalStruct : StructBase
    {
        [Layout(0, Count = 60)] private ushort[] _reserve;
    }
}
