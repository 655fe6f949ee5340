using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.AntiBounce;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.BlockInput;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Commands;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.InputSignals;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Oscope;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Switch;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;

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
    public class ConfigurationNew<TSetpoints> : ConfigurationCommon where TSetpoints : StructBase, new()
    {
        #region [Fields]

        [Layout(0)] private TSetpoints _setpoints;
        [Layout(1)] private SwitchStruct _switch;
        [Layout(2)] private InputSignalStruct _inputSignals;
        [Layout(3)] private OscopeStruct _oscope;
        [Layout(4)] private AutomaticsParametersStruct _automatics;
        [Layout(5)] private ConfigIpStruct _ethernet;
        [Layout(6)] private ConfigRs485Struct _rs485First;
        [Layout(7)] private ConfigRs485Struct _rs485Second;
        [Layout(8)] private ConfigNetAddStruct _netAdd;
        [Layout(9)] private ConfigChooseStruct _choose;
        [Layout(10)] private ConfigAddStruct _configAdd;
        [Layout(11)] private UrovStruct _urov;
        [Layout(12)] private GooseConfig _goose;
        [Layout(13)] private AllOutputLogicSignalStruct _vls;
        [Layout(14)] private AllAntiBounce _antiBounce;
        [Layout(15)] private AllComands _commands;
        [Layout(16)] private ButtonsGEStruct _buttons;
        [Layout(17)] private BlockInputStruct _blockInput;

        #endregion [Fields]

        #region [Properties]

        /// <summary>
        /// Уставки всех групп
        /// </summary>
        [XmlElement(ElementName = "Уставки")]
        public TSetpoints Setpoints
        {
            get { return this._setpoints; }
            set { this._setpoints = value ?? new TSetpoints(); }
        }

        /// <summary>
        /// Осциллограф
        /// </summary>
        [XmlElement(ElementName = "Осциллограф")]
        public OscopeStruct Oscope
        {
            get { return this._oscope; }
            set { this._oscope = value ?? new OscopeStruct(); }
        }

        /// <summary>
        /// Настройки Ethernet
        /// </summary>
        [XmlElement(ElementName = "Ethernet")]
        public ConfigIpStruct Ethernet
        {
            get { return this._ethernet; }
            set { this._ethernet = value ?? new ConfigIpStruct(); }
        }

        /// <summary>
        /// Блоки GOOSE-сигналов
        /// </summary>
        [XmlElement(ElementName = "GOOSE")]
        public GooseConfig Gooses
        {
            get { return this._goose; }
            set { this._goose = value ?? new GooseConfig(); }
        }

        /// <summary>
        /// Выходные логические сигналы
        /// </summary>
        [XmlElement(ElementName = "ВЛС")]
        public AllOutputLogicSignalStruct OutputLogic
        {
            get { return this._vls; }
            set { this._vls = value ?? new AllOutputLogicSignalStruct(); }
        }

        /// <summary>
        /// Антидребезг дискретных входов
        /// </summary>
        [XmlElement(ElementName = "Антидребезг")]
        public AllAntiBounce AntiBounces
        {
            get { return this._antiBounce; }
            set { this._antiBounce = value ?? new AllAntiBounce(); }
        }

        /// <summary>
        /// Команды
        /// </summary>
        [XmlElement(ElementName = "Команды")]
        public AllComands AllCommands
        {
            get { return this._commands; }
            set { this._commands = value ?? new AllComands(); }
        }

        /// <summary>
        /// Команды F-кнопок
        /// </summary>
        [XmlElement(ElementName = "F-кнопки")]
        public ButtonsGEStruct Buttons
        {
            get { return this._buttons; }
            set { this._buttons = value ?? new ButtonsGEStruct(); }
        }

        #endregion [Properties]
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
