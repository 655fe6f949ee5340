using System.Drawing;
using System.Windows.Forms;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor
{
	partial class DisplaySettingsForm
	{
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._propertyGrid = new PropertyGrid();
			this._okButton = new Button();
			this._cancelButton = new Button();
			this.SuspendLayout();
			this._propertyGrid.Location = new Point(12, 12);
			this._propertyGrid.PropertySort = PropertySort.NoSort;
			this._propertyGrid.Size = new Size(320, 320);
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.Location = new Point(176, 341);
			this._okButton.Size = new Size(75, 23);
			this._okButton.Text = "ОК";
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Location = new Point(257, 341);
			this._cancelButton.Size = new Size(75, 23);
			this._cancelButton.Text = "Отмена";
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new Size(344, 376);
			this.Controls.Add(this._propertyGrid);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "DisplaySettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Настройки отображения";
			this.ResumeLayout(false);
		}

		#endregion

		private PropertyGrid _propertyGrid;
		private Button _okButton;
		private Button _cancelButton;
	}
}
