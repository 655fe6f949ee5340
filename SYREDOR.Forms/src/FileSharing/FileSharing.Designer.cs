namespace SYREDOR.Forms.FileSharing
{
    partial class FileSharing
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._deviceFileLabel = new System.Windows.Forms.Label();
            this._deviceFileTextBox = new System.Windows.Forms.TextBox();
            this._localFileLabel = new System.Windows.Forms.Label();
            this._localFileTextBox = new System.Windows.Forms.TextBox();
            this._browseButton = new System.Windows.Forms.Button();
            this._buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._readButton = new System.Windows.Forms.Button();
            this._writeButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._statusLabel = new System.Windows.Forms.Label();
            this._buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _deviceFileLabel
            // 
            this._deviceFileLabel.AutoSize = true;
            this._deviceFileLabel.Location = new System.Drawing.Point(12, 15);
            this._deviceFileLabel.Name = "_deviceFileLabel";
            this._deviceFileLabel.Text = "Файл в устройстве:";
            // 
            // _deviceFileTextBox
            // 
            this._deviceFileTextBox.Location = new System.Drawing.Point(140, 12);
            this._deviceFileTextBox.Name = "_deviceFileTextBox";
            this._deviceFileTextBox.Size = new System.Drawing.Size(250, 20);
            this._deviceFileTextBox.TabIndex = 0;
            // 
            // _localFileLabel
            // 
            this._localFileLabel.AutoSize = true;
            this._localFileLabel.Location = new System.Drawing.Point(12, 44);
            this._localFileLabel.Name = "_localFileLabel";
            this._localFileLabel.Text = "Файл на диске:";
            // 
            // _localFileTextBox
            // 
            this._localFileTextBox.Location = new System.Drawing.Point(140, 41);
            this._localFileTextBox.Name = "_localFileTextBox";
            this._localFileTextBox.Size = new System.Drawing.Size(250, 20);
            this._localFileTextBox.TabIndex = 1;
            // 
            // _browseButton
            // 
            this._browseButton.Location = new System.Drawing.Point(396, 39);
            this._browseButton.Name = "_browseButton";
            this._browseButton.Size = new System.Drawing.Size(30, 23);
            this._browseButton.TabIndex = 2;
            this._browseButton.Text = "...";
            this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
            // 
            // _buttonsPanel
            // 
            this._buttonsPanel.Controls.Add(this._readButton);
            this._buttonsPanel.Controls.Add(this._writeButton);
            this._buttonsPanel.Controls.Add(this._deleteButton);
            this._buttonsPanel.Location = new System.Drawing.Point(12, 70);
            this._buttonsPanel.Name = "_buttonsPanel";
            this._buttonsPanel.Size = new System.Drawing.Size(414, 30);
            this._buttonsPanel.TabIndex = 3;
            // 
            // _readButton
            // 
            this._readButton.Name = "_readButton";
            this._readButton.Size = new System.Drawing.Size(130, 23);
            this._readButton.Text = "Прочитать";
            this._readButton.Click += new System.EventHandler(this._readButton_Click);
            // 
            // _writeButton
            // 
            this._writeButton.Name = "_writeButton";
            this._writeButton.Size = new System.Drawing.Size(130, 23);
            this._writeButton.Text = "Записать";
            this._writeButton.Click += new System.EventHandler(this._writeButton_Click);
            // 
            // _deleteButton
            // 
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(130, 23);
            this._deleteButton.Text = "Удалить";
            this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(12, 106);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(414, 16);
            // 
            // _statusLabel
            // 
            this._statusLabel.AutoSize = true;
            this._statusLabel.Location = new System.Drawing.Point(12, 130);
            this._statusLabel.Name = "_statusLabel";
            // 
            // FileSharing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 155);
            this.Controls.Add(this._deviceFileLabel);
            this.Controls.Add(this._deviceFileTextBox);
            this.Controls.Add(this._localFileLabel);
            this.Controls.Add(this._localFileTextBox);
            this.Controls.Add(this._browseButton);
            this.Controls.Add(this._buttonsPanel);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FileSharing";
            this.Text = "Работа с файлами";
            this._buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _deviceFileLabel;
        private System.Windows.Forms.TextBox _deviceFileTextBox;
        private System.Windows.Forms.Label _localFileLabel;
        private System.Windows.Forms.TextBox _localFileTextBox;
        private System.Windows.Forms.Button _browseButton;
        private System.Windows.Forms.FlowLayoutPanel _buttonsPanel;
        private System.Windows.Forms.Button _readButton;
        private System.Windows.Forms.Button _writeButton;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _statusLabel;
    }
}
