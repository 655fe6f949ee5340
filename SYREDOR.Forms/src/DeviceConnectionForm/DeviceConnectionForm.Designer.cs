namespace SYREDOR.Forms.DeviceConnectionForm
{
    partial class DeviceConnectionForm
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
            this._deviceNumberLabel = new System.Windows.Forms.Label();
            this._deviceNumberComboBox = new System.Windows.Forms.ComboBox();
            this._connectionModeCheckBox = new System.Windows.Forms.CheckBox();
            this._connectionGroupBox = new System.Windows.Forms.GroupBox();
            this._linkTypeLabel = new System.Windows.Forms.Label();
            this._linkTypeComboBox = new System.Windows.Forms.ComboBox();
            this._portLabel = new System.Windows.Forms.Label();
            this._portComboBox = new System.Windows.Forms.ComboBox();
            this._baudeRateComboBox = new System.Windows.Forms.ComboBox();
            this._ipLabel = new System.Windows.Forms.Label();
            this._ipTextBox = new System.Windows.Forms.TextBox();
            this._tcpPortLabel = new System.Windows.Forms.Label();
            this._tcpPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._timeoutLabel = new System.Windows.Forms.Label();
            this._timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._connectionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tcpPortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeoutNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // _deviceNumberLabel
            // 
            this._deviceNumberLabel.AutoSize = true;
            this._deviceNumberLabel.Location = new System.Drawing.Point(12, 15);
            this._deviceNumberLabel.Name = "_deviceNumberLabel";
            this._deviceNumberLabel.Size = new System.Drawing.Size(98, 13);
            this._deviceNumberLabel.TabIndex = 0;
            this._deviceNumberLabel.Text = "Номер устройства:";
            // 
            // _deviceNumberComboBox
            // 
            this._deviceNumberComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._deviceNumberComboBox.FormattingEnabled = true;
            this._deviceNumberComboBox.Location = new System.Drawing.Point(160, 12);
            this._deviceNumberComboBox.MaxDropDownItems = 16;
            this._deviceNumberComboBox.Name = "_deviceNumberComboBox";
            this._deviceNumberComboBox.Size = new System.Drawing.Size(158, 21);
            this._deviceNumberComboBox.TabIndex = 1;
            // 
            // _connectionModeCheckBox
            // 
            this._connectionModeCheckBox.AutoSize = true;
            this._connectionModeCheckBox.Location = new System.Drawing.Point(15, 43);
            this._connectionModeCheckBox.Name = "_connectionModeCheckBox";
            this._connectionModeCheckBox.Size = new System.Drawing.Size(163, 17);
            this._connectionModeCheckBox.TabIndex = 2;
            this._connectionModeCheckBox.Text = "Подключиться к устройству";
            this._connectionModeCheckBox.UseVisualStyleBackColor = true;
            this._connectionModeCheckBox.CheckedChanged += new System.EventHandler(this.OnConnectionModeCheckedChanged);
            // 
            // _connectionGroupBox
            // 
            this._connectionGroupBox.Controls.Add(this._linkTypeLabel);
            this._connectionGroupBox.Controls.Add(this._linkTypeComboBox);
            this._connectionGroupBox.Controls.Add(this._portLabel);
            this._connectionGroupBox.Controls.Add(this._portComboBox);
            this._connectionGroupBox.Controls.Add(this._baudeRateComboBox);
            this._connectionGroupBox.Controls.Add(this._ipLabel);
            this._connectionGroupBox.Controls.Add(this._ipTextBox);
            this._connectionGroupBox.Controls.Add(this._tcpPortLabel);
            this._connectionGroupBox.Controls.Add(this._tcpPortNumericUpDown);
            this._connectionGroupBox.Controls.Add(this._timeoutLabel);
            this._connectionGroupBox.Controls.Add(this._timeoutNumericUpDown);
            this._connectionGroupBox.Location = new System.Drawing.Point(12, 68);
            this._connectionGroupBox.Name = "_connectionGroupBox";
            this._connectionGroupBox.Size = new System.Drawing.Size(306, 175);
            this._connectionGroupBox.TabIndex = 3;
            this._connectionGroupBox.TabStop = false;
            this._connectionGroupBox.Text = "Параметры связи";
            // 
            // _linkTypeLabel
            // 
            this._linkTypeLabel.AutoSize = true;
            this._linkTypeLabel.Location = new System.Drawing.Point(10, 25);
            this._linkTypeLabel.Name = "_linkTypeLabel";
            this._linkTypeLabel.Size = new System.Drawing.Size(61, 13);
            this._linkTypeLabel.TabIndex = 0;
            this._linkTypeLabel.Text = "Тип связи:";
            // 
            // _linkTypeComboBox
            // 
            this._linkTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._linkTypeComboBox.FormattingEnabled = true;
            this._linkTypeComboBox.Items.AddRange(new object[] {
            "RTU (COM-порт)",
            "Modbus TCP",
            "RTU поверх TCP"});
            this._linkTypeComboBox.Location = new System.Drawing.Point(148, 22);
            this._linkTypeComboBox.Name = "_linkTypeComboBox";
            this._linkTypeComboBox.Size = new System.Drawing.Size(148, 21);
            this._linkTypeComboBox.TabIndex = 1;
            this._linkTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnLinkTypeSelectedIndexChanged);
            // 
            // _portLabel
            // 
            this._portLabel.AutoSize = true;
            this._portLabel.Location = new System.Drawing.Point(10, 55);
            this._portLabel.Name = "_portLabel";
            this._portLabel.Size = new System.Drawing.Size(58, 13);
            this._portLabel.TabIndex = 2;
            this._portLabel.Text = "COM-порт, скорость:";
            // 
            // _portComboBox
            // 
            this._portComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._portComboBox.FormattingEnabled = true;
            this._portComboBox.Location = new System.Drawing.Point(148, 52);
            this._portComboBox.Name = "_portComboBox";
            this._portComboBox.Size = new System.Drawing.Size(70, 21);
            this._portComboBox.TabIndex = 3;
            // 
            // _baudeRateComboBox
            // 
            this._baudeRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._baudeRateComboBox.FormattingEnabled = true;
            this._baudeRateComboBox.Items.AddRange(new object[] {
            9600,
            19200,
            38400,
            57600,
            115200,
            230400,
            460800,
            921600});
            this._baudeRateComboBox.Location = new System.Drawing.Point(222, 52);
            this._baudeRateComboBox.Name = "_baudeRateComboBox";
            this._baudeRateComboBox.Size = new System.Drawing.Size(74, 21);
            this._baudeRateComboBox.TabIndex = 3;
            // 
            // _ipLabel
            // 
            this._ipLabel.AutoSize = true;
            this._ipLabel.Location = new System.Drawing.Point(10, 85);
            this._ipLabel.Name = "_ipLabel";
            this._ipLabel.Size = new System.Drawing.Size(53, 13);
            this._ipLabel.TabIndex = 4;
            this._ipLabel.Text = "IP-адрес:";
            // 
            // _ipTextBox
            // 
            this._ipTextBox.Location = new System.Drawing.Point(148, 82);
            this._ipTextBox.Name = "_ipTextBox";
            this._ipTextBox.Size = new System.Drawing.Size(148, 20);
            this._ipTextBox.TabIndex = 5;
            this._ipTextBox.Text = "127.0.0.1";
            // 
            // _tcpPortLabel
            // 
            this._tcpPortLabel.AutoSize = true;
            this._tcpPortLabel.Location = new System.Drawing.Point(10, 115);
            this._tcpPortLabel.Name = "_tcpPortLabel";
            this._tcpPortLabel.Size = new System.Drawing.Size(56, 13);
            this._tcpPortLabel.TabIndex = 6;
            this._tcpPortLabel.Text = "TCP-порт:";
            // 
            // _tcpPortNumericUpDown
            // 
            this._tcpPortNumericUpDown.Location = new System.Drawing.Point(148, 113);
            this._tcpPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._tcpPortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._tcpPortNumericUpDown.Name = "_tcpPortNumericUpDown";
            this._tcpPortNumericUpDown.Size = new System.Drawing.Size(148, 20);
            this._tcpPortNumericUpDown.TabIndex = 7;
            this._tcpPortNumericUpDown.Value = new decimal(new int[] {
            502,
            0,
            0,
            0});
            // 
            // _timeoutLabel
            // 
            this._timeoutLabel.AutoSize = true;
            this._timeoutLabel.Location = new System.Drawing.Point(10, 145);
            this._timeoutLabel.Name = "_timeoutLabel";
            this._timeoutLabel.Size = new System.Drawing.Size(108, 13);
            this._timeoutLabel.TabIndex = 8;
            this._timeoutLabel.Text = "Таймаут ответа, мс:";
            // 
            // _timeoutNumericUpDown
            // 
            this._timeoutNumericUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._timeoutNumericUpDown.Location = new System.Drawing.Point(148, 143);
            this._timeoutNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._timeoutNumericUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._timeoutNumericUpDown.Name = "_timeoutNumericUpDown";
            this._timeoutNumericUpDown.Size = new System.Drawing.Size(148, 20);
            this._timeoutNumericUpDown.TabIndex = 9;
            this._timeoutNumericUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(162, 255);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 4;
            this._okButton.Text = "ОК";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(243, 255);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 5;
            this._cancelButton.Text = "Отмена";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // DeviceConnectionForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(330, 290);
            this.Controls.Add(this._deviceNumberLabel);
            this.Controls.Add(this._deviceNumberComboBox);
            this.Controls.Add(this._connectionModeCheckBox);
            this.Controls.Add(this._connectionGroupBox);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceConnectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Подключение устройства";
            this._connectionGroupBox.ResumeLayout(false);
            this._connectionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tcpPortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timeoutNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _deviceNumberLabel;
        private System.Windows.Forms.ComboBox _deviceNumberComboBox;
        private System.Windows.Forms.CheckBox _connectionModeCheckBox;
        private System.Windows.Forms.GroupBox _connectionGroupBox;
        private System.Windows.Forms.Label _linkTypeLabel;
        private System.Windows.Forms.ComboBox _linkTypeComboBox;
        private System.Windows.Forms.Label _portLabel;
        private System.Windows.Forms.ComboBox _portComboBox;
        private System.Windows.Forms.ComboBox _baudeRateComboBox;
        private System.Windows.Forms.Label _ipLabel;
        private System.Windows.Forms.TextBox _ipTextBox;
        private System.Windows.Forms.Label _tcpPortLabel;
        private System.Windows.Forms.NumericUpDown _tcpPortNumericUpDown;
        private System.Windows.Forms.Label _timeoutLabel;
        private System.Windows.Forms.NumericUpDown _timeoutNumericUpDown;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
