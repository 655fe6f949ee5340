using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.BlockInput;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Конфигурация старых версий ПО, 17 частей: уставки групп, выключатель, входные сигналы,
    /// осциллограф, автоматика, RS485-1, Ethernet, RS485-2 (пульт), сеть (доп.), доп. настройки,
    /// УРОВ, GOOSE, ВЛС, антидребезг, команды, F-кнопки, блокировка входов. В файлах старых
    /// версий нет доп. настроек (20 байт) и F-кнопок (4 байта): форма вставляет на их место нули,
    /// разбивая файл по FirstPartSize и SecondPartSize.
    /// </summary>
    /// <typeparam name="TSetpoints">Уставки всех групп</typeparam>
    public class ConfigurationLegacy<TSetpoints> : ConfigurationParts<TSetpoints> where TSetpoints : StructBase, new()
    {
        [Layout(5)] private ConfigRs485Struct _rs485First;
        [Layout(6)] private ConfigIpStruct _ethernet;
        [Layout(7)] private ConfigRs485PultStruct _rs485Pult;
        [Layout(8)] private ConfigNetAddStruct _netAdd;
        [Layout(9)] private ConfigAddStruct _configAdd;

        #region [Части файлов старых версий]

        /// <summary>
        /// Размер частей до доп. настроек (уставки .. сеть), байт: начало файла старой версии,
        /// после которого вставляются 20 нулевых байт ConfigAddStruct
        /// </summary>
        [XmlIgnore]
        public int FirstPartSize
        {
            get
            {
                return this._setpoints.GetSize() + this._switch.GetSize() + this._inputSignals.GetSize()
                    + this._oscope.GetSize() + this._automatics.GetSize() + this._rs485First.GetSize()
                    + this._ethernet.GetSize() + this._rs485Pult.GetSize() + this._netAdd.GetSize();
            }
        }

        /// <summary>
        /// Размер частей УРОВ .. команды, байт: вторая часть файла старой версии, после которой
        /// вставляются 4 нулевых байта ButtonsGEStruct
        /// </summary>
        [XmlIgnore]
        public int SecondPartSize
        {
            get
            {
                return this._urov.GetSize() + this._goose.GetSize() + this._vls.GetSize()
                    + this._antiBounce.GetSize() + this._commands.GetSize();
            }
        }

        /// <summary>
        /// Блокировка входов (последняя часть файла)
        /// </summary>
        [XmlIgnore]
        public BlockInputStruct BlockInput
        {
            get { return this._blockInput; }
        }

        #endregion [Части файлов старых версий]

        /// <summary>
        /// Настройки Ethernet
        /// </summary>
        [XmlElement(ElementName = "Ethernet")]
        public ConfigIpStruct Ethernet
        {
            get { return this._ethernet; }
            set { this._ethernet = value ?? new ConfigIpStruct(); }
        }

    }

    /// <summary>
    /// Конфигурация версий до 3.15 (и между 3.15 и 3.16)
    /// </summary>
    public class ConfigurationStruct : ConfigurationLegacy<AllGroupSetpointStruct>
    {
    }

    /// <summary>
    /// Конфигурация МР771 (кроме версий 1.20 и 1.21 и выше)
    /// </summary>
    public class ConfigurationStruct771 : ConfigurationLegacy<AllGroupSetpointStruct771>
    {
    }

    /// <summary>
    /// Конфигурация МР761ОБР версий до 3.15
    /// </summary>
    public class ConfigurationStructOBR : ConfigurationLegacy<AllGroupSetpointStructOBR>
    {
    }

    /// <summary>
    /// Конфигурация МР761ОБР со 114 дискретными входами версий до 3.15
    /// </summary>
    public class ConfigurationStructObrBig : ConfigurationLegacy<AllGroupSetpointStructObrBig>
    {
    }
}
