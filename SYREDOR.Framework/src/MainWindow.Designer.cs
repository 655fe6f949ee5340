namespace SYREDOR.Framework
{
    partial class MainWindow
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
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._addDeviceButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._connectButton = new System.Windows.Forms.ToolStripButton();
            this._universalDeviceButton = new System.Windows.Forms.ToolStripButton();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._projectTree = new System.Windows.Forms.TreeView();
            this._messageList = new System.Windows.Forms.ListBox();
            this._toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addDeviceButton,
            this._connectButton,
            this._universalDeviceButton});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(800, 25);
            this._toolStrip.TabIndex = 0;
            // 
            // _addDeviceButton
            // 
            this._addDeviceButton.Name = "_addDeviceButton";
            this._addDeviceButton.Size = new System.Drawing.Size(140, 22);
            this._addDeviceButton.Text = "Добавить устройство";
            // 
            // _connectButton
            // 
            this._connectButton.Name = "_connectButton";
            this._connectButton.Size = new System.Drawing.Size(75, 22);
            this._connectButton.Text = "Подключить";
            this._connectButton.Click += new System.EventHandler(this._connectButton_Click);
            // 
            // _universalDeviceButton
            // 
            this._universalDeviceButton.Name = "_universalDeviceButton";
            this._universalDeviceButton.Size = new System.Drawing.Size(160, 22);
            this._universalDeviceButton.Text = "Универсальное устройство";
            this._universalDeviceButton.Click += new System.EventHandler(SYREDOR.Framework.BusinessLogic.MenuManager.SetClick);
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 25);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._projectTree);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._messageList);
            this._splitContainer.Size = new System.Drawing.Size(800, 525);
            this._splitContainer.SplitterDistance = 380;
            this._splitContainer.TabIndex = 1;
            // 
            // _projectTree
            // 
            this._projectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._projectTree.Location = new System.Drawing.Point(0, 0);
            this._projectTree.Name = "_projectTree";
            this._projectTree.Size = new System.Drawing.Size(800, 380);
            this._projectTree.TabIndex = 0;
            this._projectTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._projectTree_NodeMouseClick);
            this._projectTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._projectTree_NodeMouseDoubleClick);
            // 
            // _messageList
            // 
            this._messageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._messageList.Location = new System.Drawing.Point(0, 0);
            this._messageList.Name = "_messageList";
            this._messageList.Size = new System.Drawing.Size(800, 141);
            this._messageList.TabIndex = 0;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 550);
            this.Controls.Add(this._splitContainer);
            this.Controls.Add(this._toolStrip);
            this.Name = "MainWindow";
            this.Text = "SYREDOR";
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripDropDownButton _addDeviceButton;
        private System.Windows.Forms.ToolStripButton _connectButton;
        private System.Windows.Forms.ToolStripButton _universalDeviceButton;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private System.Windows.Forms.TreeView _projectTree;
        private System.Windows.Forms.ListBox _messageList;
    }
}
