/*
 * Holds the configuration parts all firmware variants share and exposes most of them as XML
 * elements for saving and loading. Layout numbers order the parts in the device image: 0-4 first,
 * 20-26 last, with 5-19 left free for the communication fields each subclass adds. Subclasses read
 * the protected fields directly, as ConfigurationLegacy does to sum part sizes when splitting an
 * old file. Each setter swaps null for a new default part, so assigning null never leaves a field
 * empty.
 */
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
    /// Части конфигурации, общие для всех исполнений: уставки групп, выключатель, входные
    /// сигналы, осциллограф, автоматика (номера 0-4), УРОВ, GOOSE, ВЛС, антидребезг, команды,
    /// F-кнопки, блокировка входов (номера 20-26). Настройки связи между ними (номера 5-10)
    /// задают наследники: их состав и порядок зависят от версии ПО.
    /// </summary>
    /// <typeparam name="TSetpoints">Уставки всех групп</typeparam>
    public abstract class ConfigurationParts<TSetpoints> : ConfigurationCommon where TSetpoints : StructBase, new()
    {
        #region [Fields]

        /// <summary>
        /// Setpoints of all groups; its size depends on TSetpoints and is the first term of
        /// ConfigurationLegacy.FirstPartSize, so a change here shifts every later offset.
        /// </summary>
        [Layout(0)] protected TSetpoints _setpoints;
        /// <summary>
        /// Switch, input signals and automatics have no public property here, so XmlSerializer,
        /// which reads only public members, leaves them out of the XML.
        /// </summary>
        [Layout(1)] protected SwitchStruct _switch;
        [Layout(2)] protected InputSignalStruct _inputSignals;
        [Layout(3)] protected OscopeStruct _oscope;
        [Layout(4)] protected AutomaticsParametersStruct _automatics;
        /// <summary>
        /// Numbers 20-24 (УРОВ to commands) form ConfigurationLegacy.SecondPartSize; keep them
        /// contiguous and before 25, as old files hold them back to back.
        /// </summary>
        [Layout(20)] protected UrovStruct _urov;
        [Layout(21)] protected GooseConfig _goose;
        [Layout(22)] protected AllOutputLogicSignalStruct _vls;
        [Layout(23)] protected AllAntiBounce _antiBounce;
        [Layout(24)] protected AllComands _commands;
        /// <summary>
        /// F-buttons sit at 25, between commands and input blocking, which matches the place where
        /// old files get 4 zero bytes inserted.
        /// </summary>
        [Layout(25)] protected ButtonsGEStruct _buttons;
        [Layout(26)] protected BlockInputStruct _blockInput;

        #endregion [Fields]

        #region [Properties]
        /// <summary>
        /// Уставки всех групп
        /// </summary>
        [XmlElement(ElementName = "Уставки")]
        public TSetpoints Setpoints
        {
            get { return this._setpoints; }
            // new TSetpoints() is allowed by the new() constraint on the type parameter.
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
}
