/*
 * Scans below one project node for a newly found device. DoStartAction checks that a node was
 * given, that it is neither Offline nor NotConnectable and that the host project can be reached,
 * then starts the project's BeginScanSubDevices with a fresh braced upper-case GUID as invoke id.
 * Each failed check sets an error text and DONEERROR and skips the later steps.
 * Project_ScanSubDevices, the callback of that request, reads the device name from
 * EndScanSubDevices and sets DONESUCCESS with NewDeviceName filled, or DONEERROR for an empty name
 * or an exception.
 */
using System;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    /// <summary> Unsynchrone Action-Klasse, sucht die Geräte unterhalb eines verbundenen Knotens.</summary>
    public class clsActionScanSubDevices : clsBaseAction
    {
        private IPACTwareProject m_Project = null;

        /// <summary>
        /// Kept separately because the scan is requested by node id; stays "" when no node is
        /// given.
        /// </summary>
        private string m_NodeId = "";
        private IPACTwareProjectNode m_Node = null;
        private string m_NewDeviceName = "";

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="node"> Knoten unterhalb dessen gesucht werden soll.</param>
        public clsActionScanSubDevices(clsPWBaseAddin addin, IPACTwareProjectNode node)
            : base(addin)
        {
            this.m_Node = node;
            if (this.m_Node != null)
                this.m_NodeId = this.m_Node.Id;
        }

        /// <summary> Erfragen des Rückgabewertes der Action.</summary>
        /// <value> Name des gefundenen Gerätes, isser im DONESUCCESS-Status</value>
        public string NewDeviceName
        {
            get { return this.m_NewDeviceName; }
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            // With m_Project cleared, a scan callback that arrives after disposal finds no project
            // and leaves the state as it is.
            this.m_Project = null;
            this.m_Node = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode.
		protected override void DoStartAction()
        {
            bool retok = false;

            retok = true;

            if (this.m_Node == null)
            {
                SetErrorText("No project node defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

            if (retok)
            {
                // Only these two states stop the scan; any other online state lets it go on.
                if ((this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.Offline) ||
                    (this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.NotConnectable))
                {
                    SetErrorText("No Connection");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }

            if (retok)
            {
                // Referenz erfragen ....
                if ((Addin.UIKernel != null) && (Addin.UIKernel.PACTwareKernel != null))
                    this.m_Project = Addin.UIKernel.PACTwareKernel.Project;

                if (this.m_Project == null)
                {
                    SetErrorText("PACTware Project collection not found");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }

            // A null IAsyncResult means the scan was not started; otherwise the action stays
            // running until the callback sets its final state.
            if (retok)
            {
                //Diese action wird unsynchron ausgeführt und muss asynchron beendet werden.
                if (this.m_Project.BeginScanSubDevices("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", m_NodeId, new AsyncCallback(this.Project_ScanSubDevices), null) == null)
                {
                    SetErrorText("ScanSubDevices returned false");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }
        }

        private void Project_ScanSubDevices(IAsyncResult result)
        {
            // The reference is taken and cleared at once, so the project is ended through only
            // once and a callback after Dispose does nothing.
            IPACTwareProject project = this.m_Project;
            this.m_Project = null;

            if (project != null)
            {
                try
                {
                    string devicename = project.EndScanSubDevices(result);
                    // An empty name counts as an error: a node whose scan finds nothing ends in
                    // DONEERROR with "OnScanSubDevices found no device".
                    if (devicename != "")
                    {
                        this.m_NewDeviceName = devicename;
                        SetState(enumActionState.DONESUCCESS);
                    }
                    else
                    {
                        SetErrorText("OnScanSubDevices found no device");
                        SetState(enumActionState.DONEERROR);
                    }
                }
                catch (Exception ex)
                {
                    // An exception from EndScanSubDevices becomes DONEERROR with its message
                    // instead of leaving the callback.
                    SetErrorText("Exception: " + ex.Message);
                    SetState(enumActionState.DONEERROR);
                }
            }
        }
    }
}
