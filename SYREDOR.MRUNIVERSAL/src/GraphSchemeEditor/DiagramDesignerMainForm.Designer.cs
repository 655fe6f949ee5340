using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	partial class DiagramDesignerMainForm
	{
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._toolStripPanel = new ToolStripPanel();
			this._menuStrip = new MenuStrip();
			this._viewMenuItem = new ToolStripMenuItem();
			this.showGridMenuItem = new ToolStripMenuItem();
			this.showDisplaySettingsItem = new ToolStripMenuItem();
			this.showDiagramSettingsToolStripMenuItem = new ToolStripMenuItem();
			this.editDesignsAndStylesToolStripMenuItem = new ToolStripMenuItem();
			this.viewShowLayoutControlToolStripMenuItem = new ToolStripMenuItem();
			this.resetToolbarsToolStripMenuItem = new ToolStripMenuItem();
			this._toolStrip = new ToolStrip();
			this._writeSchemeToDevice = new ToolStripButton();
			this._readSchemeFromDevice = new ToolStripButton();
			this.undoToolStripSplitButton = new ToolStripSplitButton();
			this.redoToolStripSplitButton = new ToolStripSplitButton();
			this.showGridToolbarButton = new ToolStripButton();
			this.toolStripButton1 = new ToolStripButton();
			this.toolStripButton2 = new ToolStripButton();
			this.toolStripButton3 = new ToolStripButton();
			this._statusStrip = new StatusStrip();
			this._statusLabel = new ToolStripStatusLabel();
			this._progressBar = new ToolStripProgressBar();
			this.displayTabControl = new TabControl();
			this.propertyGrid = new PropertyGrid();
			this.historyTrackBar = new TrackBar();
			((ISupportInitialize)(this.historyTrackBar)).BeginInit();
			this.SuspendLayout();
			this._toolStripPanel.Controls.Add(this._menuStrip);
			this._toolStripPanel.Controls.Add(this._toolStrip);
			this._toolStripPanel.Dock = DockStyle.Top;
			this._menuStrip.Dock = DockStyle.None;
			this._menuStrip.Items.AddRange(new ToolStripItem[] { this._viewMenuItem });
			this._menuStrip.Name = "_menuStrip";
			this._viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
			this.showGridMenuItem,
			this.showDisplaySettingsItem,
			this.showDiagramSettingsToolStripMenuItem,
			this.editDesignsAndStylesToolStripMenuItem,
			this.viewShowLayoutControlToolStripMenuItem,
			this.resetToolbarsToolStripMenuItem});
			this._viewMenuItem.Text = "Вид";
			this.showGridMenuItem.Checked = true;
			this.showGridMenuItem.Text = "Сетка";
			this.showGridMenuItem.Click += new EventHandler(this.showGridMenuItem_Click);
			this.showDisplaySettingsItem.Text = "Настройки отображения...";
			this.showDisplaySettingsItem.Click += new EventHandler(this.showDisplaySettingsItem_Click);
			this.showDiagramSettingsToolStripMenuItem.Text = "Свойства схемы";
			this.showDiagramSettingsToolStripMenuItem.Click += new EventHandler(this.showDiagramSettingsToolStripMenuItem_Click);
			this.editDesignsAndStylesToolStripMenuItem.Text = "Дизайн проекта...";
			this.editDesignsAndStylesToolStripMenuItem.Click += new EventHandler(this.editDesignsAndStylesToolStripMenuItem_Click);
			this.viewShowLayoutControlToolStripMenuItem.Text = "Компоновка...";
			this.viewShowLayoutControlToolStripMenuItem.Click += new EventHandler(this.viewShowLayoutControlToolStripMenuItem_Click);
			this.resetToolbarsToolStripMenuItem.Text = "Сбросить панели инструментов";
			this.resetToolbarsToolStripMenuItem.Click += new EventHandler(this.resetToolbarsToolStripMenuItem_Click);
			this._toolStrip.Dock = DockStyle.None;
			this._toolStrip.Items.AddRange(new ToolStripItem[] {
			this._writeSchemeToDevice,
			this._readSchemeFromDevice,
			this.undoToolStripSplitButton,
			this.redoToolStripSplitButton,
			this.showGridToolbarButton,
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripButton3});
			this._toolStrip.Name = "_toolStrip";
			this._writeSchemeToDevice.Text = "Записать в устройство";
			this._writeSchemeToDevice.Click += new EventHandler(this._writeSchemeToDevice_Click);
			this._readSchemeFromDevice.Text = "Прочитать из устройства";
			this._readSchemeFromDevice.Click += new EventHandler(this._readSchemeFromDevice_Click);
			this.undoToolStripSplitButton.Enabled = false;
			this.undoToolStripSplitButton.Text = "Отменить";
			this.undoToolStripSplitButton.ButtonClick += new EventHandler(this.undoItem_Click);
			this.undoToolStripSplitButton.DropDownOpening += new EventHandler(this.historyDropDown_Opening);
			this.redoToolStripSplitButton.Enabled = false;
			this.redoToolStripSplitButton.Text = "Повторить";
			this.redoToolStripSplitButton.ButtonClick += new EventHandler(this.redoItem_Click);
			this.redoToolStripSplitButton.DropDownOpening += new EventHandler(this.historyDropDown_Opening);
			this.showGridToolbarButton.Checked = true;
			this.showGridToolbarButton.CheckOnClick = true;
			this.showGridToolbarButton.Text = "Сетка";
			this.showGridToolbarButton.Click += new EventHandler(this.showGridToolStripMenuItem_Click);
			this.toolStripButton1.Text = "Тест CRC";
			this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
			this.toolStripButton2.Text = "Тест: чтение Graphics.bin";
			this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
			this.toolStripButton3.Text = "Тест: файл графики";
			this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
			this._statusStrip.Items.AddRange(new ToolStripItem[] { this._statusLabel, this._progressBar });
			this._progressBar.Style = ProgressBarStyle.Marquee;
			this._progressBar.Visible = false;
			this.displayTabControl.Dock = DockStyle.Fill;
			this.displayTabControl.SelectedIndexChanged += new EventHandler(this.displaysTabControl_SelectedIndexChanged);
			this.displayTabControl.MouseUp += new MouseEventHandler(this.displayTabControl_MouseUp);
			this.propertyGrid.Dock = DockStyle.Right;
			this.propertyGrid.Size = new Size(260, 400);
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			this.historyTrackBar.Dock = DockStyle.Bottom;
			this.historyTrackBar.Maximum = 0;
			this.historyTrackBar.ValueChanged += new EventHandler(this.historyTrackBar_ValueChanged);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(900, 600);
			this.Controls.Add(this.displayTabControl);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.historyTrackBar);
			this.Controls.Add(this._toolStripPanel);
			this.Controls.Add(this._statusStrip);
			this.MainMenuStrip = this._menuStrip;
			this.Name = "DiagramDesignerMainForm";
			this.Text = "Редактор графического ИЧМ";
			((ISupportInitialize)(this.historyTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ToolStripPanel _toolStripPanel;
		private MenuStrip _menuStrip;
		private ToolStripMenuItem _viewMenuItem;
		private ToolStripMenuItem showGridMenuItem;
		private ToolStripMenuItem showDisplaySettingsItem;
		private ToolStripMenuItem showDiagramSettingsToolStripMenuItem;
		private ToolStripMenuItem editDesignsAndStylesToolStripMenuItem;
		private ToolStripMenuItem viewShowLayoutControlToolStripMenuItem;
		private ToolStripMenuItem resetToolbarsToolStripMenuItem;
		private ToolStrip _toolStrip;
		private ToolStripButton _writeSchemeToDevice;
		private ToolStripButton _readSchemeFromDevice;
		private ToolStripSplitButton undoToolStripSplitButton;
		private ToolStripSplitButton redoToolStripSplitButton;
		private ToolStripButton showGridToolbarButton;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripButton toolStripButton3;
		private StatusStrip _statusStrip;
		private ToolStripStatusLabel _statusLabel;
		private ToolStripProgressBar _progressBar;
		private TabControl displayTabControl;
		private PropertyGrid propertyGrid;
		private TrackBar historyTrackBar;
	}
}
