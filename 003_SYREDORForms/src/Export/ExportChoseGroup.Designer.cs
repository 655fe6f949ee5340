namespace SYREDOR.Forms.Export
{
    partial class ExportChoseGroup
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._allRadioButton = new System.Windows.Forms.RadioButton();
            this._group1RadioButton = new System.Windows.Forms.RadioButton();
            this._group2RadioButton = new System.Windows.Forms.RadioButton();
            this._group3RadioButton = new System.Windows.Forms.RadioButton();
            this._group4RadioButton = new System.Windows.Forms.RadioButton();
            this._group5RadioButton = new System.Windows.Forms.RadioButton();
            this._group6RadioButton = new System.Windows.Forms.RadioButton();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._allRadioButton);
            this._groupBox.Controls.Add(this._group1RadioButton);
            this._groupBox.Controls.Add(this._group2RadioButton);
            this._groupBox.Controls.Add(this._group3RadioButton);
            this._groupBox.Controls.Add(this._group4RadioButton);
            this._groupBox.Controls.Add(this._group5RadioButton);
            this._groupBox.Controls.Add(this._group6RadioButton);
            this._groupBox.Location = new System.Drawing.Point(12, 12);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(200, 185);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Группы уставок";
            // 
            // _allRadioButton
            // 
            this._allRadioButton.AutoSize = true;
            this._allRadioButton.Checked = true;
            this._allRadioButton.Location = new System.Drawing.Point(12, 19);
            this._allRadioButton.Name = "_allRadioButton";
            this._allRadioButton.Size = new System.Drawing.Size(120, 17);
            this._allRadioButton.TabIndex = 0;
            this._allRadioButton.TabStop = true;
            this._allRadioButton.Text = "Все группы";
            this._allRadioButton.UseVisualStyleBackColor = true;
            // 
            // _group1RadioButton
            // 
            this._group1RadioButton.AutoSize = true;
            this._group1RadioButton.Location = new System.Drawing.Point(12, 42);
            this._group1RadioButton.Name = "_group1RadioButton";
            this._group1RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group1RadioButton.TabIndex = 1;
            this._group1RadioButton.Text = "Группа 1";
            this._group1RadioButton.UseVisualStyleBackColor = true;
            // 
            // _group2RadioButton
            // 
            this._group2RadioButton.AutoSize = true;
            this._group2RadioButton.Location = new System.Drawing.Point(12, 65);
            this._group2RadioButton.Name = "_group2RadioButton";
            this._group2RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group2RadioButton.TabIndex = 2;
            this._group2RadioButton.Text = "Группа 2";
            this._group2RadioButton.UseVisualStyleBackColor = true;
            // 
            // _group3RadioButton
            // 
            this._group3RadioButton.AutoSize = true;
            this._group3RadioButton.Location = new System.Drawing.Point(12, 88);
            this._group3RadioButton.Name = "_group3RadioButton";
            this._group3RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group3RadioButton.TabIndex = 3;
            this._group3RadioButton.Text = "Группа 3";
            this._group3RadioButton.UseVisualStyleBackColor = true;
            // 
            // _group4RadioButton
            // 
            this._group4RadioButton.AutoSize = true;
            this._group4RadioButton.Location = new System.Drawing.Point(12, 111);
            this._group4RadioButton.Name = "_group4RadioButton";
            this._group4RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group4RadioButton.TabIndex = 4;
            this._group4RadioButton.Text = "Группа 4";
            this._group4RadioButton.UseVisualStyleBackColor = true;
            // 
            // _group5RadioButton
            // 
            this._group5RadioButton.AutoSize = true;
            this._group5RadioButton.Location = new System.Drawing.Point(12, 134);
            this._group5RadioButton.Name = "_group5RadioButton";
            this._group5RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group5RadioButton.TabIndex = 5;
            this._group5RadioButton.Text = "Группа 5";
            this._group5RadioButton.UseVisualStyleBackColor = true;
            // 
            // _group6RadioButton
            // 
            this._group6RadioButton.AutoSize = true;
            this._group6RadioButton.Location = new System.Drawing.Point(12, 157);
            this._group6RadioButton.Name = "_group6RadioButton";
            this._group6RadioButton.Size = new System.Drawing.Size(120, 17);
            this._group6RadioButton.TabIndex = 6;
            this._group6RadioButton.Text = "Группа 6";
            this._group6RadioButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(56, 207);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "ОК";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(137, 207);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Отмена";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // ExportChoseGroup
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(224, 242);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportChoseGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Экспорт уставок в HTML";
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.RadioButton _allRadioButton;
        private System.Windows.Forms.RadioButton _group1RadioButton;
        private System.Windows.Forms.RadioButton _group2RadioButton;
        private System.Windows.Forms.RadioButton _group3RadioButton;
        private System.Windows.Forms.RadioButton _group4RadioButton;
        private System.Windows.Forms.RadioButton _group5RadioButton;
        private System.Windows.Forms.RadioButton _group6RadioButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
