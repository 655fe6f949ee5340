/*
 * Runs a diagram editor window over a project whose diagrams are kept in a cached repository on an
 * XML store. Each diagram gets a tab, and its display is created now or on first selection. The
 * property grid follows the selected shape or diagram, and undo and redo go through the project
 * history, with a track bar as the position. Grid and menu settings are pushed to every created
 * display. A successful ElementsGE write triggers a build of the graphics file from the current
 * diagram and writes it to the device through FileDriver; a button reads that file back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SYREDOR.Devices.MemoryEntityClasses;
using SYREDOR.Devices.MemoryEntityClasses.FileOperations;
using SYREDOR.Forms.BinFileGraphics;
using SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures;
using SYREDOR.NShape;
using SYREDOR.NShape.WinFormsUI;
using Unicon.Common.Connection;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	public partial class DiagramDesignerMainForm
	{
		#region [Константы]
		/// <summary>
		/// Device files: the scheme archive (packed project file) and the graphics file (BinFileStruct)
		/// </summary>
		private const string ARHC_NAME = "GraphicsArch.bin";
		private const string BIN_FILE_NAME = "Graphics.bin";
		/// <summary>
		/// Title format for new diagrams. The constructor fills {0} with 1, giving "Схема 1".
		/// </summary>
		private const string DefaultDiagramNameFmt = "Схема {0}";
		/// <summary>
		/// Used both as the XmlStore file extension and in the save dialog filter.
		/// </summary>
		private const string PROJECT_EXTENSION = ".nspj";
		private const XmlStore.ImageFileLocation XmlImageFileLocation = XmlStore.ImageFileLocation.Embedded;

		/// <summary>
		/// ToolStripManager keys. On Load, the layout built by InitializeComponent is saved under
		/// TOOLSTRIP_DEFAULT before the saved TOOLSTRIP_LAYOUT replaces it, so the default can be
		/// restored on close.
		/// </summary>
		private const string TOOLSTRIP_LAYOUT = "DiagramDesigner";
		private const string TOOLSTRIP_DEFAULT = "DiagramDesignerDefault";
		#endregion [Константы]

		#region [Поля]
		private readonly K_RZA_Universal _device;
		/// <summary>
		/// Subscribed in the constructor and unsubscribed in OnFormClosed. Its write result decides
		/// whether the graphics file is written.
		/// </summary>
		private readonly MemoryEntity<ElementsGE> _elementsGE;
		private readonly FileDriver _fileDriver;
		private readonly Project _project;
		private readonly CachedRepository _cachedRepository;
		private readonly PropertyController _propertyController;

		/// <summary>
		/// Displays and their shapes in tab order
		/// </summary>
		private readonly List<Display> _collectionsDiagrams = new List<Display>();
		private readonly List<ShapeCollection> _diagrammCollection = new List<ShapeCollection>();

		private Display _currentDisplay;
		private LayoutDialog _layoutControlForm;
		private BinFileStruct _binFile;
		private ushort[] _compressedZip;

		/// <summary>
		/// false: on closing the toolbar layout is reset to the default one
		/// </summary>
		private bool _loadToolStripLayoutOnStartup = true;

		/// <summary>
		/// Redo count as last taken in OnHistoryChanged. The loops in historyTrackBar_ValueChanged
		/// stop only once it reaches the target, so it must change as commands are undone or
		/// redone.
		/// </summary>
		private int _historyPosition;
		#endregion [Поля]

		/// <summary>
		/// Builds only the controls; the device, project and repository fields stay unset.
		/// </summary>
		public DiagramDesignerMainForm()
		{
			this.InitializeComponent();
		}

		public DiagramDesignerMainForm(K_RZA_Universal device) : this()
		{
			this._device = device;
			this._device.InitDefaultList();
			this._elementsGE = device.ElementsGE;
			this._elementsGE.AllWriteOk += this.OnElementsWriteOk;
			this._elementsGE.AllWriteFail += this.OnElementsWriteFail;
			this._fileDriver = new FileDriver(device, this);
			this._propertyController = new PropertyController { PrimaryPropertyGrid = this.propertyGrid };
			this._cachedRepository = new CachedRepository { Store = new XmlStore { FileExtension = PROJECT_EXTENSION, LazyLoading = true } };
			// Subscribed before the first Insert, so the initial diagram gets its tab with a
			// display already made.
			this._cachedRepository.DiagramInserted += d => this.displayTabControl.TabPages.Add(this.CreateDiagramTabPage(d, true));
			this._cachedRepository.DiagramDeleted += this.RemoveDisplayOfDiagram;
			this._project = new Project { Repository = this._cachedRepository, ShapeTypes = { typeof(TextCompositeBase), typeof(ListBase), typeof(DynamicPictureBase) } };
			this._project.History.Changed += this.OnHistoryChanged;
			this._cachedRepository.Insert(new Diagram(string.Format(DefaultDiagramNameFmt, 1)));
			// The default diagram does not count as a change, so closing at once asks nothing.
			this._cachedRepository.IsModified = false;
			// Sets CurrentDisplay from the first tab and binds the property grid to its diagram.
			this.displaysTabControl_SelectedIndexChanged(this, EventArgs.Empty);
			this.Load += (s, e) =>
			{
				ToolStripManager.SaveSettings(this, TOOLSTRIP_DEFAULT);
				ToolStripManager.LoadSettings(this, TOOLSTRIP_LAYOUT);
			};
			// Closing is cancelled when CloseProject gives false: Cancel in the dialog, or a
			// failed save.
			this.FormClosing += (s, e) => e.Cancel = !this.CloseProject();
			this.FormClosed += this.OnFormClosed;
		}

		#region [Вкладки схем]
		public Display CurrentDisplay
		{
			get { return this._currentDisplay; }
			private set
			{
				this._currentDisplay = value;
				// The grid shows the diagram itself; a null display clears it.
				this._propertyController.SetObject(0, value?.Diagram);
				// The layout dialog follows the current diagram only while it is open.
				if (this._layoutControlForm == null || value == null) return;
				this._layoutControlForm.Diagram = value.Diagram;
				this._layoutControlForm.SelectedShapes = value.SelectedShapes;
			}
		}

		/// <param name="createDisplay">false: the display is made when the tab is selected</param>
		private DisplayTabPage CreateDiagramTabPage(Diagram diagram, bool createDisplay)
		{
			var page = new DisplayTabPage(diagram.Title) { Tag = diagram };
			if (createDisplay) page.Display = this.CreateDisplay(diagram);
			return page;
		}

		private Display CreateDisplay(Diagram diagram)
		{
			var display = new Display { Dock = DockStyle.Fill, Project = this._project, Diagram = diagram };
			// Shows the first selected shape, or the diagram when nothing is selected.
			display.ShapesSelected += (s, e) => this._propertyController.SetObject(0, display.SelectedShapes.FirstOrDefault() ?? (object)display.Diagram);
			this._collectionsDiagrams.Add(display);
			// The new display is already in _collectionsDiagrams, so it receives the current grid
			// and menu settings.
			this.ApplyDisplaySettings();
			return display;
		}

		/// <summary>
		/// Pages match by Tag reference; a null diagram matches no page.
		/// </summary>
		private DisplayTabPage FindDisplayTabPage(Diagram diagram) =>
			this.displayTabControl.TabPages.OfType<DisplayTabPage>().FirstOrDefault(p => diagram != null && p.Tag == diagram);

		/// <summary>
		/// Removes the diagram's tab; its display stays in _collectionsDiagrams without a diagram
		/// </summary>
		private void RemoveDisplayOfDiagram(Diagram diagram)
		{
			DisplayTabPage page = this.FindDisplayTabPage(diagram);
			if (page == null) return;
			// The tab control takes the form's active control first: a removed page that holds it
			// leaves the tab control reading a selected page it no longer has
			this.ActiveControl = this.displayTabControl;
			this.displayTabControl.TabPages.Remove(page);
			page.Dispose();
			// Rebinds to the tab now selected, or to null when no tabs remain.
			this.displaysTabControl_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void displaysTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			var page = this.displayTabControl.SelectedTab as DisplayTabPage;
			// The display of a tab made with createDisplay false is built on its first selection.
			if (page != null && page.Display == null) page.Display = this.CreateDisplay((Diagram)page.Tag);
			this.CurrentDisplay = page?.Display;
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Any edit marks the project modified and retitles the tab, since the edited object
			// may be the diagram and its title.
			this._cachedRepository.IsModified = true;
			this.CurrentDisplay.Invalidate();
			this.displayTabControl.SelectedTab.Text = this.CurrentDisplay.Diagram.Title;
		}

		private void LayoutControlForm_LayoutChanged(object sender, EventArgs e) => this.CurrentDisplay?.Invalidate();

		private void LayoutControlForm_FormClosed(object sender, FormClosedEventArgs e) => this._layoutControlForm = null;

		private void showGridMenuItem_Click(object sender, EventArgs e) => this.showGridToolbarButton.PerformClick();
		#endregion [Вкладки схем]

		#region [Проект]
		/// <summary>
		/// Offers to save a modified project; false: do not go on
		/// </summary>
		private bool CloseProject()
		{
			if (!this._cachedRepository.IsModified) return true;
			DialogResult answer = MessageBox.Show(this, "Сохранить изменения проекта схем?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			// Yes proceeds only if the save succeeds, No discards changes, and Cancel or a closed
			// dialog stops.
			return answer == DialogResult.No || answer == DialogResult.Yes && this.DoSaveProject(false);
		}

		/// <summary>
		/// Writes the project to the store's file; asks for a file if there is none (unless silent)
		/// </summary>
		/// <param name="silent">an error goes to the caller; otherwise it is shown and gives false</param>
		private bool DoSaveProject(bool silent)
		{
			// A silent save never asks for a file; it writes to whatever store is set.
			if (!silent && string.IsNullOrEmpty(this._cachedRepository.Store.DirectoryName))
			{
				using (var dialog = new SaveFileDialog { Filter = $"Проект схем (*{PROJECT_EXTENSION})|*{PROJECT_EXTENSION}" })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK) return false;
					RepositoryInfo info = RepositoryInfo.Empty;
					info.typeName = RepositoryInfo.XmlStoreTypeName;
					info.location = dialog.FileName;
					// Replaces the store with an XML store at the chosen file and names the
					// project after it: Plan.nspj gives Plan.
					this._cachedRepository.Store = RepositoryInfo.CreateStore(info);
					this._project.Name = Path.GetFileNameWithoutExtension(dialog.FileName);
				}
			}
			// With silent true the exception filter does not match, so the error reaches the
			// caller.
			try
			{
				this._cachedRepository.SaveChanges();
				return true;
			}
			catch (Exception e) when (!silent)
			{
				MessageBox.Show(this, e.Message, "Ошибка сохранения проекта", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		private void ReadColorBasesFromDevice(XmlReader reader)
		{
			while (reader.ReadToFollowing("color_style"))
			{
				// Each color_style maps its name to a color parsed from hex ARGB: color="FF0000FF"
				// gives opaque blue.
				this._project.Design.ColorStyles[reader.GetAttribute("name")] = Color.FromArgb(int.Parse(reader.GetAttribute("color"), NumberStyles.HexNumber));
			}
		}

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			this._elementsGE.AllWriteOk -= this.OnElementsWriteOk;
			this._elementsGE.AllWriteFail -= this.OnElementsWriteFail;
			this._layoutControlForm?.Close();
			// When the flag is false, the default layout is loaded first, so that is the layout
			// saved for the next start.
			if (!this._loadToolStripLayoutOnStartup) ToolStripManager.LoadSettings(this, TOOLSTRIP_DEFAULT);
			ToolStripManager.SaveSettings(this, TOOLSTRIP_LAYOUT);
		}
		#endregion [Проект]

		#region [История]
		private void OnHistoryChanged(object sender, EventArgs e)
		{
			History history = this._project.History;
			// The track bar value is the redo count: 0 is the latest state, and Maximum is the
			// whole history length.
			this._historyPosition = history.RedoCommandCount;
			this.historyTrackBar.Maximum = history.UndoCommandCount + history.RedoCommandCount;
			this.historyTrackBar.Value = this._historyPosition;
			this.undoToolStripSplitButton.Enabled = history.UndoCommandCount > 0;
			this.redoToolStripSplitButton.Enabled = history.RedoCommandCount > 0;
			// displays of diagrams whose creation was undone
			this._collectionsDiagrams.RemoveAll(d => d.Diagram == null);
		}

		/// <summary>
		/// The value is the number of undone commands: more undoes, less redoes
		/// </summary>
		private void historyTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// With 2 redoable commands, moving the bar to 5 runs three Undo calls; moving it to 0
			// runs two Redo calls.
			int target = this.historyTrackBar.Value;
			while (this._historyPosition < target) this._project.History.Undo();
			while (this._historyPosition > target) this._project.History.Redo();
		}

		private void undoItem_Click(object sender, EventArgs e)
		{
			var parentItem = ((ToolStripItem)sender).OwnerItem as ToolStripSplitButton;
			// The button itself has no split-button owner, so it undoes one step. The n-th
			// drop-down item (index n-1) raises the value by n, and the track bar handler does the
			// undos.
			this.historyTrackBar.Value += parentItem?.DropDownItems.IndexOf((ToolStripItem)sender) + 1 ?? 1;
		}

		private void historyDropDown_Opening(object sender, EventArgs e)
		{
			var button = (ToolStripSplitButton)sender;
			bool undo = button == this.undoToolStripSplitButton;
			// Rebuilt on each opening, so the items match the current history.
			button.DropDownItems.Clear();
			foreach (string text in undo ? this._project.History.GetUndoDescriptions() : this._project.History.GetRedoDescriptions())
			{
				button.DropDownItems.Add(new ToolStripMenuItem(text, null, undo ? this.undoItem_Click : (EventHandler)this.redoItem_Click));
			}
		}
		#endregion [История]

		#region [Настройки отображения]
		private bool _showGrid = true;
		private Color _gridColor = Color.Gainsboro;
		private int _gridSize = 20;
		private bool _showDiagramSheet = true;
		private bool _showDefaultContextMenu = true;
		private bool _hideDeniedMenuItems;

		/// <summary>
		/// Each setter stores the value, then pushes all settings to every display.
		/// </summary>
		public bool ShowGrid { get => this._showGrid; set => this.Apply(ref this._showGrid, value); }
		public Color GridColor { get => this._gridColor; set => this.Apply(ref this._gridColor, value); }
		public int GridSize { get => this._gridSize; set => this.Apply(ref this._gridSize, value); }
		public bool ShowDiagramSheet { get => this._showDiagramSheet; set => this.Apply(ref this._showDiagramSheet, value); }
		public bool ShowDefaultContextMenu { get => this._showDefaultContextMenu; set => this.Apply(ref this._showDefaultContextMenu, value); }
		public bool HideDeniedMenuItems { get => this._hideDeniedMenuItems; set => this.Apply(ref this._hideDeniedMenuItems, value); }

		/// <summary>
		/// Settings the stand-in's displays do not show: kept for the dialog
		/// </summary>
		public bool SnapToGrid { get; set; } = true;
		public int SnapDistance { get; set; } = 5;
		public bool MouseWheelZoom { get; set; } = true;
		public bool ShowScrollBars { get; set; } = true;
		public ControlPointShape ResizePointShape { get; set; }
		public ControlPointShape ConnectionPointShape { get; set; } = ControlPointShape.Circle;
		public int ControlPointSize { get; set; } = 3;

		private void Apply<T>(ref T setting, T value)
		{
			setting = value;
			this.ApplyDisplaySettings();
		}

		/// <summary>
		/// Covers every display created, including those whose tabs were removed, and repaints
		/// each.
		/// </summary>
		private void ApplyDisplaySettings()
		{
			foreach (Display display in this._collectionsDiagrams)
			{
				display.ShowGrid = this.ShowGrid;
				display.GridColor = this.GridColor;
				display.GridSize = this.GridSize;
				display.ShowDiagramSheet = this.ShowDiagramSheet;
				display.ShowDefaultContextMenu = this.ShowDefaultContextMenu;
				display.HideDeniedMenuItems = this.HideDeniedMenuItems;
				display.Invalidate();
			}
		}
		#endregion [Настройки отображения]

		#region [Обмен с устройством]
		private void StartStopProgressBar(bool start)
		{
			this._progressBar.Visible = start;
			// Both exchange buttons are off while the bar shows, so a second read or write cannot
			// start during one.
			this._writeSchemeToDevice.Enabled = this._readSchemeFromDevice.Enabled = !start;
		}

		/// <param name="inProgress">an operation runs: busy cursor</param>
		private void UpdateStatus(string message, bool inProgress)
		{
			this._statusLabel.Text = message;
			this.Cursor = inProgress ? Cursors.AppStarting : Cursors.Default;
		}

		/// <summary>
		/// Inputs written: the current diagram's graphics file is written, then the archive (OnWriteFile)
		/// </summary>
		private void OnElementsWriteOk(object sender)
		{
			this.UpdateStatus("Запись файла графики", true);
			this._binFile = new BinFileStruct();
			// Built only from the current diagram's shapes; other diagrams are not written.
			this._binFile.GetValues(this._device, this.CurrentDisplay.Diagram.Shapes);
			// A false return from WriteFile is passed to OnWriteFile as a failure, so both
			// outcomes end in the same handler.
			if (!this._fileDriver.WriteFile(this.OnWriteFile, Common.TOBYTES(this._binFile.GetValues(), false), BIN_FILE_NAME))
			{
				this.OnWriteFile(false, "Файловая система устройства занята");
			}
		}

		private void OnElementsWriteFail(object sender)
		{
			// Stops the progress bar and re-enables the buttons before reporting the error.
			this.StartStopProgressBar(false);
			this.UpdateStatus("Ошибка записи конфигурации баз и сигналов", false);
			MessageBox.Show("Ошибка записи конфигурации баз и сигналов", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			// The result arrives in OnReadFile when ReadFile starts; false means no read began.
			if (this._fileDriver.ReadFile(this.OnReadFile, BIN_FILE_NAME)) return;
			MessageBox.Show("Файловая система устройства занята, дождитесь конца операции", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		#endregion [Обмен с устройством]
	}
}
