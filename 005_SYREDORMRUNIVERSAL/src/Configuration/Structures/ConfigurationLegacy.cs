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
    /// Конфигурация старых версий ПО, 17 частей: уставки групп, выключатель, входные сигналы,
    /// осциллограф, автоматика, RS485-1, Ethernet, RS485-2 (пульт), сеть (доп.), доп. настройки,
    /// УРОВ, GOOSE, ВЛС, антидребезг, команды, F-кнопки, блокировка входов. В файлах старых
    /// версий нет доп. настроек (20 байт) и F-кнопок (4 байта): форма вставляет на их место нули,
    /// разбивая файл по FirstPartSize и SecondPartSize.
    /// </summary>
    /// <typeparam name="TSetpoints">Уставки всех групп</typeparam>
    public class ConfigurationLegacy<TSetpoints> : ConfigurationCommon where TSetpoints : StructBase, new()
    {
        #region [Fields]

        [Layout(0)] private TSetpoints _setpoints;
        [Layout(1)] private SwitchStruct _switch;
        [Layout(2)] private InputSignalStruct _inputSignals;
        [Layout(3)] private OscopeStruct _oscope;
        [Layout(4)] private AutomaticsParametersStruct _automatics;
        [Layout(5)] private ConfigRs485Struct _rs485First;
        [Layout(6)] private ConfigIpStruct _ethernet;
        [Layout(7)] private ConfigRs485PultStruct _rs485Pult;
        [Layout(8)] private ConfigNetAddStruct _netAdd;
        [Layout(9)] private ConfigAddStruct _configAdd;
        [Layout(10)] private UrovStruct _urov;
        [Layout(11)] private GooseConfig _goose;
        [Layout(12)] private AllOutputLogicSignalStruct _vls;
        [Layout(13)] private AllAntiBounce _antiBounce;
        [Layout(14)] private AllComands _commands;
        [Layout(15)] private ButtonsGEStruct _buttons;
        [Layout(16)] private BlockInputStruct _blockInput;

        #endregion [Fields]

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
