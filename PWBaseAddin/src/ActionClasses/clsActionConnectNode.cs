/*
 * Connects one project node to its device as an action of the base class's state machine.
 * StartAction sets ACTIVE and queues DoStartAction on the GUI thread. DoStartAction checks the
 * node and ends at once with DONESUCCESS if the node is already online; otherwise it asks the
 * project for an asynchronous connect. Project_ConnectNode then ends that call and sets
 * DONESUCCESS or DONEERROR. m_Project carries the project from the start path to the callback and
 * is cleared once the action no longer needs it.
 */
using System;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionConnectNode : clsBaseAction
    {
        private IPACTwareProject m_Project = null;

        /// <summary>
        /// Stays "" when the constructor gets a null node, and DoStartAction treats "" as having no
        /// node.
        /// </summary>
        private string m_NodeId = "";
        private IPACTwareProjectNode m_Node = null;
        /// <summary>
        /// Passed to BeginConnectNode; false keeps warning popups from being shown.
        /// </summary>
        private bool m_Verbose = true;


        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="node"> Hier ist Null nicht möglich!</param>
        /// <param name="verbose"> Bei false Warn-Popups werden nicht angezeigt.</param>
        public clsActionConnectNode(clsPWBaseAddin addin, IPACTwareProjectNode node, bool verbose)
            : base(addin)
        {
            this.m_Node = node;
            if (node != null)
                this.m_NodeId = node.Id;
            this.m_Verbose = verbose;
        }


        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="node"> Hier ist Null nicht möglich!</param>
        public clsActionConnectNode(clsPWBaseAddin addin, IPACTwareProjectNode node)
            : this(addin, node, true)
        {
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            this.m_Project = null;
            this.m_Node = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode. Hier kann auf alle Schnittstellen
        // innerhalb dieser Ausführungsroutine zugegriffen werden.
		protected override void DoStartAction()
        {
            bool retok = false;

            retok = true;

            // A null node leaves m_NodeId empty, so this test also guards the m_Node reads that
            // follow.
            if (this.m_NodeId == "")
            {
                SetErrorText("No project node defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

            //only if connectable
            if (retok)
            {
                // bereits verbunden?
                if ((this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.Online) ||
                    (this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.OnlineLackingParam))
                {
                    // Online and OnlineLackingParam both count as connected, so the action
                    // succeeds without calling the project.
                    SetState(enumActionState.DONESUCCESS);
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

            if (retok)
            {
                // Connecting async
                if (this.m_Project.BeginConnectNode("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", m_NodeId, false, m_Verbose, new AsyncCallback(this.Project_ConnectNode), null) == null)
                {
                    // Project_ConnectNode does nothing once m_Project is null, so clearing it here
                    // keeps a late callback from changing the state set below.
                    this.m_Project = null;
                    // An error state that is already set keeps its own text; only otherwise is
                    // this generic message written.
                    if (State != enumActionState.DONEERROR)
                    {
                        SetErrorText("ConnectNode returned false");
                        SetState(enumActionState.DONEERROR);
                    }
                    retok = false;
                }
            }

        }

        private void Project_ConnectNode(IAsyncResult result)
        {
            // Read into a local so the null test and the End call use the same reference.
            IPACTwareProject project = m_Project;
            if (project != null)
            {
                try
                {
                    bool connectok = project.EndConnectNode(result);
                    if (connectok)
                        SetState(enumActionState.DONESUCCESS);
                    else
                    {
                        SetErrorText("OnConnectNode returned false");
                        SetState(enumActionState.DONEERROR);
                    }
                }
                catch (Exception  ex)
                {
                    SetErrorText("Exception: " + ex.Message);
                    SetState(enumActionState.DONEERROR);
                }
            }

            // Cleared on every path, so a second run of this callback finds no project and leaves
            // the state as it is.
            this.m_Project = null;
        }

    }
}
