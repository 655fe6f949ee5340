/*
 * Builds the configuration window for a universal relay device and connects it to the device's
 * data objects. The constructor subscribes the relay block, the file driver and exactly one
 * configuration object to handlers that step or fill the shared `_progressBar` and report status.
 * It picks that object by device type, firmware version and discrete count. It then builds the
 * GOOSE validators, the group selector and the VLS/LS trees. Controls must exist before any of
 * this runs, and the trees exist only after the constructor finishes, which `UpdateAllTrees`
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Forms;
using SYREDOR.Forms.ValidatingClasses.New;
using SYREDOR.Forms.ValidatingClasses.New.GroupOfSetpoints;
using SYREDOR.Forms.ValidatingClasses.New.Validators;
using SYREDOR.Forms.ValidatingClasses.New.ControlInfos;
using SYREDOR.Forms.TreeViews;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using SYREDOR.MRUNIVERSAL.Configuration.Structures;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.Goose;
using SYREDOR.MRUNIVERSAL.Configuration.Structures.UROV;
using System.Threading.Tasks;

namespace SYREDOR.MRUNIVERSAL.Configuration
{
    public partial class ConfigurationForm : Form, IFormView, INodeView
    {
        private IContainer components = null;

        #region [Events]

        /// <summary>
        /// Leaves every field, including `_device`, unassigned and does not call
        /// `InitializeComponent`, so none of the subscriptions made by the other constructor are in
        /// place.
        /// </summary>
        public ConfigurationForm()
        {
        }
        public ConfigurationForm(K_RZA_Universal device)
        {
            // These two calls come first because every later step subscribes to or passes along
            // controls such as `_progressBar`, `_setpointsComboBox` and the GOOSE combo boxes,
            // which must already exist.
            this.InitializeComponent();
            this.CreateRepeatedControls();
            this._device = device;
            // The version is read once here and used only as the second element of the tuple
            // switched on below.
            this._version = _device.Info.VersionDouble;
            Strings.InitDeviceInfo(this._device.Info);
            // This subscribes to a static event on `Device`, so the handler runs whenever the
            // signature state changes, not only for this device.
            Device.SignaturesStateChanged += ChangeEnabledSignaturesControl;
            this._fileDriver = new FileDriver(this._device, this);
            // Each `DataOk` from the file driver advances the progress bar by one step.
            this._fileDriver.DataOk += HandlerHelper.CreateActionHandler(this, _progressBar.PerformStep);
            this._device.InitDefaultList();
            this.InitSignaturesControl();
            // When a full relay read succeeds, the relay validator is loaded with the values just
            // read from `_device.Rele`.
            _device.Rele.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, () => this._releValidator.Set(_device.Rele.Value));
            // Success of all relay writes does not end the operation here; `SetBitForRele` still
            // writes the confirmation bit and sets the final status.
            _device.Rele.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, this.SetBitForRele);
            _device.Rele.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
            // On a relay write failure the bar is filled to its maximum, so it does not stay
            // part-way through a run that has ended.
            _device.Rele.AllWriteFail += HandlerHelper.CreateReadArrayHandler(this, () =>
            {
                UpdateStatus("Ошибка записи одного реле", false);
                _progressBar.Value = _progressBar.Maximum;
            });
            #region Конфигурация

            // Cases are tested top to bottom and the first match wins. For example, an MR771 at
            // 1.25 takes the first case, at exactly 1.20 the second, and at 1.10 or 3.16 the
            // third. An MR761OBR at 3.16 with 114 discretes takes the ObrBigVers315 case, and with
            // any other count OBRVers315. Any other type at 3.17 gets Vers316, at exactly 3.15
            // gets Vers315, and at 3.10 falls to the default. Only one configuration field and one
            // current-setpoints struct are assigned; all the others stay null.
            switch (_device.DeviceType, _version, _device.Info.DiskretsCount)
            {
                // Every branch repeats the same wiring for its own object. Whole-block completion
                // goes to the shared read/write handlers, each partial read or write steps the
                // bar, and an empty struct of the matching type holds the current setpoints.
                case ("MR771", >= 1.21, _):
                    this._configuration771Vers121 = device.Configuration771Vers121;
                    this._configuration771Vers121.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configuration771Vers121.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configuration771Vers121.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration771Vers121.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    // On failure the object's struct queries are removed before the shared failure
                    // handler runs; this order is the same in every branch.
                    this._configuration771Vers121.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configuration771Vers121.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configuration771Vers121.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configuration771Vers121.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStruct771Vers121 = new ConfigurationStruct771Vers121();
                    break;

                // The constant pattern 1.20 matches only a version exactly equal to that double. A
                // value such as 1.201 does not match here and goes to the next MR771 case.
                case ("MR771", 1.20, _):
                    this._configuration771Vers120 = device.Configuration771Vers120;
                    this._configuration771Vers120.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configuration771Vers120.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configuration771Vers120.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration771Vers120.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration771Vers120.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configuration771Vers120.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configuration771Vers120.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configuration771Vers120.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStruct771Vers120 = new ConfigurationStruct771Vers120();
                    break;

                // This catch-all takes every MR771 not matched above, whatever its version, so an
                // MR771 never reaches the version-only cases further down.
                case ("MR771", _, _):
                    this._configuration771 = device.Configuration771;
                    this._configuration771.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configuration771.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configuration771.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration771.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration771.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configuration771.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configuration771.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configuration771.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStruct771 = new ConfigurationStruct771();
                    break;

                // The discrete count 114 separates the larger MR761OBR variant; this case must
                // stay above the `_` count case for the same version, or it could never match.
                case ("MR761OBR", >= 3.15, 114):
                    this._configurationObrBigVers315 = device.ConfigurationObrBigVers315;
                    this._configurationObrBigVers315.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationObrBigVers315.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationObrBigVers315.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationObrBigVers315.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationObrBigVers315.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationObrBigVers315.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationObrBigVers315.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationObrBigVers315.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructObrBigVers315 = new ConfigurationStructObrBigVers315();
                    break;
                // Reached for an MR761OBR at 3.15 or later whose discrete count is not 114.
                case ("MR761OBR", >= 3.15, _):
                    this._configurationOBRVers315 = device.ConfigurationOBRVers315;
                    this._configurationOBRVers315.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationOBRVers315.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationOBRVers315.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationOBRVers315.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationOBRVers315.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationOBRVers315.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationOBRVers315.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationOBRVers315.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructOBRVers315 = new ConfigurationStructOBRVers315();
                    break;
                // Covers MR761OBR below 3.15 with 114 discretes; the next case takes every
                // remaining MR761OBR.
                case ("MR761OBR", _, 114):
                    this._configurationObrBig = device.ConfigurationObrBig;
                    this._configurationObrBig.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationObrBig.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationObrBig.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationObrBig.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationObrBig.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationObrBig.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationObrBig.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationObrBig.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructObrBig = new ConfigurationStructObrBig();
                    break;
                case ("MR761OBR", _, _):
                    this._configurationOBR = device.ConfigurationOBR;
                    this._configurationOBR.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationOBR.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationOBR.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationOBR.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationOBR.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationOBR.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationOBR.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationOBR.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructOBR = new ConfigurationStructOBR();
                    break;

                // Only device types other than MR771 and MR761OBR can reach this case, because
                // both of those are fully captured by their catch-all cases above.
                case (_, >= 3.16, _):
                    this._configurationVers316 = device.ConfigurationVers316;
                    this._configurationVers316.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationVers316.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationVers316.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationVers316.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationVers316.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationVers316.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationVers316.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationVers316.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructVers316 = new ConfigurationStructVers316();
                    break;
                // The constant 3.15 needs exact equality, so a version such as 3.155, below 3.16
                // but not equal to 3.15, falls through to the default.
                case (_, 3.15, _):
                    this._configurationVers315 = device.ConfigurationVers315;
                    this._configurationVers315.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configurationVers315.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configurationVers315.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationVers315.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configurationVers315.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configurationVers315.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configurationVers315.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configurationVers315.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStructVers315 = new ConfigurationStructVers315();
                    break;
                default:
                    this._configuration = device.Configuration;
                    this._configuration.AllReadOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationReadOk);
                    this._configuration.AllWriteOk += HandlerHelper.CreateReadArrayHandler(this, ConfigurationWriteOk);
                    this._configuration.WriteOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration.ReadOk += HandlerHelper.CreateHandler(this, () => _progressBar.PerformStep());
                    this._configuration.ReadFail += HandlerHelper.CreateHandler(this, () => { this._configuration.RemoveStructQueries(); ConfigurationReadFail(); });
                    this._configuration.WriteFail += HandlerHelper.CreateHandler(this, () => { this._configuration.RemoveStructQueries(); ConfigurationWriteFail(); });
                    this._currentSetpointsStruct = new ConfigurationStruct();
                    break;
            }

            #endregion Конфигурация

            // These steps run after the switch, so `Init` and the later calls can use whichever
            // configuration field was assigned.
            HideElements();
            InitGoose();
            // The group selector fills `_setpointsComboBox` from `Strings.GroupsNames` and raises
            // `OnRefreshInfoTable` when the selection is refreshed.
            this._groupSetpointSelector = new ComboboxSelector(_setpointsComboBox, Strings.GroupsNames);
            this._groupSetpointSelector.OnRefreshInfoTable += this.OnRefreshInfoTable;
            this._copySetpoinsGroupComboBox.DataSource = Strings.CopyGroupsNames;
            // Saving in the resistance tab triggers `SetLineLength`, linking that tab's values to
            // the line-length setting.
            resistanceDefTabCtr1.OnSaveRio += SetLineLength;
            Init();
            SubscribeToOnCellEdit();
            // This runs last; until it completes, `_treeVls`, `_treeLsAnd` and `_treeLsOR` are
            // null and `UpdateAllTrees` would fail.
            CreateTreeVlsAndLs();
        }

        /// <summary>
        /// Sets the confirmation bit at address 3328 after all relay writes succeed. The awaited
        /// boolean only selects the status text, and the bar is filled to its maximum either way.
        /// </summary>
        private async void SetBitForRele()
        {
            bool res = await _device.SetBitAsync(_device.DeviceNumber, 3328, true, "Бит подтверждения записи конфигурации", _device);
            UpdateStatus(res ? "Запись реле успешно выполнена" : "Ошибка записи одного реле", false);
            _progressBar.Value = _progressBar.Maximum;
        }

        /// <summary>
        /// True switches the bar to an indeterminate marquee. False returns it to block style and
        /// fills it, so it never stays half-filled after a stop.
        /// </summary>
        private void StartStopProgressBar(bool value)
        {
            if (value)
            {
                this._progressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                this._progressBar.Style = ProgressBarStyle.Blocks;
                this._progressBar.Value = this._progressBar.Maximum;
            }
        }

        /// <summary>
        /// Value is reset to 0 before Maximum changes, so the bar starts empty on the new scale.
        /// For example, `SetValueProgressBar(20)` gives an empty bar that later `PerformStep` calls
        /// advance toward 20.
        /// </summary>
        private void SetValueProgressBar(int value)
        {
            this._progressBar.Value = 0;
            this._progressBar.Maximum = value;
        }

        private void ChangeEnabledSignaturesControl()
        {
            // The enabled state is copied from the static `Device.IsEnableSignatures` each time
            // the event fires, not stored on the form.
            this.signaturesSignalsConfigControl.Enabled = Device.IsEnableSignatures;
        }

        #endregion [Events]

        #region [GOOSE]

        private void InitGoose()
        {
            // The array holds the 64 signal combo boxes in order goin1 to goin64, and this order
            // is the order handed to `ControlInfoMultiCombo`.
            ComboBox[] gooseControls =
                [
                    goin1, goin2, goin3, goin4, goin5, goin6, goin7, goin8, goin9, goin10, goin11, goin12, goin13, goin14, goin15, goin16, goin17, goin18, goin19, goin20,
                    goin21, goin22, goin23, goin24, goin25, goin26, goin27, goin28, goin29, goin30, goin31, goin32, goin33, goin34, goin35, goin36, goin37, goin38, goin39, goin40,
                    goin41, goin42, goin43, goin44, goin45, goin46, goin47, goin48, goin49, goin50, goin51, goin52, goin53, goin54, goin55, goin56, goin57, goin58, goin59, goin60,
                    goin61, goin62, goin63, goin64
                ];
            // A single `Goose` validator binds `operationBGS` to the `GooseConfig` strings and all
            // 64 signal combos to the `GooseSignal` strings.
            _gooseValidator = new NewStructValidator<Goose>(
            this._toolTip,
            new ControlInfoCombo(this.operationBGS, Strings.GooseConfig),
            new ControlInfoMultiCombo(gooseControls, Strings.GooseSignal)
        );

            // Pairs that one per-block validator with a selector over `currentBGS`, which lists
            // `Strings.GooseNames`, to form the validator for the whole `GooseConfig` set.
            _allGooseSetpointValidator = new SetpointsValidator<GooseConfig, Goose>
            (new ComboboxSelector(currentBGS, Strings.GooseNames), _gooseValidator);
        }

        #endregion [GOOSE]

        #region [VLS_And_LS]

        private void CreateTreeVlsAndLs()
        {
            // Sixteen VLS list boxes, then eight AND grids and eight OR grids, all suffixed Gr1.
            // Each list keeps its numbered order when handed to its tree.
            _allVlsCheckedListBoxs = new List<CheckedListBox>
            {
                VLSclb1Gr1, VLSclb2Gr1, VLSclb3Gr1, VLSclb4Gr1, VLSclb5Gr1, VLSclb6Gr1, VLSclb7Gr1, VLSclb8Gr1, VLSclb9Gr1, VLSclb10Gr1, VLSclb11Gr1, VLSclb12Gr1, VLSclb13Gr1, VLSclb14Gr1, VLSclb15Gr1, VLSclb16Gr1,
            };

            _dataGridsViewLsAND = new List<DataGridView>
            {
                _lsAndDgv1Gr1, _lsAndDgv2Gr1, _lsAndDgv3Gr1, _lsAndDgv4Gr1, _lsAndDgv5Gr1, _lsAndDgv6Gr1, _lsAndDgv7Gr1, _lsAndDgv8Gr1
            };

            _dataGridsViewLsOR = new List<DataGridView>
            {
                _lsOrDgv1Gr1, _lsOrDgv2Gr1, _lsOrDgv3Gr1, _lsOrDgv4Gr1, _lsOrDgv5Gr1, _lsOrDgv6Gr1, _lsOrDgv7Gr1, _lsOrDgv8Gr1
            };

            // Each tree gets its tab control, its list of controls, its own tree view and the
            // shared `contextMenu`. Only the VLS tree also receives `_wrapVlsBtn`.
            this._treeVls = new TreeVls(
                this._vlsTabControl,
                this._allVlsCheckedListBoxs,
                this._treeViewForVLS,
                this.contextMenu, this._wrapVlsBtn);

            this._treeLsAnd = new TreeLs(
                this._tabControlAnd,
                this._dataGridsViewLsAND,
                this._treeViewForLsAND,
                this.contextMenu);

            this._treeLsOR = new TreeLs(
                this._tabControlOr,
                this._dataGridsViewLsOR,
                this._treeViewForLsOR,
                this.contextMenu);
        }

        /// <summary>
        /// The three trees are refreshed separately, so each rebuilds from its own controls.
        /// </summary>
        private void UpdateAllTrees()
        {
            this._treeVls.UpdateTree();
            this._treeLsAnd.UpdateTree();
            this._treeLsOR.UpdateTree();
        }

        #endregion [VLS_And_LS]

        #region [AssyncInit]

        /// <summary>
        /// `Task.Run` moves the call to a pool thread, and `Invoke` marshals `Init` back to the
        /// form's thread and waits for it. The returned task therefore completes only after `Init`
        /// has finished on the UI thread.
        /// </summary>
        private async Task InitAsync()
        {
            await Task.Run(() => { this.Invoke(new Action(Init)); });
        }

        #endregion [AssyncInit]
    }
}
