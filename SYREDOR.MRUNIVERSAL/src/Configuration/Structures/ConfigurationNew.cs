using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    /// <summary>
    /// Конфигурация новых версий ПО (МР7xx 3.15 и выше, МР771 1.20 и выше), 18 частей:
    /// уставки групп, выключатель, входные сигналы, осциллограф, автоматика, Ethernet, RS485-1,
    /// RS485-2, сеть (доп.), выбор интерфейса, доп. настройки, УРОВ, GOOSE, ВЛС, антидребезг,
    /// команды, F-кнопки, блокировка входов. Настройки связи (Ethernet) начинаются с байта 11700;
    /// всего 6580 слов (13160 байт).
    /// </summary>
    /// <typeparam name="TSetpoints">Уставки всех групп</typeparam>
    public class ConfigurationNew<TSetpoints> : ConfigurationParts<TSetpoints> where TSetpoints : StructBase, new()
    {
        [Layout(5)] private ConfigIpStruct _ethernet;
        [Layout(6)] private ConfigRs485Struct _rs485First;
        [Layout(7)] private ConfigRs485Struct _rs485Second;
        [Layout(8)] private ConfigNetAddStruct _netAdd;
        [Layout(9)] private ConfigChooseStruct _choose;
        [Layout(10)] private ConfigAddStruct _configAdd;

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
    /// Конфигурация версии 3.15
    /// </summary>
    public class ConfigurationStructVers315 : ConfigurationNew<AllGroupSetpointStruct>
    {
    }

    /// <summary>
    /// Конфигурация версии 3.16 и выше
    /// </summary>
    public class ConfigurationStructVers316 : ConfigurationNew<AllGroupSetpointStructVers316>
    {
    }

    /// <summary>
    /// Конфигурация МР771 версии 1.20
    /// </summary>
    public class ConfigurationStruct771Vers120 : ConfigurationNew<AllGroupSetpointStruct771>
    {
    }

    /// <summary>
    /// Конфигурация МР771 версии 1.21 и выше
    /// </summary>
    public class ConfigurationStruct771Vers121 : ConfigurationNew<AllGroupSetpointStruct771Vers121>
    {
    }

    /// <summary>
    /// Конфигурация МР761ОБР версии 3.15 и выше
    /// </summary>
    public class ConfigurationStructOBRVers315 : ConfigurationNew<AllGroupSetpointStructOBR>
    {
    }

    /// <summary>
    /// Конфигурация МР761ОБР со 114 дискретными входами версии 3.15 и выше
    /// </summary>
    public class ConfigurationStructObrBigVers315 : ConfigurationNew<AllGroupSetpointStructObrBig>
    {
    }
}
