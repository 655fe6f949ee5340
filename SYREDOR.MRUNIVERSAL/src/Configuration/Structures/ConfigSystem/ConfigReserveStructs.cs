using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem
{
    /// <summary>
    /// Настройки порта RS485 (4 слова). Содержимое не показывается: слова хранятся как есть.
    /// </summary>
    public class ConfigRs485Struct : StructBase
    {
        [Layout(0, Count = 4)] private ushort[] _reserve;
    }

    /// <summary>
    /// Настройки второго порта RS485 (пульт) в старых раскладках (4 слова). Слова хранятся как есть.
    /// </summary>
    public class ConfigRs485PultStruct : StructBase
    {
        [Layout(0, Count = 4)] private ushort[] _reserve;
    }

    /// <summary>
    /// Дополнительные сетевые настройки (8 слов). Слова хранятся как есть.
    /// </summary>
    public class ConfigNetAddStruct : StructBase
    {
        [Layout(0, Count = 8)] private ushort[] _reserve;
    }

    /// <summary>
    /// Выбор интерфейса связи (2 слова; только в новых раскладках). Слова хранятся как есть.
    /// </summary>
    public class ConfigChooseStruct : StructBase
    {
        [Layout(0, Count = 2)] private ushort[] _reserve;
    }

    /// <summary>
    /// Дополнительные настройки системы (10 слов; в файлах старых версий этих 20 байт нет).
    /// Слова хранятся как есть.
    /// </summary>
    public class ConfigAddStruct : StructBase
    {
        [Layout(0, Count = 10)] private ushort[] _reserve;
    }
}
