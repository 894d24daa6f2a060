/*
 * Shows a modal notice with a "do not show again" box unless the per-user registry value
 * ShowSelectInterfaceNotice is 0. The constructor reads the value, creates it as 1 when it is
 * absent and calls ShowDialog itself, so constructing the form is what displays it. The OK handler
 * writes 0 when the box is checked and then closes the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PWBaseAddin.BaseClasses;

namespace MT_IOA_Starter
{
    public partial class clsSelectInterfaceNotice : Form
    {
        private clsResourceServer mRSS;
        private string CADDIN_ID;

        public clsSelectInterfaceNotice(clsResourceServer givenRSS, string givenCADDIN_ID)
        {
            InitializeComponent();
            mRSS = givenRSS;
            CADDIN_ID = givenCADDIN_ID;
            label_Notice.Text = mRSS.getText("IDS_WIZ_ONLINE_AFTER");
            checkBox_NeverShowNoticeAgain.Text = mRSS.getText("IDS_DO_NOT_SHOW_AGAIN");


            // Read errors are ignored, so aObj stays null and the case is treated like a first
            // run.
            object aObj = null;
            try
            {
                aObj = Microsoft.Win32.Registry.GetValue(
                    "HKEY_CURRENT_USER\\Software\\Brarivik\\DTM\\",
                    "ShowSelectInterfaceNotice", null);
            }
            catch { }

            bool show = true;
            if (aObj == null)
            {
                try
                {
                    Microsoft.Win32.Registry.SetValue(
                        "HKEY_CURRENT_USER\\Software\\Brarivik\\DTM\\",
                        "ShowSelectInterfaceNotice", 1);
                }
                catch { }
            }
            else if ((int)aObj == 0)
            {
                show = false;
            }

            if (show == true)
            {
                // Blocks inside the constructor until the form closes.
                ShowDialog();
            }
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // An unchecked box leaves the stored value as it is, so the notice appears again next
            // time.
            if (checkBox_NeverShowNoticeAgain.Checked == true)
            {
                try
                {
                    Microsoft.Win32.Registry.SetValue(
                        "HKEY_CURRENT_USER\\Software\\Brarivik\\DTM\\",
                        "ShowSelectInterfaceNotice", 0);
                }
                catch { }
            }

            this.Close();
        }
    }
}
