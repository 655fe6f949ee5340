using System.Collections.Generic;

namespace SYREDOR.MR5.v50
{
    /// <summary>
    /// Списки значений параметров Контроль РЗА v50 и версия подключенного устройства.
    /// </summary>
    public static class ConfigParamsV50
    {
        /// <summary>
        /// Версия устройства, по которой разбираются журналы
        /// </summary>
        public static double CurrentVersion { get; set; }

        /// <summary>
        /// Ступени защит
        /// </summary>
        public static List<string> Stage { get; } = new List<string>
        {
            "I>", "I>>", "I>>>", "I>>>>", "I2>", "I2>>", "I0>", "I0>>", "In>", "In>>", "Ig>", "I2/I1",
            "ВЗ-1", "ВЗ-2", "ВЗ-3", "ВЗ-4"
        };

        /// <summary>
        /// Группы уставок до версии 50.06
        /// </summary>
        public static List<string> SetpointsNames { get; } = new List<string> { "Основная", "Резервная" };

        /// <summary>
        /// Группы уставок с версии 50.06
        /// </summary>
        public static List<string> Groups { get; } = new List<string>
        {
            "Группа 1", "Группа 2", "Группа 3", "Группа 4", "Группа 5", "Группа 6"
        };

        /// <summary>
        /// Параметры срабатывания по коду
        /// </summary>
        public static List<string> Parametr { get; } = new List<string>
        {
            string.Empty, "In", "Ig", "Ia", "Ib", "Ic", "I0", "I1", "I2"
        };

        /// <summary>
        /// Сообщения журнала аварий
        /// </summary>
        public static List<string> Message { get; } = new List<string>
        {
            "Нет сообщения", "Сигнализация", "Срабатывание", "Отключение", "Неуспешное АПВ"
        };
    }
}
