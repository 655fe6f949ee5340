namespace SYREDOR.Forms
{
    partial class ChoiseDeviceNameAndType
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
            this._nameLabel = new System.Windows.Forms.Label();
            this._nameComboBox = new System.Windows.Forms.ComboBox();
            this._versionLabel = new System.Windows.Forms.Label();
            this._versionComboBox = new System.Windows.Forms.ComboBox();
            this._plantLabel = new System.Windows.Forms.Label();
            this._plantTextBox = new System.Windows.Forms.TextBox();
            this._arcSensorCheckBox = new System.Windows.Forms.CheckBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new System.Drawing.Point(12, 15);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(69, 13);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Устройство:";
            // 
            // _nameComboBox
            // 
            this._nameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._nameComboBox.FormattingEnabled = true;
            this._nameComboBox.Items.AddRange(new object[] {
            "Контроль РЗА",
            "MR741",
            "MR761",
            "MR762",
            "MR771",
            "MR761OBR"});
            this._nameComboBox.Location = new System.Drawing.Point(110, 12);
            this._nameComboBox.Name = "_nameComboBox";
            this._nameComboBox.Size = new System.Drawing.Size(170, 21);
            this._nameComboBox.TabIndex = 1;
            this._nameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnNameSelectedIndexChanged);
            // 
            // _versionLabel
            // 
            this._versionLabel.AutoSize = true;
            this._versionLabel.Location = new System.Drawing.Point(12, 45);
            this._versionLabel.Name = "_versionLabel";
            this._versionLabel.Size = new System.Drawing.Size(47, 13);
            this._versionLabel.TabIndex = 2;
            this._versionLabel.Text = "Версия:";
            // 
            // _versionComboBox
            // 
            this._versionComboBox.FormattingEnabled = true;
            this._versionComboBox.Location = new System.Drawing.Point(110, 42);
            this._versionComboBox.Name = "_versionComboBox";
            this._versionComboBox.Size = new System.Drawing.Size(170, 21);
            this._versionComboBox.TabIndex = 3;
            // 
            // _plantLabel
            // 
            this._plantLabel.AutoSize = true;
            this._plantLabel.Location = new System.Drawing.Point(12, 75);
            this._plantLabel.Name = "_plantLabel";
            this._plantLabel.Size = new System.Drawing.Size(71, 13);
            this._plantLabel.TabIndex = 4;
            this._plantLabel.Text = "Исполнение:";
            // 
            // _plantTextBox
            // 
            this._plantTextBox.Location = new System.Drawing.Point(110, 72);
            this._plantTextBox.Name = "_plantTextBox";
            this._plantTextBox.Size = new System.Drawing.Size(170, 20);
            this._plantTextBox.TabIndex = 5;
            this._plantTextBox.Text = "T8N4D40R35";
            // 
            // _arcSensorCheckBox
            // 
            this._arcSensorCheckBox.AutoSize = true;
            this._arcSensorCheckBox.Location = new System.Drawing.Point(110, 100);
            this._arcSensorCheckBox.Name = "_arcSensorCheckBox";
            this._arcSensorCheckBox.Size = new System.Drawing.Size(108, 17);
            this._arcSensorCheckBox.TabIndex = 6;
            this._arcSensorCheckBox.Text = "С датчиком дуги";
            this._arcSensorCheckBox.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(124, 135);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 7;
            this._okButton.Text = "ОК";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(205, 135);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 8;
            this._cancelButton.Text = "Отмена";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // ChoiseDeviceNameAndType
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(292, 170);
            this.Controls.Add(this._nameLabel);
            this.Controls.Add(this._nameComboBox);
            this.Controls.Add(this._versionLabel);
            this.Controls.Add(this._versionComboBox);
            this.Controls.Add(this._plantLabel);
            this.Controls.Add(this._plantTextBox);
            this.Controls.Add(this._arcSensorCheckBox);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoiseDeviceNameAndType";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выбор устройства";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.ComboBox _nameComboBox;
        private System.Windows.Forms.Label _versionLabel;
        private System.Windows.Forms.ComboBox _versionComboBox;
        private System.Windows.Forms.Label _plantLabel;
        private System.Windows.Forms.TextBox _plantTextBox;
        private System.Windows.Forms.CheckBox _arcSensorCheckBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
