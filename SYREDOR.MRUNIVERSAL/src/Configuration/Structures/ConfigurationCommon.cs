using SYREDOR.Devices.Structures;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Общая часть структур конфигурации: данные IConfigurationCommon для экспорта в HTML.
    /// Это открытые свойства (XmlSerializer записывает их вместе со структурой); в слова
    /// структуры они не входят.
    /// </summary>
    public abstract class ConfigurationCommon : StructBase, IConfigurationCommon
    {
        #region [IConfigurationCommon]

        /// <summary>
        /// Подписи сигналов
        /// </summary>
        public SignaturesForSaveXml Signatures { get; set; }

        /// <summary>
        /// Подписи сигналов осциллографа
        /// </summary>
        public SignaturesOscXml SignaturesOsc { get; set; }

        /// <summary>
        /// Версия ПО устройства
        /// </summary>
        public decimal DeviceVersion { get; set; }

        /// <summary>
        /// Тип устройства (MR...)
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// Тип устройства в обозначении "Контроль РЗА" (KRZA...)
        /// </summary>
        public string DeviceTypeEltechnica { get; set; }

        /// <summary>
        /// Номер устройства в сети
        /// </summary>
        public string DeviceNumber { get; set; }

        /// <summary>
        /// Исполнение (аппаратная часть) устройства
        /// </summary>
        public string DevicePlant { get; set; }

        /// <summary>
        /// Сопротивления показаны в первичных величинах
        /// </summary>
        public bool Primary { get; set; }

        /// <summary>
        /// Размер осциллограммы (текст формы)
        /// </summary>
        public string SizeOsc { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 1
        /// </summary>
        public bool Group1 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 2
        /// </summary>
        public bool Group2 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 3
        /// </summary>
        public bool Group3 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 4
        /// </summary>
        public bool Group4 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 5
        /// </summary>
        public bool Group5 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 6
        /// </summary>
        public bool Group6 { get; set; }

        /// <summary>
        /// Коэффициент пересчета сопротивлений из вторичных величин в первичные
        /// </summary>
        public double Koef { get; set; }

        /// <summary>
        /// Устройство с двумя IP-адресами
        /// </summary>
        public bool IsTwoIp { get; set; }

        /// <summary>
        /// Число каналов тока
        /// </summary>
        public int CurrentsCount { get; set; }

        /// <summary>
        /// Число каналов напряжения
        /// </summary>
        public int VoltagesCount { get; set; }

        /// <summary>
        /// Число дискретных входов
        /// </summary>
        public int DiskretsCount { get; set; }

        /// <summary>
        /// Число реле
        /// </summary>
        public int RelaysCount { get; set; }

        #endregion [IConfigurationCommon]
    }
}
