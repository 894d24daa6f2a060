namespace MT_IOA_Starter
{
    partial class clsSelectInterfaceNotice
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button_Ok = new System.Windows.Forms.Button();
            this.checkBox_NeverShowNoticeAgain = new System.Windows.Forms.CheckBox();
            this.label_Notice = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Ok
            // 
            this.button_Ok.Location = new System.Drawing.Point(185, 87);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(75, 23);
            this.button_Ok.TabIndex = 0;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // checkBox_NeverShowNoticeAgain
            // 
            this.checkBox_NeverShowNoticeAgain.AutoSize = true;
            this.checkBox_NeverShowNoticeAgain.Location = new System.Drawing.Point(11, 58);
            this.checkBox_NeverShowNoticeAgain.Name = "checkBox_NeverShowNoticeAgain";
            this.checkBox_NeverShowNoticeAgain.Size = new System.Drawing.Size(80, 17);
            this.checkBox_NeverShowNoticeAgain.TabIndex = 1;
            this.checkBox_NeverShowNoticeAgain.Text = "checkBox1";
            this.checkBox_NeverShowNoticeAgain.UseVisualStyleBackColor = true;
            // 
            // label_Notice
            // 
            this.label_Notice.AutoSize = true;
            this.label_Notice.Location = new System.Drawing.Point(8, 9);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(35, 13);
            this.label_Notice.TabIndex = 2;
            this.label_Notice.Text = "label1";
            // 
            // clsSelectInterfaceNotice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 115);
            this.ControlBox = false;
            this.Controls.Add(this.label_Notice);
            this.Controls.Add(this.checkBox_NeverShowNoticeAgain);
            this.Controls.Add(this.button_Ok);
            this.Name = "clsSelectInterfaceNotice";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.CheckBox checkBox_NeverShowNoticeAgain;
        private System.Windows.Forms.Label label_Notice;
    }
}
