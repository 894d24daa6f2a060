namespace MT_IOA_Starter
{
    partial class ctrlSelComDTM
    {
        private void InitializeComponent()
        {
            this.lblInterface = new System.Windows.Forms.Label();
            this.cbInterface = new System.Windows.Forms.ComboBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.btBrowse = new System.Windows.Forms.Button();
            this.chkOpenUI = new System.Windows.Forms.CheckBox();
            this.chkTopologyScan = new System.Windows.Forms.CheckBox();
            this.btStart = new System.Windows.Forms.Button();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lblInterface
            // 
            this.lblInterface.Location = new System.Drawing.Point(8, 11);
            this.lblInterface.Name = "lblInterface";
            this.lblInterface.Size = new System.Drawing.Size(90, 16);
            this.lblInterface.TabIndex = 0;
            this.lblInterface.Text = "Interface";
            // 
            // cbInterface
            // 
            this.cbInterface.Location = new System.Drawing.Point(104, 8);
            this.cbInterface.Name = "cbInterface";
            this.cbInterface.Size = new System.Drawing.Size(300, 21);
            this.cbInterface.TabIndex = 1;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Location = new System.Drawing.Point(8, 39);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(90, 16);
            this.lblTemplate.TabIndex = 2;
            this.lblTemplate.Text = "Template";
            // 
            // txtTemplate
            // 
            this.txtTemplate.Location = new System.Drawing.Point(104, 36);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(266, 20);
            this.txtTemplate.TabIndex = 3;
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(376, 35);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(28, 22);
            this.btBrowse.TabIndex = 4;
            this.btBrowse.Text = "...";
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // chkOpenUI
            // 
            this.chkOpenUI.Location = new System.Drawing.Point(104, 62);
            this.chkOpenUI.Name = "chkOpenUI";
            this.chkOpenUI.Size = new System.Drawing.Size(300, 18);
            this.chkOpenUI.TabIndex = 5;
            this.chkOpenUI.Text = "Open the interface's window";
            // 
            // chkTopologyScan
            // 
            this.chkTopologyScan.Checked = true;
            this.chkTopologyScan.Location = new System.Drawing.Point(104, 84);
            this.chkTopologyScan.Name = "chkTopologyScan";
            this.chkTopologyScan.Size = new System.Drawing.Size(300, 18);
            this.chkTopologyScan.TabIndex = 6;
            this.chkTopologyScan.Text = "Open the topology scan";
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(324, 108);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(80, 22);
            this.btStart.TabIndex = 7;
            this.btStart.Text = "&Start";
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // lstLog
            // 
            this.lstLog.Location = new System.Drawing.Point(8, 136);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(396, 134);
            this.lstLog.TabIndex = 8;
            // 
            // ctrlSelComDTM
            // 
            this.Controls.Add(this.lblInterface);
            this.Controls.Add(this.cbInterface);
            this.Controls.Add(this.lblTemplate);
            this.Controls.Add(this.txtTemplate);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.chkOpenUI);
            this.Controls.Add(this.chkTopologyScan);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.lstLog);
            this.Name = "ctrlSelComDTM";
            this.Size = new System.Drawing.Size(412, 278);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInterface;
        private System.Windows.Forms.ComboBox cbInterface;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.CheckBox chkOpenUI;
        private System.Windows.Forms.CheckBox chkTopologyScan;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.ListBox lstLog;
    }
}
