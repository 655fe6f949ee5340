/*
 * Handlers for the graphic scheme editor form: history navigation, display and layout dialogs,
 * toolbar reset, and the exchange of the scheme with the connected device. Writing starts by
 * collecting base and signal pairs from the selected diagram into fixed-size lists that are saved
 * to the device structure. The archive path saves the project to a temporary file, compresses it,
 * packs it into 16-bit words and writes it after deleting the old device file, then sets the bit
 * at 0x0D00. Reading runs the packing in reverse and loads the last diagram found in the archive
 * into a new tab. `_collectionsDiagrams` is indexed in parallel with the tab pages of
 * `displayTabControl`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Forms.BinFileGraphics;
using SYREDOR.Interfaces;
using SYREDOR.MBServer;
using SYREDOR.NShape;
using SYREDOR.NShape.WinFormsUI;
using Unicon.Common.Connection;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;
using SYREDOR.MRUNIVERSAL;

using SYREDOR.MRUNIVERSAL.Properties;
using Diagram = SYREDOR.NShape.Diagram;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
    /// <summary>
    /// Main form of the graphic scheme editor.
    /// </summary>
    public partial class DiagramDesignerMainForm : Form, IFormView, INodeView
    {
        #region Event Handlers

        #region Undo/Redo History Management

        /// <summary>
        /// Moves the history track bar back. An item in a split button's drop-down undoes several
        /// steps at once: its index plus one. For example, the third entry (index 2) lowers the
        /// value by 3. Clicking the button itself has no owner item and steps back once.
        /// </summary>
        private void redoItem_Click(object sender, EventArgs e)
        {
            ToolStripSplitButton parentItem = (ToolStripSplitButton)((ToolStripItem)sender).OwnerItem;
            if (parentItem != null)
            {
                int i = parentItem.DropDownItems.IndexOf((ToolStripMenuItem)sender);
                historyTrackBar.Value -= i + 1;
            }
            else
            {
                historyTrackBar.Value -= 1;
            }
        }

        #endregion

        #region Display Data Editing


        /// <summary>
        /// Only a ToolStripButton sender supplies its checked state. For any other sender `check`
        /// stays false, so the grid is hidden. The toolbar button is then synced to the applied
        /// value.
        /// </summary>
        private void showGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool check = false;
            ToolStripButton button = sender as ToolStripButton;
            if (null != button) check = button.Checked;

            this.ShowGrid = check;
            showGridToolbarButton.Checked = check;
        }

        #region DEBUG Stuff

        private void debugDrawOccupationToolbarButton_Click(object sender, EventArgs e)
        {
        }

        private void debugDrawInvalidatedAreaToolbarButton_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #endregion

        #region Other Stuff

        private void showDisplaySettingsItem_Click(object sender, EventArgs e)
        {
            // The dialog is filled from the form's current settings. Values are copied back only
            // when it closes with OK, so Cancel leaves every setting untouched.
            using (DisplaySettingsForm display = new DisplaySettingsForm(this))
            {
                display.ShowGrid = ShowGrid;
                display.MouseWheelZoom = MouseWheelZoom;
                display.ShowScrollBars = ShowScrollBars;
                display.ShowDiagramSheet = this.ShowDiagramSheet;

                display.SnapToGrid = this.SnapToGrid;
                display.GridColor = this.GridColor;
                display.GridSize = this.GridSize;
                display.SnapDistance = this.SnapDistance;

                display.ResizePointShape = this.ResizePointShape;
                display.ConnectionPointShape = this.ConnectionPointShape;
                display.ControlPointSize = this.ControlPointSize;

                display.ShowDefaultContextMenu = this.ShowDefaultContextMenu;
                display.HideDeniedMenuItems = this.HideDeniedMenuItems;

                if (display.ShowDialog() == DialogResult.OK)
                {
                    this.MouseWheelZoom = display.MouseWheelZoom;
                    this.ShowScrollBars = display.ShowScrollBars;
                    this.ShowDiagramSheet = display.ShowDiagramSheet;
                    this.ShowGrid = display.ShowGrid;
                    this.GridColor = display.GridColor;
                    // The grid is the one setting with both a menu item and a toolbar button, so
                    // both check marks are updated to match the new value.
                    showGridMenuItem.Checked = this.ShowGrid;
                    showGridToolbarButton.Checked = this.ShowGrid;

                    this.SnapToGrid = display.SnapToGrid;
                    this.GridSize = display.GridSize;
                    this.SnapDistance = display.SnapDistance;

                    this.ResizePointShape = display.ResizePointShape;
                    this.ConnectionPointShape = display.ConnectionPointShape;
                    this.ControlPointSize = display.ControlPointSize;

                    this.ShowDefaultContextMenu = display.ShowDefaultContextMenu;
                    this.HideDeniedMenuItems = display.HideDeniedMenuItems;
                }
            }
        }

        private void showDiagramSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Puts the current diagram into slot 0 of the property controller so its properties
            // can be edited. Other handlers call this after a tab change to refresh that view.
            _propertyController.SetObject(0, CurrentDisplay.Diagram);
        }

        private void editDesignsAndStylesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DesignEditorDialog designDialog = new DesignEditorDialog(_project);
            designDialog.Show(this);
        }

        private void viewShowLayoutControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One layout dialog is kept in `_layoutControlForm`. While the field holds a form,
            // later clicks only bring that form to the front. The dialog works on the project,
            // diagram and selection that are current when it opens.
            if (null == _layoutControlForm)
            {
                LayoutDialog form = new LayoutDialog();
                form.Project = CurrentDisplay.Project;
                form.Diagram = CurrentDisplay.Diagram;
                form.SelectedShapes = CurrentDisplay.SelectedShapes;

                form.FormClosed += new FormClosedEventHandler(LayoutControlForm_FormClosed);
                form.LayoutChanged += new EventHandler(LayoutControlForm_LayoutChanged);
                form.Show(this);
                _layoutControlForm = form;
            }
            else
            {
                _layoutControlForm.Activate();
            }
        }

        private void resetToolbarsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String question = "Do you really want to reset the layout of all toolbars to default?";
            DialogResult result1 = MessageBox.Show(this, question, "Reset Toolbar Layout", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result1 == DialogResult.Yes)
            {
                // Clearing this flag makes the next start skip the saved toolbar layout, even if
                // the user declines the restart.
                _loadToolStripLayoutOnStartup = false;

                String message = "Resetting the toolbar layout requires restarting the application. \nDo want to restart now?";
                DialogResult result2 = MessageBox.Show(this, message, "Restart Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result2 == DialogResult.Yes)
                {
                    // The restart happens only if `CloseProject` reports success. Otherwise
                    // nothing else is done, and the flag stays cleared.
                    if (CloseProject())
                    {
                        try
                        {
                            // The executable path is quoted so paths with spaces survive. For an
                            // XML store, the project file is passed as a quoted argument so the
                            // same project reopens after the restart.
                            ProcessStartInfo info = new ProcessStartInfo(string.Format("\"{0}\"", Application.ExecutablePath));
                            if (_cachedRepository.Store is XmlStore)
                            {
                                info.Arguments = string.Format("\"{0}\"", ((XmlStore)_cachedRepository.Store).ProjectFilePath);
                            }
                            Application.Exit();
                            System.Diagnostics.Process.Start(info);
                        }
                        catch (Exception ex1)
                        {
                            MessageBox.Show(ex1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this, "The toolbar layout will be reset when restarting the application.", "Reset Toolbar Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void testDataGeneratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only checks that both shape types exist and warns if one is absent. A lookup
                // that throws is shown as an error.
                if (_project.ShapeTypes["RoundedBox"] == null || _project.ShapeTypes["Polyline"] == null)
                {
                    MessageBox.Show(this, "Shape library 'GeneralShapes' is required for creating test data.", "Library missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Event Monitoring

        private void nShapeEventMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void eventMoniorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void _writeSchemeToDevice_Click(object sender, EventArgs e)
        {
            // Continues only when the device is in connection mode or connected. The diagrams must
            // then pass `CheckDiagrams`, and the user must confirm the write.
            if (!this._device.DeviceDlgInfo.IsConnectionMode && !this._device.IsConnect) return;

            if (!WinFormHelpers.CheckDiagrams(CurrentDisplay, _diagrammCollection, _collectionsDiagrams, true)) return;

            if (MessageBox.Show($"Записать текущую диаграмму в устройство?",
                "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No) return;

            WriteToConfiguration();
        }

        private void WriteToConfiguration()
        {
            // The progress bar started here is stopped on the error path below. The rest of the
            // write sequence handles it after that.
            StartStopProgressBar(true);
            UpdateStatus("Запись конфигурации баз и сигналов", true);

            List<string> analogSignals = new List<string>();
            List<DiskretsInputSignals> diskretsInputSignals = new List<DiskretsInputSignals>(64);

            DiagramInformation info = new DiagramInformation();
            try
            {
                // The selected tab index picks the diagram from `_collectionsDiagrams`, which
                // relies on that list being in tab order. A failure while reading shape
                // information aborts the write and resets the status.
                info.GetInfo(_collectionsDiagrams[displayTabControl.SelectedIndex].Diagram.Shapes);
            }
            catch (Exception ex)
            {
                StartStopProgressBar(false);
                UpdateStatus("Ошибка записи конфигурации баз и сигналов", false);
                MessageBox.Show(ex.Message);
                return;
            }

            GetElementsGE(info, diskretsInputSignals, analogSignals);

            // The padded lists from `GetElementsGE` fill the device structure, which is then
            // saved.
            this._elementsGE.Value.FillStructForWriteSignals(diskretsInputSignals, analogSignals);
            this._elementsGE.SaveStruct();
        }

        private void GetElementsGE(DiagramInformation info,
            List<DiskretsInputSignals> diskretsInputSignals,
            List<string> analogSignals)
        {
            // `count` runs across all three element groups in turn, so `DataList` must hold one
            // entry per element in this order: text composites with lists, then list bases, then
            // dynamic pictures.
            int count = 0;

            for (int i = 0; i < info.TextCompositeBaseWithList.Count; i++)
            {
                TextCompositeBase text = info.TextCompositeBaseWithList[i];
                // `Item7` gives how many filler entries come before this element's own signals.
                // Each filler uses the first base and first relay signal. For example, two text
                // composites with `Item7` values 1 and 0 produce filler, pair, pair: 5 entries.
                for (int j = 0; j < info.DataList[count].Item7; j++)
                {
                    diskretsInputSignals.Add(new DiskretsInputSignals(CommandsList.Bases.First(), CommandsList.RelaysSignals.First()));
                }

                DiskretsInputSignals first = new DiskretsInputSignals(text.BaseFirst, text.DiscretFirst);
                DiskretsInputSignals second = new DiskretsInputSignals(text.BaseSecond, text.DiscretSecond);
                diskretsInputSignals.Add(first);
                diskretsInputSignals.Add(second);
                count++;
            }

            for (int i = 0; i < info.ListBase.Count; i++)
            {
                ListBase lb = info.ListBase[i];
                for (int j = 0; j < info.DataList[count].Item7; j++)
                {
                    diskretsInputSignals.Add(new DiskretsInputSignals(CommandsList.Bases.First(), CommandsList.RelaysSignals.First()));
                }

                // A list base adds one entry per bit, taking the base and signal at the same
                // index. This needs `Bases` and `Signals` to hold at least `BitCount` items.
                for (int j = 0; j < lb.BitCount; j++)
                {
                    diskretsInputSignals.Add(new DiskretsInputSignals(lb.Bases[j], lb.Signals[j]));
                }

                count++;
            }

            for (int i = 0; i < info.DynamicPictureBase.Count; i++)
            {
                DynamicPictureBase dpb = info.DynamicPictureBase[i];
                for (int j = 0; j < info.DataList[count].Item7; j++)
                {
                    diskretsInputSignals.Add(new DiskretsInputSignals(CommandsList.Bases.First(), CommandsList.RelaysSignals.First()));
                }

                DiskretsInputSignals first = new DiskretsInputSignals(dpb.BaseFirst, dpb.DiscretFirst);
                DiskretsInputSignals second = new DiskretsInputSignals(dpb.BaseSecond, dpb.DiscretSecond);
                diskretsInputSignals.Add(first);
                diskretsInputSignals.Add(second);

                count++;
            }

            // Analog signals come from every text composite in `TextCompositeBase`, independent of
            // the discrete lists above.
            foreach (TextCompositeBase item in info.TextCompositeBase)
            {
                analogSignals.Add(item.AnalogSignal);
            }

            // The analog list is padded to exactly 24 entries with a fixed marker string. For
            // example, 20 signals get 4 markers. With more than 24 only a message is shown, and
            // the list is left unpadded.
            if (analogSignals.Count <= 24)
            {
                for (int i = analogSignals.Count; i < 24; i++)
                {
                    analogSignals.Add("НЕТ");
                }
            }
            else
            {
                MessageBox.Show("Аналоговых входных сигналов не должно быть больше 24!",
                    "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // More than 64 discrete entries only produce a warning. The lists are still returned
            // to the caller and written.
            if (diskretsInputSignals.Count <= 64)
            {
                if (CommandsList.RelaysSignals.Count > 0)
                {
                    // Padding works in pairs up to 32 pairs, after one entry that makes an odd
                    // count even. For example, 10 entries give Count / 2 = 5, so 27 pairs are
                    // added and the list reaches 64. Nothing is added if RelaysSignals is empty.
                    if (diskretsInputSignals.Count % 2 == 1) diskretsInputSignals.Add(new DiskretsInputSignals(CommandsList.Bases[0], CommandsList.RelaysSignals[0]));
                    for (int i = (diskretsInputSignals.Count / 2); i < 32; i++)
                    {
                        DiskretsInputSignals first = new DiskretsInputSignals(CommandsList.Bases[0], CommandsList.RelaysSignals[0]);
                        DiskretsInputSignals second = new DiskretsInputSignals(CommandsList.Bases[0], CommandsList.RelaysSignals[0]);
                        diskretsInputSignals.Add(first);
                        diskretsInputSignals.Add(second);
                    }
                }
            }
            else
            {
                MessageBox.Show("Дискретных входных сигналов не должно быть больше 64!",
                    "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Callback for a file write. Only `OPERATION_OK` moves on to building and writing the
        /// archive. Any other result ends the operation and shows the returned text.
        /// </summary>
        private void OnWriteFile(bool success, string mes)
        {
            switch (mes)
            {
                case FileDriver.OPERATION_OK:
                    WriteToArch();
                    break;
                default:
                    StartStopProgressBar(false);
                    UpdateStatus($"Ошибка при записи файла в устройство! {mes}.", false);
                    MessageBox.Show($"Ошибка при записи файла в устройство! {mes}.", "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        private void WriteToArch()
        {
            // The old archive is deleted before the new one is written. `OPERATION_OK` and
            // `FILE_NOT_FOUND` both lead to creating and writing the archive. If creation fails,
            // it has already reported the error.
            UpdateStatus("Удаление архива графического ИЧМ", true);
            // удаляем старый файл
            _fileDriver.DeleteFile((complete, mes) =>
            {
                switch (mes)
                {
                    // сохраняем текущую схему и открываем временный файл для записи схемы в устройство
                    case FileDriver.OPERATION_OK:
                        if (!CreateTempFileForArch()) return;
                        WriteFileArchToDevice();
                        return;
                    case FileDriver.FILE_NOT_FOUND:
                        if (CreateTempFileForArch())
                        {
                            WriteFileArchToDevice();
                        }
                        return;
                }
                // сообщение об ошибке, обработка сообщения нужна для корректной обработки кнопок и стауса
                StartStopProgressBar(false);
                UpdateStatus("Ошибка при формировании архива графического ИЧМ!", false);
                MessageBox.Show("Ошибка при формировании архива графического ИЧМ!", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _device.SetBit(_device.DeviceNumber, 0x0D00, true, "Бит подтверждения записи графического файла", _device);

            }, ARHC_NAME);
        }

        private void WriteFileArchToDevice()
        {
            UpdateStatus("Запись архива графического ИЧМ", true);
            // The packed words from `CompresseProject` become bytes for the file driver.
            // `FinishAsync` receives the result of the write.
            byte[] fileForWrite = Common.TOBYTES(_compressedZip, false);
            _fileDriver.WriteFile(FinishAsync, fileForWrite, ARHC_NAME);
        }

        private async void FinishAsync(bool res, string message)
        {
            // The temporary project file is removed after the write whatever its result, so a
            // later archive build starts from a fresh save.
            UpdateStatus("Удаление временных файлов", true);
            if (File.Exists(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\graphicsArchTemp.nspj"))
            {
                File.Delete(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\graphicsArchTemp.nspj");
            }
            // An archive the device did not store is reported as the other file write errors,
            // without the bit.
            if (!res)
            {
                OnWriteFile(false, message);
                return;
            }
            // Only a successful write reaches the bit step, which reports the final result to the
            // user.
            await SchemeWrited();
        }

        private async Task SchemeWrited()
        {
            UpdateStatus("Установка бита сохранения конфигурации", true);
            // The outcome of setting the bit decides both the status text and the message icon.
            bool isWritedConfig = await _device.SetBitAsync(_device.DeviceNumber, 0x0D00, true, "Сохранить конфигурацию", _device, new TimeSpan(1000));

            UpdateStatus(isWritedConfig ? "Схема записана" : "Бит подтверждения (ошибка)", false);
            StartStopProgressBar(false);
            MessageBox.Show(isWritedConfig ? "Запись файла в устройство успешно завершена." : "Ошибка записи файла в устройство!",
                "Уведомление", MessageBoxButtons.OK, isWritedConfig ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private bool CreateTempFileForArch()
        {
            UpdateStatus("Формирования архива графического ИЧМ", true);
            try
            {
                bool save = false;
                // Both casts expect a cached repository backed by an XML store. Any other kind
                // throws and ends in the catch below, which reports an archive error.
                CachedRepository cashedRepository = (CachedRepository)this._project.Repository;
                XmlStore store = (XmlStore)cashedRepository.Store;
                string projectName = store.ProjectName;
                string directoryName = store.DirectoryName;
                XmlStore.ImageFileLocation imageLocation = store.ImageLocation;

                // The store is pointed at a temporary project in the application directory so that
                // DoSaveProject writes graphicsArchTemp.nspj there. The user's project name,
                // directory and image location are put back after the save, also when it fails.
                store.ProjectName = "graphicsArchTemp";
                store.DirectoryName = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                store.ImageLocation = XmlImageFileLocation;

                try
                {
                    save = DoSaveProject(true);
                }
                finally
                {
                    store.ProjectName = projectName;
                    store.DirectoryName = directoryName;
                    store.ImageLocation = imageLocation;
                }
            }
            catch (Exception)
            {
                StartStopProgressBar(false);
                UpdateStatus("Ошибка при формировании архива графического ИЧМ!", false);
                MessageBox.Show("Ошибка при формировании архива графического ИЧМ!", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _device.SetBit(_device.DeviceNumber, 0x0D00, true, "Бит подтверждения записи графического файла", _device);
                return false;
            }

            // Compression reads the temporary file written by the save above. The packed result is
            // kept in `_compressedZip` for `WriteFileArchToDevice`.
            _compressedZip = CompresseProject();
            // With nothing to compress (the temporary project could not be read), the error is
            // shown and the bit at 0x0D00 is still set, so the device gets the same bit as on the
            // other error paths.
            if (_compressedZip.Length == 0)
            {
                this.UpdateStatus("Ошибка при формировании архива графического ИЧМ!", false);
                this.StartStopProgressBar(false);
                _device.SetBit(_device.DeviceNumber, 0x0D00, true, "Бит подтверждения записи графического файла", _device);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Packs the compressed file into 16-bit words. Word 0 holds the compressed byte count,
        /// words 1 and 2 hold the fixed values 1 and 0, and data bytes follow, low byte first. For
        /// example, 5 compressed bytes b0..b4 give 6 words: word 3 = b0 + (b1 &lt;&lt; 8), word 4 =
        /// b2 + (b3 &lt;&lt; 8), word 5 = b4.
        /// </summary>
        private ushort[] CompresseProject()
        {
            SchemeEditorSystem.ZIPCompressor compressor = new SchemeEditorSystem.ZIPCompressor();

            var bin = MakeBinFromXml();
            if (bin.Length == 0) return new ushort[0];

            var compressed = compressor.Compress(bin);

            // Odd lengths round up, so the last word has a zero high byte. Word 0 is a ushort, so
            // only the low 16 bits of the length are stored.
            var archiveWords = new ushort[(compressed.Length + 1) / 2 + 3];
            archiveWords[0] = (ushort)compressed.Length;
            archiveWords[1] = 1; // Ширина
            archiveWords[2] = 0; // Высота

            for (int i = 3; i < (compressed.Length + 1) / 2 + 3; i++)
            {
                if ((i - 3) * 2 + 1 < compressed.Length)
                {
                    archiveWords[i] = (ushort)(compressed[(i - 3) * 2 + 1] << 8);
                }
                else
                {
                    archiveWords[i] = 0;
                }
                archiveWords[i] += compressed[(i - 3) * 2];
            }

            return archiveWords;
        }

        private byte[] MakeBinFromXml()
        {   
            var source = new XmlDocument();
            var result = new byte[0];
            try
            {
                // The file is first parsed as XML, so a file that is not well-formed throws and
                // yields an empty array. Only then are its raw bytes returned.
                source.Load(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\graphicsArchTemp.nspj");
                result = File.ReadAllBytes(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\graphicsArchTemp.nspj");
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        #endregion

        #region Читаем конфигурацию с устройства

        private void _readSchemeFromDevice_Click(object sender, EventArgs e)
        {
            // An existing project must close successfully. Then each displayed diagram is deleted
            // from the repository and its display removed before the list is cleared and the
            // device is read.
            if (CloseProject())
            {
                foreach (Display item in _collectionsDiagrams)
                {
                    _project.Repository.Delete(item.Diagram);
                    RemoveDisplayOfDiagram(item.Diagram);
                }

                _collectionsDiagrams.Clear();
                ReadFromDevice();
            }
        }

        private void ReadFromDevice()
        {
            // Same connection check as for writing: connection mode or an active connection is
            // required.
            if (!this._device.DeviceDlgInfo.IsConnectionMode && !this._device.IsConnect) return;

            StartStopProgressBar(true);
            UpdateStatus("Чтение архива графического ИЧМ", true);
            // A false return means the read could not be started. It is reported as the archive
            // file being busy, and the status and progress bar are reset.
            if (!_fileDriver.ReadFile((readBytes, message) =>
            {
                try
                {
                    // An empty read is turned into `FileNotFoundException`, so it shares the "no
                    // scheme in device" warning.
                    if (readBytes.Length != 0)
                    {
                        LoadProjectFromBin(Uncompress(readBytes));
                        StartStopProgressBar(false);
                        UpdateStatus("Чтение архива графического ИЧМ успешно завершено", false);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    message = "Ошибка разархивирования графического ИЧМ. Файл архива поврежден";
                    StartStopProgressBar(false);
                    UpdateStatus(message, false);
                }
                catch (FileNotFoundException)
                {
                    StartStopProgressBar(false);
                    UpdateStatus("Файл Graphics.bin отсутствует", false);
                    MessageBox.Show($"Отсутствует графическая схема в устройстве.", "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception e)
                {
                    StartStopProgressBar(false);
                    UpdateStatus(e.Message, false);
                    MessageBox.Show(e.Message);
                }
            }, ARHC_NAME))
            {
                StartStopProgressBar(false);
                UpdateStatus("", false);
                MessageBox.Show("Файл фархива графического ИЧМ уже используется. Дождитесь завершения предыдущей операции или перезагрузите устройство",
                        "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LoadProjectFromBin(byte[] uncompressed)
        {
            MemoryStream uncompressedInMemory = new MemoryStream();
            uncompressedInMemory.Write(uncompressed, 0, uncompressed.Length);
            uncompressedInMemory.Seek(0, SeekOrigin.Begin);

            // The first reader skips to the `diagrams` element, because `GetDiagramsFromFile`
            // reads diagrams from that position.
            XmlTextReader reader = new XmlTextReader(uncompressedInMemory);
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.None;
            while (reader.Read())
            {
                if (reader.Name == "diagrams")
                {
                    break;
                }
            }

            IEnumerable<Diagram> diagrams = ((CachedRepository)this._project.Repository).GetDiagramsFromFile(reader);

            // The same bytes are read again from the start by a second reader for the color bases.
            uncompressedInMemory.Position = 0;

            reader = new XmlTextReader(uncompressedInMemory);   // Загрузка заново из-за проблем с ReadColorBasesFromDevice
            reader.XmlResolver = null;
            ReadColorBasesFromDevice(reader);

            // Only the last diagram in the archive is opened. An archive with no diagrams makes
            // `Last` throw, which the read callback's general catch shows.
            DisplayTabPage tab = CreateDiagramTabPage(diagrams.Last(), true); // Использую Last т.к старый пользователь может вернуть несколько диаграмм =S
            displayTabControl.TabPages.Add(tab);
            if (displayTabControl.TabCount > 0)
            {
                // The new tab is selected, and the selection handler and diagram property view are
                // invoked directly.
                displayTabControl.SelectedIndex = displayTabControl.TabCount - 1;
                displaysTabControl_SelectedIndexChanged(displayTabControl, EventArgs.Empty);
                this.showDiagramSettingsToolStripMenuItem_Click(this, EventArgs.Empty);
            }

            reader.Close();
        }

        /// <summary>
        /// Reverse of `CompresseProject`. Word 0 gives the compressed byte count, words from index
        /// 3 are split low byte first, and the rebuilt bytes are decompressed. A count larger than
        /// the words read makes indexing throw.
        /// </summary>
        private byte[] Uncompress(byte[] readBytes)
        {
            ushort[] readWords = Common.TOWORDS(readBytes, false);

            SchemeEditorSystem.ZIPCompressor compressor = new SchemeEditorSystem.ZIPCompressor();

            var compressed = new byte[readWords[0]];
            for (int i = 3; i < (compressed.Length + 1) / 2 + 3; i++)
            {
                if ((i - 3) * 2 + 1 < compressed.Length)
                {
                    compressed[(i - 3) * 2 + 1] = (byte)(readWords[i] >> 8);
                }
                compressed[(i - 3) * 2] = (byte)readWords[i];
            }

            return compressor.Decompress(compressed);
        }

        private void OnReadFile(byte[] readBytes, string mes)
        {
            // An exception during parsing or diagram creation is shown as a read error.
            try
            {
                // On success the bytes are turned into a `BinFileStruct`. Other results show the
                // returned text as a read error.
                switch (mes)
                {
                    // открываем временный схему и записываем ее в undo, удаляем временный файл
                    case FileDriver.OPERATION_OK:
                        BinFileStruct binFileStruct = BinFileOperations.BytesToStruct(readBytes);
                        CreateDiagramms(binFileStruct);
                        break;
                    default:
                        MessageBox.Show($"Ошибка при чтении файла из устройства! {mes}.", "Внимание",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show($"Ошибка при чтении файла из устройства! {e.Message}.", "Внимание",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates one empty diagram per `IDM` entry through a project command. Each name is
        /// numbered from the current tab count, so two existing tabs give number 3 to the first new
        /// diagram. After each diagram, its tab is selected and its properties shown.
        /// </summary>
        private void CreateDiagramms(BinFileStruct binFileStruct)
        {
            for (int i = 0; i < binFileStruct.IDM.Count; i++)
            {
                Diagram diagram = new Diagram(string.Format(DefaultDiagramNameFmt, displayTabControl.TabPages.Count + 1));
                diagram.Title = diagram.Name;
                ICommand createDiagramCmd = new CreateDiagramCommand(diagram);
                _project.ExecuteCommand(createDiagramCmd);
                displayTabControl.SelectedTab = FindDisplayTabPage(diagram);
                showDiagramSettingsToolStripMenuItem_Click(this, EventArgs.Empty);
            }
        }

        private void displayTabControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Nothing happens without diagrams. A right-click inside a tab header asks to delete
            // that tab's diagram.
            if (_collectionsDiagrams.Count == 0) return;

            for (int i = 0; i < displayTabControl.TabPages.Count; i++)
            {
                Rectangle rect = displayTabControl.GetTabRect(i);
                if (rect.Contains(e.Location))
                {
                    switch (e.Button)
                    {
                        case MouseButtons.Right:
                            DisplayTabPage selected = displayTabControl.TabPages[i] as DisplayTabPage;
                            if (MessageBox.Show("Удалить схему: \"" + selected.Display.Diagram.Name + "\" ?",
                                "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Diagram diagram = selected.Display.Diagram;
                                // The diagram is first removed from `_collectionsDiagrams` by
                                // reference, keeping that list in step with the tabs. It is then
                                // deleted from the repository and its display removed.
                                _collectionsDiagrams.RemoveAt(_collectionsDiagrams.FindIndex(d => d.Diagram == diagram));

                                _project.Repository.Delete(diagram);
                                RemoveDisplayOfDiagram(diagram);
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region IFromView

        public Type FormDevice
        {
            get
            {
                // Ties this view to the `K_RZA_Universal` device type.
                return typeof(K_RZA_Universal);
            }
        }

        public bool Multishow { get; private set; }

        #endregion

        #region INodeView

        /// <summary>
        /// The node has no children, cannot be deleted and is not force-shown. It only supplies its
        /// icon and display name.
        /// </summary>
        public INodeView[] ChildNodes
        {
            get
            {
                return new INodeView[] { };
            }
        }

        public Type ClassType
        {
            get
            {
                return typeof(DiagramDesignerMainForm);
            }
        }

        public bool Deletable
        {
            get
            {
                return false;
            }
        }

        public bool ForceShow
        {
            get
            {
                return false;
            }
        }

        public Image NodeImage
        {
            get
            {
                return Resources.graphicMenu;
            }
        }

        public string NodeName
        {
            get
            {
                return "Редактор графического ИЧМ";
            }
        }

        #endregion

        /// <summary>
        /// Test script. It copies the file except its last two bytes into an array of full length,
        /// computes two checksums, and stores the second one in the last two bytes, high byte
        /// first. Only the first checksum's bytes are written to the output file.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            #region Скрипты для тестов
            using (FileStream stream = File.OpenRead(@"C:\Graphics.bin"))
            {
                using (BinaryReader binaryReader = new BinaryReader(stream))
                {
                    using (MemoryStream ms = new MemoryStream(binaryReader.ReadBytes((int)binaryReader.BaseStream.Length)))
                    {
                        byte[] data = new byte[ms.Length];
                        Array.Copy(ms.ToArray(), 0, data, 0, ms.Length - 2);
                        var crc1 = CRC16.GetModbusCrc16(data);
                        var crc = CRC16.CalcCrcFast(data, data.Length - 2);
                        data[data.Length - 2] = Common.HIBYTE(crc);
                        data[data.Length - 1] = Common.LOBYTE(crc);
                        using (FileStream writeStream = new FileStream(@"C:\test", FileMode.Create))
                        {
                            writeStream.Write(crc1, 0, crc1.Length);
                        }
                    }
                }
            }

            #endregion
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Starts from a new structure and rebuilds `_diagrammCollection` from every display's
            // shapes, null when a display has no diagram. It then fills the structure from the
            // device and the selected tab's shapes. Any exception is shown to the user.
            _binFile = new BinFileStruct();
            _diagrammCollection.Clear();
            foreach (Display item in _collectionsDiagrams)
            {
                _diagrammCollection.Add(item.Diagram?.Shapes);
            }

            try
            {
                this._binFile.GetValues(this._device, this._diagrammCollection[displayTabControl.SelectedIndex]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
