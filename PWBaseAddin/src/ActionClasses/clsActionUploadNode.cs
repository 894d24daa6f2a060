/*
 * Uploads the data of one connected project node as an asynchronous action. DoStartAction runs on
 * the GUI thread after StartAction has set ACTIVE. It rejects a null node or one that is Offline
 * or NotConnectable, fetches the project from the kernel and calls BeginUploadNode.
 * Project_UploadNode ends that call and sets DONESUCCESS or DONEERROR. m_Project holds the project
 * between the two methods.
 */
using System;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionUploadNode : clsBaseAction
    {
        private IPACTwareProject m_Project = null;
		
        /// <summary>
        /// Copied from the node in the constructor and passed to BeginUploadNode; stays "" for a
        /// null node.
        /// </summary>
        private string m_NodeId = "";
        private IPACTwareProjectNode m_Node = null;
	

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="node"> Knoten welcher geupladet weden soll.</param>
        public clsActionUploadNode(clsPWBaseAddin addin, IPACTwareProjectNode node)
            : base(addin)
        {
            this.m_Node = node;
            if (this.m_Node != null)
                this.m_NodeId = this.m_Node.Id;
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

            // Must come first, since the next check reads m_Node.OnlineState.
            if (this.m_Node == null)
            {
                SetErrorText("No project node defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

            if (retok)
            {
                // Only Offline and NotConnectable are refused; any other online state goes on to
                // the upload.
                if ((this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.Offline) ||
                    (this.m_Node.OnlineState == PACTwareEnumNodeOnlineState.NotConnectable))
                {
                    SetErrorText("No Connection");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }


            //only if connectable
            if (retok)
            {
                // Referenz erfragen ....
                if ((Addin.UIKernel != null) && (Addin.UIKernel.PACTwareKernel != null))
                    this.m_Project = Addin.UIKernel.PACTwareKernel.Project;

                // Also reached when UIKernel or its PACTwareKernel is null, because the project is
                // then never fetched.
                if (this.m_Project == null)
                {
                    SetErrorText("PACTware Project collection not found");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }

            if (retok)
            {
                //Diese action wird unsynchron ausgeführt und muss asynchron beendet werden.
                if (this.m_Project.BeginUploadNode ("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", m_NodeId, false, true, new AsyncCallback(this.Project_UploadNode), null) == null)
                {
                    SetErrorText("UploadNode returned false");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }

            }

        }

        private void Project_UploadNode(IAsyncResult result)
        {
            // The field is taken and cleared before the End call, so a repeated callback finds
            // null and does nothing.
            IPACTwareProject project = this.m_Project;
            this.m_Project = null;

            if (project != null)
            {
                try
                {
                    // If EndUploadNode throws, the catch below records the message and sets
                    // DONEERROR.
                    bool uploadok = project.EndUploadNode(result);
                    if (uploadok)
                        SetState(enumActionState.DONESUCCESS);
                    else
                    {
                        SetErrorText("OnUploadNode returned false");
                        SetState(enumActionState.DONEERROR);
                    }
                 }
                catch (Exception ex)
                {
                    SetErrorText("Exception: " + ex.Message);
                    SetState(enumActionState.DONEERROR);
                }
            }

        }
    }
}
