namespace SYREDOR.MRUNIVERSAL.Configuration
{
    partial class ResistanceDefTabCtr
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._infoGrid = new System.Windows.Forms.DataGridView();
            this._rioLabel = new System.Windows.Forms.Label();
            this._rioTextBox = new System.Windows.Forms.TextBox();
            this._saveRioButton = new System.Windows.Forms.Button();
            this._lineLengthLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._infoGrid)).BeginInit();
            this.SuspendLayout();
            this._infoGrid.AllowUserToAddRows = false;
            this._infoGrid.ColumnCount = 5;
            this._infoGrid.Columns[0].HeaderText = "Зона";
            this._infoGrid.Columns[1].HeaderText = "R, Ом";
            this._infoGrid.Columns[2].HeaderText = "X, Ом";
            this._infoGrid.Columns[3].HeaderText = "Z, Ом";
            this._infoGrid.Columns[4].HeaderText = "Угол, град";
            this._infoGrid.Location = new System.Drawing.Point(3, 3);
            this._infoGrid.Name = "_infoGrid";
            this._infoGrid.ReadOnly = true;
            this._infoGrid.RowHeadersVisible = false;
            this._infoGrid.Size = new System.Drawing.Size(520, 180);
            this._rioLabel.AutoSize = true;
            this._rioLabel.Location = new System.Drawing.Point(540, 8);
            this._rioLabel.Name = "_rioLabel";
            this._rioLabel.Text = "Xуд линии, Ом/км:";
            this._rioTextBox.Location = new System.Drawing.Point(540, 25);
            this._rioTextBox.Name = "_rioTextBox";
            this._rioTextBox.Size = new System.Drawing.Size(100, 20);
            this._rioTextBox.Text = "0";
            this._saveRioButton.Location = new System.Drawing.Point(650, 23);
            this._saveRioButton.Name = "_saveRioButton";
            this._saveRioButton.Size = new System.Drawing.Size(90, 23);
            this._saveRioButton.Text = "Сохранить";
            this._saveRioButton.Click += new System.EventHandler(this._saveRioButton_Click);
            this._lineLengthLabel.AutoSize = true;
            this._lineLengthLabel.Location = new System.Drawing.Point(540, 55);
            this._lineLengthLabel.Name = "_lineLengthLabel";
            this.Controls.Add(this._infoGrid);
            this.Controls.Add(this._rioLabel);
            this.Controls.Add(this._rioTextBox);
            this.Controls.Add(this._saveRioButton);
            this.Controls.Add(this._lineLengthLabel);
            this.Name = "ResistanceDefTabCtr";
            this.Size = new System.Drawing.Size(760, 190);
            ((System.ComponentModel.ISupportInitialize)(this._infoGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView _infoGrid;
        private System.Windows.Forms.Label _rioLabel;
        private System.Windows.Forms.TextBox _rioTextBox;
        private System.Windows.Forms.Button _saveRioButton;
        private System.Windows.Forms.Label _lineLengthLabel;
    }
}
