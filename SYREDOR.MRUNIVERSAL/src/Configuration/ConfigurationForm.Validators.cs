/*
 * Builds the form's top-level configuration validator and picks one layout from three keys: the
 * device type, the firmware version and the number of discrete inputs. Init first runs a setup
 * routine chosen by device type. It then matches the (type, version, discrete count) tuple from
 * top to bottom and takes the first case that fits. Each case creates a SetpointsValidator for its
 * group-setpoint layout, reused on later calls through ??=. It then wraps that validator, together
 * with the shared section validators, in a StructUnion typed to that layout's configuration
 * structure. Each call assigns only one configuration-validator field.
 */
using SYREDOR.Forms;
using SYREDOR.Forms.ValidatingClasses.New.GroupOfSetpoints;
using SYREDOR.Forms.ValidatingClasses.New.Validators;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.AntiBounce;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.BlockInput;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Commands;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.ConfigSystem;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Defenses.InputSignals;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Oscope;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.RelayInd;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Switch;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Vls;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;
using SYREDOR.MRUNIVERSAL.Properties;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace SYREDOR.MRUNIVERSAL.Configuration
{
    public partial class ConfigurationForm : Form, IFormView, INodeView
    {
        /// <summary>
        /// Each StructUnion built here gets the values the section-validator fields hold at that
        /// moment. If one of those fields is reassigned later, a union already built keeps the old
        /// reference, so the fields must hold their final values before Init runs.
        /// </summary>
        private void Init()
        {
            // Only the exact string "MR761OBR" takes InitOBR. Every other type, MR771 included,
            // takes InitDefault. This dispatch finishes before the tuple switch below builds any
            // union.
            switch (_device.DeviceType)
            {
                case "MR761OBR":
                    InitOBR();
                    break;
                default:
                    InitDefault();
                    break;
            }

            // The cases are tested in order and the first match returns, so specific patterns must
            // stay above broader ones. For example, moving ("MR771", _, _) to the top would hide
            // both versioned MR771 cases. Version patterns compare the double directly: 1.2 and
            // 3.15 are exact-equality constants, while the >= patterns are lower bounds.
            switch (_device.DeviceType, _version, _device.Info.DiskretsCount)
            {
                // Catches any MR771 at 1.21 or above, whatever its discrete count. For example,
                // MR771 at 1.25 or at 3.16 lands here and never reaches the type-agnostic >= 3.16
                // case further down.
                case ("MR771", >= 1.21, _):
                    // ??= creates the setpoints validator only on the first call that reaches this
                    // case. Later calls keep that instance, bound to the selector and setpoint
                    // union it got then, while the configuration union is rebuilt on every call.
                    this._setpointsValidator771Vers121 ??= new SetpointsValidator<AllGroupSetpointStruct771Vers121, GroupSetpoint771Vers121>
                        (this._groupSetpointSelector, this._setpointUnion771Vers121);
                    // This argument order is the newer one: Ethernet, then RS485_1, then RS485_2,
                    // then NetAdd, then ConfigChoose, then Add. The 1.21, 1.2, both OBR
                    // 3.15-and-above layouts, 3.16-and-above and exact 3.15 layouts all use it.
                    // The older layouts put RS485_1 before Ethernet, use the pult RS485_2
                    // validator and leave out ConfigChoose.
                    this._configurationValidator771Vers121 = new StructUnion<ConfigurationStruct771Vers121>
                        (
                        this._setpointsValidator771Vers121,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Matches MR771 at exactly 1.2 only, since versions of 1.21 and above were taken
                // by the case above. A version such as 1.1 or 1.205 does not match here and drops
                // to the generic MR771 case.
                case ("MR771", 1.2, _):
                    this._setpointsValidator771 ??= new SetpointsValidator<AllGroupSetpointStruct771, GroupSetpoint771>
                        (this._groupSetpointSelector, this._setpointUnion771);
                    // Uses the same _setpointsValidator771 as the generic MR771 case below.
                    // Between these two cases only the outer configuration structure and the
                    // section order differ.
                    this._configurationValidator771Vers120 = new StructUnion<ConfigurationStruct771Vers120>
                        (
                        this._setpointsValidator771,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Takes every remaining MR771 version, meaning below 1.21 and not exactly 1.2.
                // Because of this catch-all, an MR771 device never reaches the type-agnostic cases
                // below.
                case ("MR771", _, _):
                    this._setpointsValidator771 ??= new SetpointsValidator<AllGroupSetpointStruct771, GroupSetpoint771>
                        (this._groupSetpointSelector, this._setpointUnion771);
                    // Older ordering: RS485_1 comes before Ethernet, the pult validator takes the
                    // second RS485 slot, and there is no ConfigChoose validator.
                    this._configurationValidator771 = new StructUnion<ConfigurationStruct771>
                        (
                        this._setpointsValidator771,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._configRS485_1Validator,
                        this._ethernetValidator,
                        this._configRS485_2pultValidator,
                        this._configNetAddValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // 114 is compared exactly with Info.DiskretsCount. For example, ("MR761OBR", 3.16,
                // 114) stops here and gets the ObrBig setpoint layout with the newer section
                // order. The same version with any other count goes to the next case.
                case ("MR761OBR", >= 3.15, 114):
                    // _setpointsValidatorObrBig is shared with the below-3.15 case for the same
                    // count, so whichever of the two runs first creates it.
                    this._setpointsValidatorObrBig ??= new SetpointsValidator<AllGroupSetpointStructObrBig, GroupSetpointObrBig>(this._groupSetpointSelector, this._setpointUnionObrBig);
                    this._configurationValidatorObrBigVers315 = new StructUnion<ConfigurationStructObrBigVers315>
                        (
                        this._setpointsValidatorObrBig,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Covers MR761OBR at 3.15 or above with any discrete count other than 114: OBR
                // setpoint layout, newer section order.
                case ("MR761OBR", >= 3.15, _):
                    this._setpointsValidatorOBR ??= new SetpointsValidator<AllGroupSetpointStructOBR, GroupSetpointOBR>(this._groupSetpointSelector, this._setpointUnionOBR);
                    this._configurationValidatorOBRVers315 = new StructUnion<ConfigurationStructOBRVers315>
                        (
                        this._setpointsValidatorOBR,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Covers MR761OBR below 3.15 with exactly 114 discrete inputs: ObrBig setpoints
                // with the older section order.
                case ("MR761OBR", _, 114):
                    this._setpointsValidatorObrBig ??= new SetpointsValidator<AllGroupSetpointStructObrBig, GroupSetpointObrBig>(this._groupSetpointSelector, this._setpointUnionObrBig);
                    this._configurationValidatorObrBig = new StructUnion<ConfigurationStructObrBig>
                        (
                        this._setpointsValidatorObrBig,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._configRS485_1Validator,
                        this._ethernetValidator,
                        this._configRS485_2pultValidator,
                        this._configNetAddValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Catch-all for MR761OBR, so no MR761OBR device reaches the type-agnostic version
                // cases below. For example, with 64 discrete inputs, version 3.16 is taken by the
                // 3.15-or-above case, while 3.10 ends here.
                case ("MR761OBR", _, _):
                    this._setpointsValidatorOBR ??= new SetpointsValidator<AllGroupSetpointStructOBR, GroupSetpointOBR>(this._groupSetpointSelector, this._setpointUnionOBR);
                    this._configurationValidatorOBR = new StructUnion<ConfigurationStructOBR>
                        (
                        this._setpointsValidatorOBR,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._configRS485_1Validator,
                        this._ethernetValidator,
                        this._configRS485_2pultValidator,
                        this._configNetAddValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Catches any device type other than MR771 and MR761OBR at version 3.16 or above.
                // For example, such a type at version 3.2 lands here.
                case (_, >= 3.16, _):
                    this._setpointsValidatorVers316 ??= new SetpointsValidator<AllGroupSetpointStructVers316, GroupSetpointVers316>
                        (this._groupSetpointSelector, this._setpointUnionVers316);
                    this._configurationValidatorVers316 = new StructUnion<ConfigurationStructVers316>
                        (
                        this._setpointsValidatorVers316,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Matches only when the version equals 3.15 exactly. A version between 3.15 and
                // 3.16, such as 3.155, matches neither this case nor the one above and goes to
                // default.
                case (_, 3.15, _):
                    // _setpointsValidator and _setpointUnion are shared with the default case. The
                    // 3.15 layout and the base layout differ only in their outer configuration
                    // structure and section order.
                    this._setpointsValidator ??= new SetpointsValidator<AllGroupSetpointStruct, GroupSetpoint>
                        (this._groupSetpointSelector, this._setpointUnion);
                    this._configurationValidatorVers315 = new StructUnion<ConfigurationStructVers315>
                        (
                        this._setpointsValidator,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._ethernetValidator,
                        this._configRS485_1Validator,
                        this._configRS485_2Validator,
                        this._configNetAddValidator,
                        this._configChooseValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
                // Reached by the other device types below 3.16 that are not exactly 3.15. They get
                // the base setpoint layout and the older section order with the pult RS485
                // validator.
                default:
                    this._setpointsValidator ??= new SetpointsValidator<AllGroupSetpointStruct, GroupSetpoint>
                        (this._groupSetpointSelector, this._setpointUnion);
                    this._configurationValidator = new StructUnion<ConfigurationStruct>
                        (
                        this._setpointsValidator,
                        this._switchValidator,
                        this._inputSignalsValidator,
                        this._oscopeUnion,
                        this._automaticsParametersUnion,
                        this._configRS485_1Validator,
                        this._ethernetValidator,
                        this._configRS485_2pultValidator,
                        this._configNetAddValidator,
                        this._configAddValidator,
                        this._urovValidator,
                        _allGooseSetpointValidator,
                        this._vlsUnion,
                        this._antiBounceValidatior,
                        this._commandsValidator,
                        this._buttonsGEValidator,
                        this._blockInputStructValidator
                        );
                    return;
            }
        }
        /// <summary>
        /// Supplies DeviceType and Info.DiskretsCount, the first and third keys of the layout
        /// switch in Init.
        /// </summary>
        private readonly K_RZA_Universal _device;
        /// <summary>
        /// Firmware version as a double. Init compares it with exact constants (1.2, 3.15) and with
        /// lower bounds (1.21, 3.15, 3.16), so its exact value decides between neighbouring
        /// layouts.
        /// </summary>
        private readonly double _version;
        /// <summary>
        /// Passed to each SetpointsValidator when Init first creates it. A validator built earlier
        /// keeps the selector value it received then.
        /// </summary>
        private ComboboxSelector _groupSetpointSelector;
        /// <summary>
        /// Configuration unions, one per layout. A call to Init assigns only the field for the case
        /// it matched and leaves the others untouched.
        /// </summary>
        private StructUnion<ConfigurationStruct> _configurationValidator;
        private StructUnion<ConfigurationStruct771> _configurationValidator771;
        private StructUnion<ConfigurationStructOBR> _configurationValidatorOBR;
        private StructUnion<ConfigurationStructObrBig> _configurationValidatorObrBig;
        private StructUnion<ConfigurationStructVers315> _configurationValidatorVers315;
        private StructUnion<ConfigurationStruct771Vers120> _configurationValidator771Vers120;
        private StructUnion<ConfigurationStructOBRVers315> _configurationValidatorOBRVers315;
        private StructUnion<ConfigurationStructObrBigVers315> _configurationValidatorObrBigVers315;
        private StructUnion<ConfigurationStructVers316> _configurationValidatorVers316;
        private StructUnion<ConfigurationStruct771Vers121> _configurationValidator771Vers121;
        /// <summary>
        /// Group-setpoint unions, one per setpoint layout. Each is passed with
        /// _groupSetpointSelector into its matching SetpointsValidator. Init reads these fields but
        /// never assigns them.
        /// </summary>
        private StructUnion<GroupSetpoint> _setpointUnion;
        private StructUnion<GroupSetpoint771> _setpointUnion771;
        private StructUnion<GroupSetpointOBR> _setpointUnionOBR;
        private StructUnion<GroupSetpointObrBig> _setpointUnionObrBig;
        private StructUnion<GroupSetpointVers316> _setpointUnionVers316;
        private StructUnion<GroupSetpoint771Vers121> _setpointUnion771Vers121;
        /// <summary>
        /// Init creates these lazily with ??=. _setpointsValidator serves both the exact-3.15 and
        /// default cases. _setpointsValidator771 serves both the 1.2 and generic MR771 cases. The
        /// OBR and ObrBig validators each serve two cases split at version 3.15.
        /// </summary>
        private SetpointsValidator<AllGroupSetpointStruct, GroupSetpoint> _setpointsValidator;
        private SetpointsValidator<AllGroupSetpointStruct771, GroupSetpoint771> _setpointsValidator771;
        private SetpointsValidator<AllGroupSetpointStructOBR, GroupSetpointOBR> _setpointsValidatorOBR;
        private SetpointsValidator<AllGroupSetpointStructObrBig, GroupSetpointObrBig> _setpointsValidatorObrBig;
        private SetpointsValidator<AllGroupSetpointStructVers316, GroupSetpointVers316> _setpointsValidatorVers316;
        private SetpointsValidator<AllGroupSetpointStruct771Vers121, GroupSetpoint771Vers121> _setpointsValidator771Vers121;
        /// <summary>
        /// The validators and unions from here down are passed into the configuration unions as
        /// they stand. A layout that uses a given field therefore shares the same instance with
        /// every other layout that uses it.
        /// </summary>
        private StructUnion<AllOutputLogicSignalStruct> _vlsUnion;
        private NewStructValidator<SwitchStruct> _switchValidator;        
        private NewStructValidator<UrovStruct> _urovValidator;
        private NewStructValidator<InputSignalStruct> _inputSignalsValidator;
        private StructUnion<OscopeStruct> _oscopeUnion;
        private StructUnion<AutomaticsParametersStruct> _automaticsParametersUnion;
        /// <summary>
        /// Both of these take a collection type and its element type as type arguments. Every
        /// layout in Init includes both.
        /// </summary>
        private DgvValidatorWithDepend<AllAntiBounce, AntiBounce> _antiBounceValidatior;
        private DgvValidatorWithDepend<AllComands, Command> _commandsValidator;
        private NewStructValidator<BlockInputStruct> _blockInputStructValidator;
        private NewStructValidator<ButtonsGEStruct> _buttonsGEValidator;        
        private NewStructValidator<ConfigIpStruct> _ethernetValidator;
        /// <summary>
        /// The RS485_1 and RS485_2 validators share ConfigRs485Struct. Newer-order layouts use
        /// _configRS485_2Validator. The older ones put _configRS485_2pultValidator in that slot
        /// instead.
        /// </summary>
        private NewStructValidator<ConfigRs485Struct> _configRS485_1Validator;
        private NewStructValidator<ConfigRs485PultStruct> _configRS485_2pultValidator;
        private NewStructValidator<ConfigRs485Struct> _configRS485_2Validator;
        /// <summary>
        /// Only the newer-order layouts use this, placed right after _configNetAddValidator.
        /// </summary>
        private NewStructValidator<ConfigChooseStruct> _configChooseValidator;
        private NewStructValidator<ConfigNetAddStruct> _configNetAddValidator;        
        /// <summary>
        /// Every layout in Init includes this validator, passed without the this prefix but
        /// referring to the same field.
        /// </summary>
        private SetpointsValidator<GooseConfig, Goose> _allGooseSetpointValidator;
        private NewStructValidator<ConfigAddStruct> _configAddValidator;
    }
}
