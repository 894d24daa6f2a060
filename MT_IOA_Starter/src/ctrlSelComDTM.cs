/*
 * Fills the interface list from the host's device catalogue when the control initialises, and on
 * Start builds a clsScanStateMachine from the chosen interface name, the template path and two
 * check boxes, then runs it. Each log line the machine raises is added to the list box. Start
 * disables its own button and the machine's Finished event enables it again, so a second run
 * cannot be started from the button before the first has finished. A new Start, or unloading the
 * control, first disposes the machine of the previous run.
 */
using System;
using System.Windows.Forms;
using PWBaseAddin.BaseControls;
using PWID.Interfaces;

namespace MT_IOA_Starter
{
    /// <summary>
    /// Docked screen of the starter: the user picks an interface from the device catalogue, an
    /// optional template project and the steps to take, and starts clsScanStateMachine with them.
    /// </summary>
    public partial class ctrlSelComDTM : ctrlPWBaseAddinControl
    {
        /// <summary>
        /// Machine of the latest run; null before the first Start and again after unload.
        /// </summary>
        private clsScanStateMachine m_StateMachine = null;

        public ctrlSelComDTM()
        {
            InitializeComponent();
        }

        protected override bool OnControlInitialise()
        {
            bool retok = false;

            // Without a catalogue the list stays empty and initialisation reports false, but the
            // caption below is still set.
            IPACTwareCatalogueNodeCollection catalogue = SourceObject.GetDeviceCatalogueCollection();
            if (catalogue != null)
            {
                // The catalogue is indexed from 1, so with three entries the loop reads Item(1),
                // Item(2) and Item(3).
                for (int i = 1; i <= catalogue.Count; i++)
                {
                    cbInterface.Items.Add(catalogue.Item(i).Name);
                }
                retok = true;
            }
            Caption = ((IPACTwareInfomation)SourceObject).Name;

            return retok;
        }

        protected override bool OnControlUnload()
        {
            if (m_StateMachine != null)
            {
                m_StateMachine.Dispose();
                m_StateMachine = null;
            }
            return true;
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtTemplate.Text = dialog.FileName;
                }
            }
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            // The source object is used as clsPWAddin for its resource server and id, and is
            // handed to the machine as its add-in.
            clsPWAddin addin = (clsPWAddin)SourceObject;

            // The notice shows itself in its constructor.
            new clsSelectInterfaceNotice(addin.mRSS, addin.CADDIN_ID).Dispose();

            // The previous machine is disposed before it is replaced, the log is cleared, and
            // Start stays disabled until this run's Finished event.
            if (m_StateMachine != null)
            {
                m_StateMachine.Dispose();
            }
            lstLog.Items.Clear();
            btStart.Enabled = false;

            // The interface is passed as the combo box's text, so a typed name is taken as it
            // stands; the template path may be empty.
            m_StateMachine = new clsScanStateMachine(addin, cbInterface.Text, txtTemplate.Text,
                chkOpenUI.Checked, chkTopologyScan.Checked, false, false);
            // Both handlers are attached before StartStateMachine, so log lines and a finish
            // raised while the start is still running are also received.
            m_StateMachine.Log += new clsScanStateMachine.DelgateLogEvent(StateMachine_Log);
            m_StateMachine.Finished += new clsScanStateMachine.DelegateFinishedEvent(StateMachine_Finished);
            m_StateMachine.StartStateMachine();
        }

        private void StateMachine_Log(object sender, string text)
        {
            lstLog.Items.Add(text);
        }

        private void StateMachine_Finished(object sender, bool success)
        {
            btStart.Enabled = true;
        }
    }
}
