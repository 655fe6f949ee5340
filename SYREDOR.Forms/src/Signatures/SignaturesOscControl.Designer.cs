namespace SYREDOR.Forms
{
    partial class SignaturesOscControl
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
            this._oscDgv = new System.Windows.Forms.DataGridView();
            this._signalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._defaultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._deviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._userColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._oscDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // _oscDgv
            // 
            this._oscDgv.AllowUserToAddRows = false;
            this._oscDgv.AllowUserToDeleteRows = false;
            this._oscDgv.AllowUserToResizeRows = false;
            this._oscDgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._oscDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._oscDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._signalColumn,
            this._defaultColumn,
            this._deviceColumn,
            this._userColumn});
            this._oscDgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this._oscDgv.Location = new System.Drawing.Point(0, 0);
            this._oscDgv.MultiSelect = false;
            this._oscDgv.Name = "_oscDgv";
            this._oscDgv.RowHeadersVisible = false;
            this._oscDgv.Size = new System.Drawing.Size(500, 400);
            this._oscDgv.TabIndex = 0;
            // 
            // _signalColumn
            // 
            this._signalColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._signalColumn.FillWeight = 40F;
            this._signalColumn.HeaderText = "Сигнал";
            this._signalColumn.Name = "_signalColumn";
            this._signalColumn.ReadOnly = true;
            this._signalColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _defaultColumn
            // 
            this._defaultColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._defaultColumn.FillWeight = 100F;
            this._defaultColumn.HeaderText = "Подпись по умолчанию";
            this._defaultColumn.Name = "_defaultColumn";
            this._defaultColumn.ReadOnly = true;
            this._defaultColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _deviceColumn
            // 
            this._deviceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._deviceColumn.FillWeight = 100F;
            this._deviceColumn.HeaderText = "Подпись в устройстве";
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
            // SignaturesOscControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._oscDgv);
            this.Name = "SignaturesOscControl";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this._oscDgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView _oscDgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn _signalColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _defaultColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _deviceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _userColumn;
    }
}
