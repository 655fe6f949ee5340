using System;
using System.Collections.Generic;
using System.Linq;
using SYREDOR.Devices;

namespace SYREDOR.MRUNIVERSAL
{
    /// <summary>
    /// Списки строк устройства: значения полей уставок и подписи сигналов по умолчанию.
    /// Списки, зависящие от исполнения (дискретные входы, датчик дуги), строит InitDeviceInfo.
    /// </summary>
    public static class Strings
    {
        #region [Constants]

        /// <summary>
        /// Число групп уставок
        /// </summary>
        private const int GROUPS_COUNT = 6;

        /// <summary>
        /// Число блоков GOOSE-сигналов
        /// </summary>
        private const int GOOSE_BLOCKS_COUNT = 8;

        /// <summary>
        /// Число выходных логических сигналов
        /// </summary>
        private const int VLS_COUNT = 16;

        /// <summary>
        /// Число пользовательских команд
        /// </summary>
        private const int COMMANDS_COUNT = 24;

        /// <summary>
        /// Число значений пятибитного поля команды F-кнопки
        /// </summary>
        private const int COMMAND_FIELD_VALUES = 32;

        /// <summary>
        /// Число аналоговых каналов осциллографа
        /// </summary>
        private const int OSC_CHANNELS_COUNT = 4;

        /// <summary>
        /// Число дискретных входов, которые не входят в подписи осциллографа
        /// </summary>
        private const int OSC_EXCLUDED_DISKRETS = 2;

        /// <summary>
        /// Подпись питания датчиков дуги (ЗДЗ)
        /// </summary>
        private const string ARC_SENSOR_SIGNAL = "Пит.ЗДЗ";

        #endregion [Constants]

        /// <summary>
        /// Подписи осциллографа по умолчанию (выдаются копией)
        /// </summary>
        private static List<string> _defaultSignaturesForOsc = new List<string>();

        static Strings()
        {
            Build(0, false);
        }

        /// <summary>
        /// Строит списки, зависящие от исполнения устройства: дискретные входы "Д1".."Дn"
        /// (n = info.DiskretsCount) и признак датчика дуги
        /// </summary>
        public static void InitDeviceInfo(DeviceInfo info)
        {
            Build(info.DiskretsCount, info.ArcSensor);
        }

        #region [Списки исполнения]

        /// <summary>
        /// Есть датчик дуги (ЗДЗ)
        /// </summary>
        public static bool ArcSensor { get; private set; }

        /// <summary>
        /// Подписи сигналов по умолчанию по номеру: дискретные входы, затем "Пит.ЗДЗ" при датчике
        /// дуги
        /// </summary>
        public static Dictionary<ushort, string> DefaultSignaturesSignals { get; private set; }

        /// <summary>
        /// Сигналы реле: "НЕТ", дискретные входы, ВЛС
        /// </summary>
        public static List<string> DefaultRelaySignals { get; private set; }

        /// <summary>
        /// Подписи осциллографа по умолчанию: дискретные входы без двух последних, затем каналы
        /// "К1".."К4". Каждый раз - новая копия: форма очищает полученный список.
        /// </summary>
        public static List<string> DefaultSignaturesForOsc
        {
            get { return new List<string>(_defaultSignaturesForOsc); }
        }

        /// <summary>
        /// Подписи осциллографа, записанные в устройство (задает форма)
        /// </summary>
        public static List<string> OscList { get; set; } = new List<string>();

        #endregion [Списки исполнения]

        #region [Постоянные списки]

        /// <summary>
        /// Группы уставок: "Группа 1".."Группа 6"
        /// </summary>
        public static List<string> GroupsNames { get; } =
            Enumerable.Range(1, GROUPS_COUNT).Select(i => "Группа " + i).ToList();

        /// <summary>
        /// Куда копировать уставки: шесть групп и "Все"
        /// </summary>
        public static List<string> CopyGroupsNames { get; } =
            Enumerable.Range(1, GROUPS_COUNT).Select(i => "Группа " + i).Concat(new[] { "Все" }).ToList();

        /// <summary>
        /// Блоки GOOSE-сигналов: "БГС 1".."БГС 8"
        /// </summary>
        public static List<string> GooseNames { get; } =
            Enumerable.Range(1, GOOSE_BLOCKS_COUNT).Select(i => "БГС " + i).ToList();

        /// <summary>
        /// Режим блока GOOSE-сигналов
        /// </summary>
        public static List<string> GooseConfig { get; } = new List<string> { "Выведено", "Введено" };

        /// <summary>
        /// Значение входа блока GOOSE-сигналов
        /// </summary>
        public static List<string> GooseSignal { get; } = new List<string> { "Нет", "Да", "Инверс" };

        /// <summary>
        /// Значение входа логического сигнала
        /// </summary>
        public static List<string> LsSignals { get; } = new List<string> { "Нет", "Да", "Инверс" };

        /// <summary>
        /// Выходные логические сигналы по номеру: "ВЛС1".."ВЛС16"
        /// </summary>
        public static Dictionary<ushort, string> RelaySignals { get; } =
            Enumerable.Range(0, VLS_COUNT).ToDictionary(i => (ushort)i, i => "ВЛС" + (i + 1));

        /// <summary>
        /// Команды F-кнопок (32 значения пятибитного поля): "Нет", "Команда 1".."Команда 24",
        /// остальные - "Резерв"
        /// </summary>
        public static List<string> ListCommands { get; } =
            new[] { "Нет" }
                .Concat(Enumerable.Range(1, COMMANDS_COUNT).Select(i => "Команда " + i))
                .Concat(Enumerable.Repeat("Резерв", COMMAND_FIELD_VALUES - COMMANDS_COUNT - 1))
                .ToList();

        #endregion [Постоянные списки]

        /// <summary>
        /// Строит списки исполнения для diskretsCount дискретных входов
        /// </summary>
        private static void Build(int diskretsCount, bool arcSensor)
        {
            List<string> diskrets = Enumerable.Range(1, Math.Max(0, diskretsCount)).Select(i => "Д" + i).ToList();

            List<string> signatures = new List<string>(diskrets);
            if (arcSensor)
            {
                signatures.Add(ARC_SENSOR_SIGNAL);
            }

            ArcSensor = arcSensor;
            DefaultSignaturesSignals = Enumerable.Range(0, signatures.Count).ToDictionary(i => (ushort)i, i => signatures[i]);
            DefaultRelaySignals = new[] { "НЕТ" }.Concat(diskrets).Concat(RelaySignals.Values).ToList();
            _defaultSignaturesForOsc = diskrets.Take(Math.Max(0, diskrets.Count - OSC_EXCLUDED_DISKRETS))
                .Concat(Enumerable.Range(1, OSC_CHANNELS_COUNT).Select(i => "К" + i))
                .ToList();
        }
    }
}
