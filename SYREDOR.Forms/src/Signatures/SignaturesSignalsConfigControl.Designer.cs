namespace SYREDOR.Forms
{
    partial class SignaturesSignalsConfigControl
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this._signalsDgv = new System.Windows.Forms.DataGridView();
            this._defaultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._deviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._userColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._signalsDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _signalsDgv
            // 
            this._signalsDgv.AllowUserToAddRows = false;
            this._signalsDgv.AllowUserToDeleteRows = false;
            this._signalsDgv.AllowUserToResizeRows = false;
            this._signalsDgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._signalsDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._signalsDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._defaultColumn,
            this._deviceColumn,
            this._userColumn});
            this._signalsDgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._signalsDgv.Location = new System.Drawing.Point(0, 0);
            this._signalsDgv.MultiSelect = false;
            this._signalsDgv.Name = "_signalsDgv";
            this._signalsDgv.RowHeadersVisible = false;
            this._signalsDgv.Size = new System.Drawing.Size(500, 400);
            this._signalsDgv.TabIndex = 0;
            this._signalsDgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellEndEdit);
            // 
            // _defaultColumn
            // 
            this._defaultColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._defaultColumn.FillWeight = 100F;
            this._defaultColumn.HeaderText = "Сигнал по умолчанию";
            this._defaultColumn.Name = "_defaultColumn";
            this._defaultColumn.ReadOnly = true;
            this._defaultColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _deviceColumn
            // 
            this._deviceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._deviceColumn.FillWeight = 100F;
            this._deviceColumn.HeaderText = "Сигнал в устройстве";
            this._deviceColumn.Name = "_deviceColumn";
            this._deviceColumn.ReadOnly = true;
            this._deviceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _userColumn
            // 
            this._userColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._userColumn.FillWeight = 100F;
            this._userColumn.HeaderText = "Подпись пользователя";
            this._userColumn.Name = "_userColumn";
            this._userColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SignaturesSignalsConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._signalsDgv);
            this.Name = "SignaturesSignalsConfigControl";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this._signalsDgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView _signalsDgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn _defaultColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _deviceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _userColumn;
    }
}
