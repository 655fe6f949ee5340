using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Уставки автоматики (120 слов). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class AutomaticsStruct : StructBase
    {
        [Layout(0, Count = 120)] private ushort[] _reserve;
    }

    /// <summary>
    /// Параметры автоматики (120 слов): одна часть - AutomaticsStruct
    /// </summary>
    public class AutomaticsParametersStruct : StructBase
    {
        [Layout(0)] private AutomaticsStruct _automatics;
    }
}
