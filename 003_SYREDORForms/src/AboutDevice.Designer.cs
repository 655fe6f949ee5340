namespace SYREDOR.Forms
{
    partial class AboutDevice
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
            this._numberLabel = new System.Windows.Forms.Label();
            this._numberValueLabel = new System.Windows.Forms.Label();
            this._nameLabel = new System.Windows.Forms.Label();
            this._nameValueLabel = new System.Windows.Forms.Label();
            this._versionLabel = new System.Windows.Forms.Label();
            this._versionValueLabel = new System.Windows.Forms.Label();
            this._plantLabel = new System.Windows.Forms.Label();
            this._plantValueLabel = new System.Windows.Forms.Label();
            this._arcSensorLabel = new System.Windows.Forms.Label();
            this._arcSensorValueLabel = new System.Windows.Forms.Label();
            this._graphicEditorLabel = new System.Windows.Forms.Label();
            this._graphicEditorValueLabel = new System.Windows.Forms.Label();
            this._connectionPortLabel = new System.Windows.Forms.Label();
            this._connectionPortValueLabel = new System.Windows.Forms.Label();
            this._linkTypeLabel = new System.Windows.Forms.Label();
            this._linkTypeValueLabel = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _numberLabel
            // 
            this._numberLabel.AutoSize = true;
            this._numberLabel.Location = new System.Drawing.Point(12, 15);
            this._numberLabel.Name = "_numberLabel";
            this._numberLabel.Size = new System.Drawing.Size(106, 13);
            this._numberLabel.TabIndex = 0;
            this._numberLabel.Text = "Номер устройства:";
            // 
            // _numberValueLabel
            // 
            this._numberValueLabel.AutoSize = true;
            this._numberValueLabel.Location = new System.Drawing.Point(160, 15);
            this._numberValueLabel.Name = "_numberValueLabel";
            this._numberValueLabel.Size = new System.Drawing.Size(10, 13);
            this._numberValueLabel.TabIndex = 1;
            this._numberValueLabel.Text = "-";
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new System.Drawing.Point(12, 40);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(70, 13);
            this._nameLabel.TabIndex = 2;
            this._nameLabel.Text = "Устройство:";
            // 
            // _nameValueLabel
            // 
            this._nameValueLabel.AutoSize = true;
            this._nameValueLabel.Location = new System.Drawing.Point(160, 40);
            this._nameValueLabel.Name = "_nameValueLabel";
            this._nameValueLabel.Size = new System.Drawing.Size(10, 13);
            this._nameValueLabel.TabIndex = 3;
            this._nameValueLabel.Text = "-";
            // 
            // _versionLabel
            // 
            this._versionLabel.AutoSize = true;
            this._versionLabel.Location = new System.Drawing.Point(12, 65);
            this._versionLabel.Name = "_versionLabel";
            this._versionLabel.Size = new System.Drawing.Size(46, 13);
            this._versionLabel.TabIndex = 4;
            this._versionLabel.Text = "Версия:";
            // 
            // _versionValueLabel
            // 
            this._versionValueLabel.AutoSize = true;
            this._versionValueLabel.Location = new System.Drawing.Point(160, 65);
            this._versionValueLabel.Name = "_versionValueLabel";
            this._versionValueLabel.Size = new System.Drawing.Size(10, 13);
            this._versionValueLabel.TabIndex = 5;
            this._versionValueLabel.Text = "-";
            // 
            // _plantLabel
            // 
            this._plantLabel.AutoSize = true;
            this._plantLabel.Location = new System.Drawing.Point(12, 90);
            this._plantLabel.Name = "_plantLabel";
            this._plantLabel.Size = new System.Drawing.Size(70, 13);
            this._plantLabel.TabIndex = 6;
            this._plantLabel.Text = "Исполнение:";
            // 
            // _plantValueLabel
            // 
            this._plantValueLabel.AutoSize = true;
            this._plantValueLabel.Location = new System.Drawing.Point(160, 90);
            this._plantValueLabel.Name = "_plantValueLabel";
            this._plantValueLabel.Size = new System.Drawing.Size(10, 13);
            this._plantValueLabel.TabIndex = 7;
            this._plantValueLabel.Text = "-";
            // 
            // _arcSensorLabel
            // 
            this._arcSensorLabel.AutoSize = true;
            this._arcSensorLabel.Location = new System.Drawing.Point(12, 115);
            this._arcSensorLabel.Name = "_arcSensorLabel";
            this._arcSensorLabel.Size = new System.Drawing.Size(76, 13);
            this._arcSensorLabel.TabIndex = 8;
            this._arcSensorLabel.Text = "Датчик дуги:";
            // 
            // _arcSensorValueLabel
            // 
            this._arcSensorValueLabel.AutoSize = true;
            this._arcSensorValueLabel.Location = new System.Drawing.Point(160, 115);
            this._arcSensorValueLabel.Name = "_arcSensorValueLabel";
            this._arcSensorValueLabel.Size = new System.Drawing.Size(10, 13);
            this._arcSensorValueLabel.TabIndex = 9;
            this._arcSensorValueLabel.Text = "-";
            // 
            // _graphicEditorLabel
            // 
            this._graphicEditorLabel.AutoSize = true;
            this._graphicEditorLabel.Location = new System.Drawing.Point(12, 140);
            this._graphicEditorLabel.Name = "_graphicEditorLabel";
            this._graphicEditorLabel.Size = new System.Drawing.Size(130, 13);
            this._graphicEditorLabel.TabIndex = 10;
            this._graphicEditorLabel.Text = "Графический редактор:";
            // 
            // _graphicEditorValueLabel
            // 
            this._graphicEditorValueLabel.AutoSize = true;
            this._graphicEditorValueLabel.Location = new System.Drawing.Point(160, 140);
            this._graphicEditorValueLabel.Name = "_graphicEditorValueLabel";
            this._graphicEditorValueLabel.Size = new System.Drawing.Size(10, 13);
            this._graphicEditorValueLabel.TabIndex = 11;
            this._graphicEditorValueLabel.Text = "-";
            // 
            // _connectionPortLabel
            // 
            this._connectionPortLabel.AutoSize = true;
            this._connectionPortLabel.Location = new System.Drawing.Point(12, 165);
            this._connectionPortLabel.Name = "_connectionPortLabel";
            this._connectionPortLabel.Size = new System.Drawing.Size(106, 13);
            this._connectionPortLabel.TabIndex = 12;
            this._connectionPortLabel.Text = "Порт подключения:";
            // 
            // _connectionPortValueLabel
            // 
            this._connectionPortValueLabel.AutoSize = true;
            this._connectionPortValueLabel.Location = new System.Drawing.Point(160, 165);
            this._connectionPortValueLabel.Name = "_connectionPortValueLabel";
            this._connectionPortValueLabel.Size = new System.Drawing.Size(10, 13);
            this._connectionPortValueLabel.TabIndex = 13;
            this._connectionPortValueLabel.Text = "-";
            // 
            // _linkTypeLabel
            // 
            this._linkTypeLabel.AutoSize = true;
            this._linkTypeLabel.Location = new System.Drawing.Point(12, 190);
            this._linkTypeLabel.Name = "_linkTypeLabel";
            this._linkTypeLabel.Size = new System.Drawing.Size(64, 13);
            this._linkTypeLabel.TabIndex = 14;
            this._linkTypeLabel.Text = "Тип связи:";
            // 
            // _linkTypeValueLabel
            // 
            this._linkTypeValueLabel.AutoSize = true;
            this._linkTypeValueLabel.Location = new System.Drawing.Point(160, 190);
            this._linkTypeValueLabel.Name = "_linkTypeValueLabel";
            this._linkTypeValueLabel.Size = new System.Drawing.Size(10, 13);
            this._linkTypeValueLabel.TabIndex = 15;
            this._linkTypeValueLabel.Text = "-";
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(253, 220);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 16;
            this._okButton.Text = "ОК";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // AboutDevice
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._okButton;
            this.ClientSize = new System.Drawing.Size(340, 255);
            this.Controls.Add(this._numberLabel);
            this.Controls.Add(this._numberValueLabel);
            this.Controls.Add(this._nameLabel);
            this.Controls.Add(this._nameValueLabel);
            this.Controls.Add(this._versionLabel);
            this.Controls.Add(this._versionValueLabel);
            this.Controls.Add(this._plantLabel);
            this.Controls.Add(this._plantValueLabel);
            this.Controls.Add(this._arcSensorLabel);
            this.Controls.Add(this._arcSensorValueLabel);
            this.Controls.Add(this._graphicEditorLabel);
            this.Controls.Add(this._graphicEditorValueLabel);
            this.Controls.Add(this._connectionPortLabel);
            this.Controls.Add(this._connectionPortValueLabel);
            this.Controls.Add(this._linkTypeLabel);
            this.Controls.Add(this._linkTypeValueLabel);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDevice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Информация об устройстве";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _numberLabel;
        private System.Windows.Forms.Label _numberValueLabel;
        private System.Windows.Forms.Label _nameLabel;
        private System.Windows.Forms.Label _nameValueLabel;
        private System.Windows.Forms.Label _versionLabel;
        private System.Windows.Forms.Label _versionValueLabel;
        private System.Windows.Forms.Label _plantLabel;
        private System.Windows.Forms.Label _plantValueLabel;
        private System.Windows.Forms.Label _arcSensorLabel;
        private System.Windows.Forms.Label _arcSensorValueLabel;
        private System.Windows.Forms.Label _graphicEditorLabel;
        private System.Windows.Forms.Label _graphicEditorValueLabel;
        private System.Windows.Forms.Label _connectionPortLabel;
        private System.Windows.Forms.Label _connectionPortValueLabel;
        private System.Windows.Forms.Label _linkTypeLabel;
        private System.Windows.Forms.Label _linkTypeValueLabel;
        private System.Windows.Forms.Button _okButton;
    }
}
