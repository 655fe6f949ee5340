namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Общие данные структур конфигурации для экспорта в HTML: подписи сигналов, сведения об
    /// устройстве и выбор групп. Заполняются формой перед экспортом.
    /// </summary>
    public interface IConfigurationCommon
    {
        /// <summary>
        /// Подписи сигналов
        /// </summary>
        SignaturesForSaveXml Signatures { get; set; }

        /// <summary>
        /// Подписи сигналов осциллографа
        /// </summary>
        SignaturesOscXml SignaturesOsc { get; set; }

        /// <summary>
        /// Версия ПО устройства
        /// </summary>
        decimal DeviceVersion { get; set; }

        /// <summary>
        /// Тип устройства (MR...)
        /// </summary>
        string DeviceType { get; set; }

        /// <summary>
        /// Тип устройства в обозначении "Контроль РЗА" (KRZA...)
        /// </summary>
        string DeviceTypeEltechnica { get; set; }

        /// <summary>
        /// Номер устройства в сети
        /// </summary>
        string DeviceNumber { get; set; }

        /// <summary>
        /// Исполнение (аппаратная часть) устройства
        /// </summary>
        string DevicePlant { get; set; }

        /// <summary>
        /// Сопротивления показаны в первичных величинах
        /// </summary>
        bool Primary { get; set; }

        /// <summary>
        /// Размер осциллограммы (текст формы)
        /// </summary>
        string SizeOsc { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 1
        /// </summary>
        bool Group1 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 2
        /// </summary>
        bool Group2 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 3
        /// </summary>
        bool Group3 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 4
        /// </summary>
        bool Group4 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 5
        /// </summary>
        bool Group5 { get; set; }

        /// <summary>
        /// Экспортировать группу уставок 6
        /// </summary>
        bool Group6 { get; set; }

        /// <summary>
        /// Коэффициент пересчета сопротивлений из вторичных величин в первичные
        /// </summary>
        double Koef { get; set; }

        /// <summary>
        /// Устройство с двумя IP-адресами
        /// </summary>
        bool IsTwoIp { get; set; }

        /// <summary>
        /// Число каналов тока
        /// </summary>
        int CurrentsCount { get; set; }

        /// <summary>
        /// Число каналов напряжения
        /// </summary>
        int VoltagesCount { get; set; }

        /// <summary>
        /// Число дискретных входов
        /// </summary>
        int DiskretsCount { get; set; }

        /// <summary>
        /// Число реле
        /// </summary>
        int RelaysCount { get; set; }
    }
}
