namespace SYREDOR.MR5.v50.Measuring
{
    partial class MeasuringFormV50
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
            this.components = new System.ComponentModel.Container();
            this._groupCaptionLabel = new System.Windows.Forms.Label();
            this._setpointLabel = new System.Windows.Forms.Label();
            this._readTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _groupCaptionLabel
            // 
            this._groupCaptionLabel.AutoSize = true;
            this._groupCaptionLabel.Location = new System.Drawing.Point(12, 15);
            this._groupCaptionLabel.Name = "_groupCaptionLabel";
            this._groupCaptionLabel.Text = "Группа уставок:";
            // 
            // _setpointLabel
            // 
            this._setpointLabel.AutoSize = true;
            this._setpointLabel.Location = new System.Drawing.Point(120, 15);
            this._setpointLabel.Name = "_setpointLabel";
            this._setpointLabel.Text = "...";
            // 
            // _readTimer
            // 
            this._readTimer.Interval = 1000;
            this._readTimer.Tick += new System.EventHandler(this._readTimer_Tick);
            // 
            // MeasuringFormV50
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 45);
            this.Controls.Add(this._groupCaptionLabel);
            this.Controls.Add(this._setpointLabel);
            this.Name = "MeasuringFormV50";
            this.Text = "Измерения";
            this.Load += new System.EventHandler(this.MeasuringFormV50_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _groupCaptionLabel;
        private System.Windows.Forms.Label _setpointLabel;
        private System.Windows.Forms.Timer _readTimer;
    }
}
