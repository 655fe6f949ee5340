/*
 * Builds the repeated controls of the configuration form, binds the controls to parts of the
 * configuration structure through validators, and handles completion of reading and writing,
 * signature files and button actions. CreateRepeatedControls must run first: it stores each
 * created control in a private field by name, which FieldControls later reads back, and it fills
 * _second, which the resistance validators wrap. InitCommon must run before CreateGroupUnion,
 * because each group union reuses the shared _measureTransUnion. Several structure variants exist
 * side by side, and CurrentSetpoints and ReadSetpoints choose among them in a fixed
 * null-coalescing order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Devices.Structures;
using SYREDOR.Forms;
using SYREDOR.Forms.TreeViews;
using SYREDOR.Forms.ValidatingClasses.New;
using SYREDOR.Forms.ValidatingClasses.New.ControlInfos;
using SYREDOR.Forms.ValidatingClasses.New.Validators;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.AntiBounce;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.BlockInput;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Commands;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.InputSignals;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.Resistance;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Ls;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.MeasuringTransformer.Ittl;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Oscope;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.RelayInd;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Switch;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    /// <summary>
    /// Конфигурация устройства "Контроль РЗА771": тексты, поля, привязка элементов формы к
    /// частям структуры, кнопки.
    /// </summary>
    public partial class ConfigurationForm
    {
        #region [Константы]
        public const string XML_HEAD = "_SET_POINTS";
        /// <summary>
        /// This file holds the signal signatures written to the device in ConfigurationWriteOk; the
        /// oscilloscope signatures go to LIST_FILE_NAME_FOR_OSC.
        /// </summary>
        private const string LIST_FILE_NAME = "Signatures.xml";
        private const string LIST_FILE_NAME_FOR_OSC = "SignaturesOsc.xml";
        private const string READING_CONFIG = "Идет чтение конфигурации";
        private const string READING_BDLIST = "Идет чтение подписей сигналов";
        private const string READ_OK = "Конфигурация прочитана";
        private const string READ_FAIL = "Ошибка чтения конфигурации";
        private const string WRITING_CONFIG = "Идет запись конфигурации";
        private const string WRITE_OK = "Конфигурация записана";
        private const string WRITE_FAIL = "Ошибка записи конфигурации";
        public const string FILE_SAVE_FAIL = "Ошибка сохранения файла конфигурации";
        public const string FILE_LOAD_FAIL = "Ошибка загрузки файла конфигурации";
        /// <summary>
        /// This is the count of zone resistance boxes in each of _primary and _second.
        /// CreateRepeatedControls lays them out in two rows, so 10 boxes make five columns.
        /// </summary>
        private const int RESIST_COUNT = 10;
        #endregion [Константы]

        #region [Поля]
        private readonly FileDriver _fileDriver;
        private bool _isWritedConfig;
        private string _ipHi2Mem, _ipHi1Mem, _ipLo2Mem, _ipLo1Mem;

        /// <summary>
        /// Сопротивления зон в первичных и во вторичных (хранимых) величинах
        /// </summary>
        private TextBox[] _primary, _second;
        private NewStructValidator<Goose> _gooseValidator;
        private StructUnion<MeasuringTransformerStruct> _measureTransUnion;
        /// <summary>
        /// Built in InitCommon over the relay grid; after a configuration write, its Get result is
        /// saved to the device relays.
        /// </summary>
        private DgvValidatorWithDepend<AllReleStruct, ReleStruct> _releValidator;
        private TreeVls _treeVls;
        private TreeLs _treeLsAnd, _treeLsOR;
        private List<CheckedListBox> _allVlsCheckedListBoxs;
        private List<DataGridView> _dataGridsViewLsAND, _dataGridsViewLsOR;

        /// <summary>
        /// ReadSetpoints takes the value of the first entity set, in its fixed order.
        /// _configuration is read without a null check, so it must be set whenever all the others
        /// are null.
        /// </summary>
        private MemoryEntity<ConfigurationStruct> _configuration;
        private MemoryEntity<ConfigurationStruct771> _configuration771;
        private MemoryEntity<ConfigurationStructOBR> _configurationOBR;
        private MemoryEntity<ConfigurationStructObrBig> _configurationObrBig;
        private MemoryEntity<ConfigurationStructVers315> _configurationVers315;
        private MemoryEntity<ConfigurationStruct771Vers120> _configuration771Vers120;
        private MemoryEntity<ConfigurationStructOBRVers315> _configurationOBRVers315;
        private MemoryEntity<ConfigurationStructObrBigVers315> _configurationObrBigVers315;
        private MemoryEntity<ConfigurationStructVers316> _configurationVers316;
        private MemoryEntity<ConfigurationStruct771Vers121> _configuration771Vers121;

        private ConfigurationStruct _currentSetpointsStruct;
        private ConfigurationStruct771 _currentSetpointsStruct771;
        private ConfigurationStructOBR _currentSetpointsStructOBR;
        private ConfigurationStructObrBig _currentSetpointsStructObrBig;
        private ConfigurationStructVers315 _currentSetpointsStructVers315;
        private ConfigurationStruct771Vers120 _currentSetpointsStruct771Vers120;
        private ConfigurationStructOBRVers315 _currentSetpointsStructOBRVers315;
        private ConfigurationStructObrBigVers315 _currentSetpointsStructObrBigVers315;
        private ConfigurationStructVers316 _currentSetpointsStructVers316;
        private ConfigurationStruct771Vers121 _currentSetpointsStruct771Vers121;
        #endregion [Поля]

        /// <summary>
        /// Конфигурация выбранной исполнением структуры (задана ровно одна из полей)
        /// </summary>
        private StructBase CurrentSetpoints
        {
            // The first non-null field in this order wins, so if two were set, the one listed
            // earlier is returned. The single cast to StructBase gives the right-associative ??
            // chain that type, so every field converts to it.
            get
            {
                return this._currentSetpointsStruct771Vers121 ?? this._currentSetpointsStruct771Vers120 ??
                       this._currentSetpointsStruct771 ?? this._currentSetpointsStructObrBigVers315 ??
                       this._currentSetpointsStructOBRVers315 ?? this._currentSetpointsStructObrBig ??
                       this._currentSetpointsStructOBR ?? this._currentSetpointsStructVers316 ??
                       (StructBase)this._currentSetpointsStructVers315 ?? this._currentSetpointsStruct;
            }
            // Null, or any type not listed, matches no case and changes nothing. Setting a value
            // does not clear the other fields, so the getter's order still decides what is
            // returned.
            set
            {
                switch (value)
                {
                    case ConfigurationStruct771Vers121 s: this._currentSetpointsStruct771Vers121 = s; break;
                    case ConfigurationStruct771Vers120 s: this._currentSetpointsStruct771Vers120 = s; break;
                    case ConfigurationStruct771 s: this._currentSetpointsStruct771 = s; break;
                    case ConfigurationStructObrBigVers315 s: this._currentSetpointsStructObrBigVers315 = s; break;
                    case ConfigurationStructOBRVers315 s: this._currentSetpointsStructOBRVers315 = s; break;
                    case ConfigurationStructObrBig s: this._currentSetpointsStructObrBig = s; break;
                    case ConfigurationStructOBR s: this._currentSetpointsStructOBR = s; break;
                    case ConfigurationStructVers316 s: this._currentSetpointsStructVers316 = s; break;
                    case ConfigurationStructVers315 s: this._currentSetpointsStructVers315 = s; break;
                    case ConfigurationStruct s: this._currentSetpointsStruct = s; break;
                }
            }
        }

        /// <summary>
        /// Прочитанная из устройства конфигурация того же исполнения
        /// </summary>
        private StructBase ReadSetpoints =>
            this._configuration771Vers121?.Value ?? this._configuration771Vers120?.Value ??
            this._configuration771?.Value ?? this._configurationObrBigVers315?.Value ??
            this._configurationOBRVers315?.Value ?? this._configurationObrBig?.Value ??
            this._configurationOBR?.Value ?? this._configurationVers316?.Value ??
            (StructBase)this._configurationVers315?.Value ?? this._configuration.Value;

        #region [Элементы формы]
        /// <summary>
        /// Однотипные элементы: 64 входа GOOSE, 16 списков ВЛС, по 8 таблиц ЛС "И" и "ИЛИ",
        /// сопротивления зон
        /// </summary>
        private void CreateRepeatedControls()
        {
            // The combos are named goin1, goin2 and so on, and SetControl needs a private field
            // for each name. They are laid out in columns of 16: for i = 17, (i-1)/16 = 1 gives x
            // = 225 and (i-1)%16 = 0 gives y = 45.
            for (int i = 1; i <= Goose.INPUTS_COUNT; i++)
            {
                this.SetControl("goin" + i, this._goosePage, new ComboBox
                {
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    Location = new Point(10 + 215 * ((i - 1) / 16), 45 + 26 * ((i - 1) % 16)),
                    Size = new Size(80, 21)
                });
            }
            // FieldControls in InitCommon reads back the names VLSclb1Gr1 to VLSclb16Gr1 with the
            // same format, so both counts must stay equal.
            for (int i = 1; i <= 16; i++)
            {
                var page = new TabPage("ВЛС" + i);
                this._vlsTabControl.TabPages.Add(page);
                this.SetControl("VLSclb" + i + "Gr1", page, new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true });
            }
            // The AND tables get pages ЛС1 to ЛС8 and the OR tables ЛС9 to ЛС16: with first = 9
            // and i = 8, the caption number is 9 + 8 - 1 = 16. CreateGroupUnion and
            // SubscribeToOnCellEdit read back the names _lsAndDgv{i}Gr1 and _lsOrDgv{i}Gr1.
            foreach (var (tabs, prefix, first) in new[] { (this._tabControlAnd, "_lsAndDgv", 1), (this._tabControlOr, "_lsOrDgv", 9) })
            {
                for (int i = 1; i <= 8; i++)
                {
                    var page = new TabPage("ЛС" + (first + i - 1));
                    tabs.TabPages.Add(page);
                    this.SetControl(prefix + i + "Gr1", page, new DataGridView
                    {
                        Dock = DockStyle.Fill,
                        AllowUserToAddRows = false,
                        AllowUserToDeleteRows = false,
                        RowHeadersVisible = false
                    });
                }
            }
            // Each zone has a primary and a secondary box in the same place, and _resistCheck
            // decides which one of each pair is visible. For i = 3, column 3/2 = 1 and row 3%2 = 1
            // give the location (110, 90).
            this._second = new TextBox[RESIST_COUNT];
            this._primary = new TextBox[RESIST_COUNT];
            for (int i = 0; i < RESIST_COUNT; i++)
            {
                var location = new Point(10 + 100 * (i / 2), 65 + 25 * (i % 2));
                this._second[i] = new TextBox { Location = location, Size = new Size(90, 20) };
                this._primary[i] = new TextBox { Location = location, Size = new Size(90, 20), Visible = false };
                this._resistGroupBox.Controls.Add(this._second[i]);
                this._resistGroupBox.Controls.Add(this._primary[i]);
            }
            // The resistance tab reads whichever array matches the check box when it calls Zones,
            // not when Zones was set.
            this.resistanceDefTabCtr1.Zones = () => this._resistCheck.Checked ? this._primary : this._second;
        }

        /// <summary>
        /// Однотипные элементы по шаблону имени поля ("VLSclb{0}Gr1"), номера с 1
        /// </summary>
        private List<T> FieldControls<T>(string nameFormat, int count)
        {
            // Names are formatted with the numbers 1 to count: "VLSclb{0}Gr1" with count 16 gives
            // VLSclb1Gr1 to VLSclb16Gr1. For a missing field, GetField returns null and the
            // GetValue call throws; a field read before CreateRepeatedControls gives null.
            return Enumerable.Range(1, count)
                .Select(i => (T)typeof(ConfigurationForm).GetField(string.Format(nameFormat, i), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this))
                .ToList();
        }

        /// <summary>
        /// The control is named and added to its parent, then stored in the private field called
        /// field. A name with no matching field makes the SetValue call throw after the control has
        /// already been added.
        /// </summary>
        private void SetControl(string field, Control parent, Control control)
        {
            control.Name = field;
            parent.Controls.Add(control);
            typeof(ConfigurationForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, control);
        }
        #endregion [Элементы формы]

        #region [Валидаторы]
        /// <summary>
        /// Части конфигурации, общие для всех исполнений, и уставки групп (обычные и МР771)
        /// </summary>
        private void InitDefault()
        {
            // InitCommon comes first because each group union wraps the _measureTransUnion built
            // there. The four unions are separate validators over the same text boxes and grids.
            this.InitCommon();
            this._setpointUnion = this.CreateGroupUnion<GroupSetpoint>();
            this._setpointUnion771 = this.CreateGroupUnion<GroupSetpoint771>();
            this._setpointUnionVers316 = this.CreateGroupUnion<GroupSetpointVers316>();
            this._setpointUnion771Vers121 = this.CreateGroupUnion<GroupSetpoint771Vers121>();
        }

        /// <summary>
        /// Части конфигурации, общие для всех исполнений, и уставки групп МР761ОБР
        /// </summary>
        private void InitOBR()
        {
            this.InitCommon();
            // These are built over the same shared controls as in InitDefault, for the two OBR
            // group layouts.
            this._setpointUnionOBR = this.CreateGroupUnion<GroupSetpointOBR>();
            this._setpointUnionObrBig = this.CreateGroupUnion<GroupSetpointObrBig>();
        }

        private void InitCommon()
        {
            ToolTip tip = this._toolTip;
            this._switchValidator = new NewStructValidator<SwitchStruct>(tip);
            this._inputSignalsValidator = new NewStructValidator<InputSignalStruct>(tip);
            this._urovValidator = new NewStructValidator<UrovStruct>(tip);
            // The oscilloscope settings accept a size from 1 to 100 in _oscSizeTextBox, followed
            // by the channel settings.
            this._oscopeUnion = new StructUnion<OscopeStruct>(
                new NewStructValidator<OscopeConfigStruct>(tip, new ControlInfoText(this._oscSizeTextBox, 1, 100)),
                new NewStructValidator<OscopeChannelsStruct>(tip));
            this._automaticsParametersUnion = new StructUnion<AutomaticsParametersStruct>(new NewStructValidator<AutomaticsStruct>(tip));
            TextBox[] ip = { this._ip1Hi2, this._ip1Hi1, this._ip1Lo2, this._ip1Lo1, this._ipPort12Hi2, this._ipPort12Hi1, this._ipPort12Lo2, this._ipPort12Lo1 };
            // The eight IP and port octet boxes each accept 0 to 255 and are passed to the
            // validator in array order.
            this._ethernetValidator = new NewStructValidator<ConfigIpStruct>(tip, ip.Select(box => (IControlInfo)new ControlInfoText(box, 0, 255)).ToArray());
            this._configRS485_1Validator = new NewStructValidator<ConfigRs485Struct>(tip);
            this._configRS485_2Validator = new NewStructValidator<ConfigRs485Struct>(tip);
            this._configRS485_2pultValidator = new NewStructValidator<ConfigRs485PultStruct>(tip);
            this._configNetAddValidator = new NewStructValidator<ConfigNetAddStruct>(tip);
            this._configChooseValidator = new NewStructValidator<ConfigChooseStruct>(tip);
            this._configAddValidator = new NewStructValidator<ConfigAddStruct>(tip);
            // One validator is made per VLS list, read through FieldControls, with the default
            // signal signatures as item texts; the union holds all 16 in field-number order.
            this._vlsUnion = new StructUnion<AllOutputLogicSignalStruct>(this.FieldControls<CheckedListBox>("VLSclb{0}Gr1", 16)
                .Select(list => (IValidator)new NewStructValidator<OutputLogicSignalStruct>(tip, new ControlInfoCheckedList(list, Strings.DefaultSignaturesSignals.Values.ToList()))).ToArray());
            // The anti-bounce grid has one row per discrete input of the device; the commands grid
            // below has AllComands.COUNT rows.
            this._antiBounceValidatior = new DgvValidatorWithDepend<AllAntiBounce, AntiBounce>(this._antiBounceDataGrid, this._device.Info.DiskretsCount, tip, (List<string>)null);
            this._commandsValidator = new DgvValidatorWithDepend<AllComands, Command>(this._commandsDataGrid, AllComands.COUNT, tip, (List<string>)null);
            ComboBox[] buttons = { this._fButton1ComboBox, this._fButton2ComboBox, this._fButton3ComboBox, this._fButton4ComboBox, this._fButton5ComboBox, this._fButton6ComboBox };
            // Each of the six function-button combos offers the command list.
            this._buttonsGEValidator = new NewStructValidator<ButtonsGEStruct>(tip, buttons.Select(combo => (IControlInfo)new ControlInfoCombo(combo, Strings.ListCommands)).ToArray());
            this._blockInputStructValidator = new NewStructValidator<BlockInputStruct>(tip);
            // In its two boxes, the current channel accepts 1 to 65535 and 1 to 5; the voltage
            // channel accepts 0 to 655.35.
            this._measureTransUnion = new StructUnion<MeasuringTransformerStruct>(
                new NewStructValidator<ChannelI>(tip, new ControlInfoText(this._ittlTextBox, 1, 65535), new ControlInfoText(this._inpInTextBox, 1, 5)),
                new NewStructValidator<ChannelU>(tip, new ControlInfoText(this._kthlTextBox, 0, 655.35)));
            // The relay grid has one row per device relay and uses the default relay signal names.
            this._releValidator = new DgvValidatorWithDepend<AllReleStruct, ReleStruct>(this._virtualReleDataGrid, this._device.Info.RelaysCount, tip, Strings.DefaultRelaySignals, null);
        }

        /// <summary>
        /// Уставки одной группы: измерительные трансформаторы, сопротивления зон, ЛС "И" и "ИЛИ",
        /// остальные уставки защит (без элементов формы)
        /// </summary>
        private StructUnion<T> CreateGroupUnion<T>() where T : StructBase, new()
        {
            // A group is built from these parts, in order: the shared transformer union, the zone
            // resistances, eight AND and eight OR logic tables, and the remaining defense
            // settings. The resistances bind to _second, the stored secondary values, with a range
            // of 0 to 655.35.
            ToolTip tip = this._toolTip;
            // This gives one input name per discrete for the logic tables: 3 discretes give Д1, Д2
            // and Д3.
            List<string> inputs = Enumerable.Range(1, this._device.Info.DiskretsCount).Select(i => "Д" + i).ToList();
            return new StructUnion<T>(
                this._measureTransUnion,
                new NewStructValidator<ResistanceStruct>(tip, this._second.Select(box => (IControlInfo)new ControlInfoText(box, 0, 655.35)).ToArray()),
                new StructUnion<LsAndStruct>(this.FieldControls<DataGridView>("_lsAndDgv{0}Gr1", 8).Select(grid => (IValidator)new NewStructValidator<LsStruct>(tip, new ControlInfoDgv(grid, inputs, Strings.LsSignals))).ToArray()),
                new StructUnion<LsOrStruct>(this.FieldControls<DataGridView>("_lsOrDgv{0}Gr1", 8).Select(grid => (IValidator)new NewStructValidator<LsStruct>(tip, new ControlInfoDgv(grid, inputs, Strings.LsSignals))).ToArray()),
                new NewStructValidator<DefensesStruct>(tip));
        }
        #endregion [Валидаторы]

        #region [Состояние]
        /// <summary>
        /// Строка состояния; пока идет операция, курсор показывает занятость
        /// </summary>
        private void UpdateStatus(string text, bool isProcess)
        {
            this._statusLabel.Text = text;
            this.Cursor = isProcess ? Cursors.AppStarting : Cursors.Default;
        }

        /// <summary>
        /// Элементы, которых нет у данного устройства
        /// </summary>
        private void HideElements()
        {
            // IsHideShowUca is true for every device type except "MR771".
            this.IsHideShowUca = this._device.DeviceType != "MR771";
        }
        #endregion [Состояние]

        #region [Чтение и запись]
        /// <summary>
        /// The read structure becomes CurrentSetpoints before display, and the status, flags and
        /// full progress bar are set only after showing finishes.
        /// </summary>
        private async void ConfigurationReadOk()
        {
            this.CurrentSetpoints = this.ReadSetpoints;
            await this.ShowConfigurationAsync();
            this.HideElementsAfterRead();
            this.IsProcess = false;
            this.UpdateStatus(READ_OK, false);
            this._progressBar.Value = this._progressBar.Maximum;
        }

        /// <summary>
        /// The progress bar is filled on failure as well as on success.
        /// </summary>
        private void ConfigurationReadFail()
        {
            this.IsProcess = false;
            this.UpdateStatus(READ_FAIL, false);
            this._progressBar.Value = this._progressBar.Maximum;
        }

        /// <summary>
        /// Конфигурация записана: реле, подписи сигналов в файлы устройства (при обмене через
        /// файловую систему или быстрой связи), затем бит подтверждения конфигурации
        /// </summary>
        private async void ConfigurationWriteOk()
        {
            // Relays are saved only when the relay grid has rows.
            if (this._virtualReleDataGrid.Rows.Count > 0)
            {
                this._device.Rele.Value = this._releValidator.Get();
                this._device.Rele.SaveStruct();
            }
            // Because && binds tighter than ||, signatures are written in file-system mode, or in
            // default mode at 921600 baud or more; default mode at 115200 baud skips them.
            if (this._device.MB.ModbusType == ModbusType.FILE_SYSTEM || this._device.MB.BaudeRate >= 921600 && this._device.MB.ModbusType == ModbusType.DEFAULT)
            {
                this.UpdateStatus("Запись подписей сигналов", true);
                var signals = new ListsOfConfigurations();
                signals.SignalsList.MessagesList = this.signaturesSignalsConfigControl.SaveToFile(out List<string> device, 1);
                var osc = new SignaturesForOsc();
                this.AddSignalsInListFromDataGridOscBase(out List<string> oscList);
                // The oscilloscope list is split at DiskretsCount - 2, as in
                // InitSignaturesControl: with 40 discretes, the first 38 names go to the discretes
                // and the rest to the channels.
                int discrets = this._device.Info.DiskretsCount - 2;
                osc.SignaturesDiskrets.MessagesList = oscList.Take(discrets).ToList();
                osc.SignaturesChannels.MessagesList = oscList.Skip(discrets).ToList();
                // The signals file is written first. Its callback starts the oscilloscope file
                // write whatever the first result was, and WriteSignaturesForOscIsCompleted
                // receives the second result.
                this._fileDriver.WriteFile((ok, message) =>
                        this._fileDriver.WriteFile(this.WriteSignaturesForOscIsCompleted, this.SignaturesFile(osc), LIST_FILE_NAME_FOR_OSC),
                    this.SignaturesFile(signals), LIST_FILE_NAME);
                // This path returns without calling ConfigAndSignaturesWrited, which the other
                // path awaits.
                return;
            }
            await this.ConfigAndSignaturesWrited();
        }

        /// <summary>
        /// Файл подписей в кодировке устройства (windows-1251)
        /// </summary>
        private byte[] SignaturesFile(object lists)
        {
            // The XML root name is the file driver's device type for the device name, and the text
            // is encoded as windows-1251.
            var serializer = new System.Xml.Serialization.XmlSerializer(lists.GetType(), new System.Xml.Serialization.XmlRootAttribute(this._fileDriver.GetDeviceType(this._device.Info.Name)));
            using (var stream = new System.IO.MemoryStream())
            using (var writer = new System.IO.StreamWriter(stream, Encoding.GetEncoding("windows-1251")))
            {
                serializer.Serialize(writer, lists);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Показывает последнюю прочитанную или загруженную конфигурацию
        /// </summary>
        private void RestoreSetpoints()
        {
            this.ShowConfiguration();
        }

        /// <summary>
        /// Списки подписей для таблиц конфигурации из таблиц подписей формы
        /// </summary>
        private async Task UpdateListsInStringsConfigAsync()
        {
            // Task.Run only posts the work back to the UI thread through Invoke, so the controls
            // are changed on their own thread and the caller can await completion.
            await Task.Run(() => this.Invoke(new Action(() =>
            {
                this.signaturesSignalsConfigControl.AcceptSignals(false);
                List<string> signals = this.signaturesSignalsConfigControl.SignalsList;
                foreach (CheckedListBox list in this._allVlsCheckedListBoxs)
                {
                    // Only the first min(items, signals) entries are renamed, so a list of 10
                    // items with 8 signals keeps its last 2 texts. _allVlsCheckedListBoxs must be
                    // set before this runs.
                    for (int i = 0; i < list.Items.Count && i < signals.Count; i++)
                    {
                        list.Items[i] = signals[i];
                    }
                }
            })));
        }

        /// <summary>
        /// Подписи дискретов и каналов осциллографа из таблицы (подпись пользователя, иначе устройства)
        /// </summary>
        private void AddSignalsInListFromDataGridOscBase(out List<string> oscList)
        {
            // Mode 1 gives the device names and mode 2 the user names.
            this.signaturesOscControl.SaveToFile(out List<string> device, 1);
            this.signaturesOscControl.SaveToFile(out List<string> user, 2);
            // Each non-empty user name replaces the device name at the same index, so device ["A",
            // "B"] with user ["X", ""] gives ["X", "B"]. The result always has the length of the
            // device list.
            oscList = device.Select((name, i) => i < user.Count && !string.IsNullOrEmpty(user[i]) ? user[i] : name).ToList();
        }

        /// <summary>
        /// Подписи сигналов по умолчанию до чтения из устройства
        /// </summary>
        private void InitSignaturesControl()
        {
            this.signaturesSignalsConfigControl.SignalsList = Strings.DefaultSignaturesSignals.Values.ToList();
            this.signaturesSignalsConfigControl.FillSignaturesSignalsDgv(this.signaturesSignalsConfigControl.SignalsList, Strings.DefaultSignaturesSignals.Values.ToList());
            this.signaturesOscControl.Messages = Strings.DefaultSignaturesForOsc;
            // The oscilloscope defaults are split at DiskretsCount - 2, the same point used when
            // the file is written.
            this.signaturesOscControl.FillSignaturesSignalsDgv(Strings.DefaultSignaturesForOsc, this._device.Info.DiskretsCount - 2, null);
        }

        /// <summary>
        /// Правка ячеек таблиц ЛС запоминает таблицу для контекстного меню
        /// </summary>
        private void SubscribeToOnCellEdit()
        {
            // All 16 logic tables, AND first and then OR, get the same handler.
            foreach (DataGridView grid in this.FieldControls<DataGridView>("_lsAndDgv{0}Gr1", 8).Concat(this.FieldControls<DataGridView>("_lsOrDgv{0}Gr1", 8)))
            {
                grid.CellBeginEdit += this.GridOnCellBeginEdit;
            }
        }

        /// <summary>
        /// Другая группа уставок: пересчет первичных сопротивлений и таблицы характеристик
        /// </summary>
        private void OnRefreshInfoTable()
        {
            // Primary values are recomputed only while the primary boxes are shown.
            if (this._resistCheck.Checked) this.GetPrimaryResistValue();
            this.resistanceDefTabCtr1.RefreshResistInfoTable();
            this.UpdateAllTrees();
        }

        /// <summary>
        /// Длина линии по удельному сопротивлению: сопротивление зоны 1 / удельное, км
        /// </summary>
        private void SetLineLength(double specificResistance)
        {
            // The text is parsed with a comma read as a decimal point under the invariant culture,
            // so "12,5" becomes 12.5; non-numeric text throws.
            double x1 = Convert.ToDouble(this._second[1].Text.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            // With 12.5 and a specific resistance of 0.25, the length is 50. A specific resistance
            // of zero or less gives 0 instead of a division.
            this.resistanceDefTabCtr1.LineLength = specificResistance > 0 ? x1 / specificResistance : 0;
        }
        #endregion [Чтение и запись]

        #region [Кнопки]
        private void ConfigurationForm_Load(object sender, EventArgs e)
        {
            // The current setpoints are shown first, and a device read starts only when the device
            // is connected and in connection mode.
            this.ShowConfiguration();
            if (this._device.IsConnect && this._device.DeviceDlgInfo.IsConnectionMode)
            {
                this.ReadConfigAndSignals();
            }
        }

        private void _readConfigBut_Click(object sender, EventArgs e)
        {
            this.ReadConfigAndSignals();
        }

        private void _writeConfigBut_Click(object sender, EventArgs e)
        {
            this.WriteConfig();
        }

        /// <summary>
        /// Уставки последнего чтения или загрузки
        /// </summary>
        private void _resetSetpointsButton_Click(object sender, EventArgs e)
        {
            this.RestoreSetpoints();
        }

        /// <summary>
        /// Все уставки по умолчанию; IP-адрес остается прежним
        /// </summary>
        private void _clearSetpointBtn_Click(object sender, EventArgs e)
        {
            // The IP is taken before the reset and put back after the defaults are shown, so it
            // survives the reset.
            this.GetIpAddress();
            // A new instance of the current runtime type holds the default values. The type needs
            // a parameterless constructor, and the setter stores the instance in the field for
            // that type.
            this.CurrentSetpoints = (StructBase)Activator.CreateInstance(this.CurrentSetpoints.GetType());
            this.ShowConfiguration();
            this.SetIpAddress();
        }

        private void _loadConfigBut_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Файл конфигурации (*.xml)|*.xml" })
            {
                // Cancelling leaves IsProcess unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                this.IsProcess = true;
                this.Deserialize(dialog.FileName);
            }
        }

        private void _saveConfigBut_Click(object sender, EventArgs e)
        {
            // The default file name is NameEltechnica and DeviceVersion joined by an underscore.
            using (var dialog = new SaveFileDialog { Filter = "Файл конфигурации (*.xml)|*.xml", FileName = this._device.Info.NameEltechnica + "_" + this._device.DeviceVersion })
            {
                // WriteConfiguration runs only after OK, and a false result cancels the save.
                if (dialog.ShowDialog(this) != DialogResult.OK || !this.WriteConfiguration()) return;
                this.Serialize(dialog.FileName);
            }
        }

        private void _saveToXmlButton_Click(object sender, EventArgs e)
        {
            this.SaveToHtml();
        }

        /// <summary>
        /// Копирует показанную группу уставок в выбранную (или во все)
        /// </summary>
        private void _copySetpointsButton_Click(object sender, EventArgs e)
        {
            // The first non-null group validator in this order is used; the cast to object lets
            // unrelated validator types share one ?? chain.
            object validator = this._setpointsValidator771Vers121 ?? this._setpointsValidator771 ?? this._setpointsValidatorObrBig ??
                               this._setpointsValidatorOBR ?? (object)this._setpointsValidatorVers316 ?? this._setpointsValidator;
            int from = this._groupSetpointSelector.SelectedIndex;
            int target = this._copySetpoinsGroupComboBox.SelectedIndex;
            // A target equal to the group count means all groups. With 6 groups and from = 2,
            // target 6 copies to 0, 1, 3, 4 and 5; target 4 copies only to 4; and target 2 copies
            // nothing.
            foreach (int to in Enumerable.Range(0, Strings.GroupsNames.Count).Where(i => i != from && (target == Strings.GroupsNames.Count || i == target)))
            {
                // CopyGroup is found by reflection because the validator types differ. For a
                // validator without that method, GetMethod returns null and the call throws.
                validator.GetType().GetMethod("CopyGroup").Invoke(validator, new object[] { from, to });
            }
        }

        private void _resistCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Values are converted into the boxes about to be shown before visibility switches.
            if (this._resistCheck.Checked) this.GetPrimaryResistValue();
            else this.GetSecondResistValue();
            for (int i = 0; i < RESIST_COUNT; i++)
            {
                this._primary[i].Visible = this._resistCheck.Checked;
                this._second[i].Visible = !this._resistCheck.Checked;
            }
        }
        #endregion [Кнопки]

        #region [IFormView, INodeView]
        public Type FormDevice => typeof(K_RZA_Universal);

        /// <summary>
        /// False makes FormManager.Open bring an already open configuration form of the same device
        /// to the front instead of creating another.
        /// </summary>
        public bool Multishow => false;

        /// <summary>
        /// NodeManager.IsNodesEqual matches form nodes whose Tag equals this type.
        /// </summary>
        public Type ClassType => typeof(ConfigurationForm);

        public INodeView[] ChildNodes => new INodeView[0];

        public bool Deletable => false;

        public bool ForceShow => false;

        public Image NodeImage => Framework.Properties.Resources.filecervice;

        /// <summary>
        /// NodeManager.CreateFormNodes uses this as the node text.
        /// </summary>
        public string NodeName => "Конфигурация";
        #endregion [IFormView, INodeView]
    }
}
