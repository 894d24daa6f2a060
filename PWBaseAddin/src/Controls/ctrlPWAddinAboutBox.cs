/*
 * About panel built on the base add-in control. Once the base class has stored the source object,
 * OnControlInitialise fills the read-only version box from the source object's descriptor, and the
 * path box and its tooltip from the location of the assembly that declares the source object's
 * type. On load, the OK button becomes both the accept and the cancel button of the hosting form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using PWID.Interfaces;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.Controls
{
    public class ctrlPWAddinAboutBox : PWBaseAddin.BaseControls.ctrlPWBaseAddinControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lblTitle;
        private PictureBox Image1;
        private System.Windows.Forms.ToolTip ToolTip;

        public ctrlPWAddinAboutBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlPWAddinAboutBox));
            this.lblCopyright = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.Image1 = new System.Windows.Forms.PictureBox();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Image1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(52, 88);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(294, 18);
            this.lblCopyright.TabIndex = 36;
            this.lblCopyright.Tag = "NOLANG";
            this.lblCopyright.Text = "© Example Tooling Association 2003-2009";
            // 
            // txtPath
            // 
            this.txtPath.BackColor = System.Drawing.SystemColors.Control;
            this.txtPath.Location = new System.Drawing.Point(112, 60);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(328, 20);
            this.txtPath.TabIndex = 33;
            // 
            // lblPath
            // 
            this.lblPath.Location = new System.Drawing.Point(52, 62);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(50, 16);
            this.lblPath.TabIndex = 32;
            this.lblPath.Text = "Pfad";
            // 
            // txtVersion
            // 
            this.txtVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtVersion.Location = new System.Drawing.Point(112, 36);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(82, 20);
            this.txtVersion.TabIndex = 31;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(52, 38);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(50, 16);
            this.lblVersion.TabIndex = 30;
            this.lblVersion.Text = "Version";
            // 
            // btOK
            // 
            this.btOK.BackColor = System.Drawing.SystemColors.Control;
            this.btOK.CausesValidation = false;
            this.btOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btOK.Location = new System.Drawing.Point(360, 112);
            this.btOK.Name = "btOK";
            this.btOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btOK.Size = new System.Drawing.Size(80, 22);
            this.btOK.TabIndex = 27;
            this.btOK.Text = "&OK";
            this.btOK.UseVisualStyleBackColor = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.Control;
            this.lblTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTitle.Location = new System.Drawing.Point(52, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTitle.Size = new System.Drawing.Size(200, 24);
            this.lblTitle.TabIndex = 28;
            this.lblTitle.Tag = "NOLANG";
            this.lblTitle.Text = "Addin";
            // 
            // Image1
            // 
            this.Image1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Image1.Image = ((System.Drawing.Image)(resources.GetObject("Image1.Image")));
            this.Image1.Location = new System.Drawing.Point(8, 6);
            this.Image1.Name = "Image1";
            this.Image1.Size = new System.Drawing.Size(32, 32);
            this.Image1.TabIndex = 29;
            this.Image1.TabStop = false;
            // 
            // ctrlPWAddinAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.Image1);
            this.Name = "ctrlPWAddinAboutBox";
            this.Size = new System.Drawing.Size(446, 143);
            ((System.ComponentModel.ISupportInitialize)(this.Image1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // ParentForm is used without a null check, so the control must sit on a form when it
            // loads; because btOK has DialogResult.OK, Enter and Escape both close a modal form
            // with OK.
            this.ParentForm.AcceptButton = this.btOK;
            this.ParentForm.CancelButton = this.btOK;

            base.OnLoad(e);
        }

        protected override bool OnControlInitialise()
        {
            bool result = false;

            txtVersion.Text = ((PWID.Interfaces.IPACTwareDescriptor)SourceObject).Version;
            // With no source object, the cast above already yields null and reading Version
            // throws, which the base class reports through the async result.
            Assembly assmDescr = Assembly.GetAssembly(SourceObject.GetType());
            txtPath.Text = assmDescr.Location;
            ToolTip.SetToolTip(txtPath, assmDescr.Location);

            result = true;
            return result;
        }
    }
}
