/*
 * Shows a window for one project node as an asynchronous action. DoStartAction checks the node and
 * the UI kernel and refuses modal requests. Otherwise it starts BeginDoProjectNodeAction through
 * the kernel's Action interface, passing the stored type and type info. Action_ShowWindow ends
 * that call and treats a non-empty returned string as success. Each failure on either path sets an
 * error text and DONEERROR.
 */
using System;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionOpenProjectNodeUI : clsBaseAction
    {
        #region Parameter für den Aufruf

        private IPACTwareProjectNode m_Node;
        /// <summary>
        /// Passed unchanged as the requested user-interface type, together with m_TypInfo.
        /// </summary>
        private PACTwareEnumUserinterfaceType m_Typ;
        private string m_TypInfo = "";
        /// <summary>
        /// Only non-modal display is started; true makes DoStartAction fail.
        /// </summary>
        private bool m_Modal;

        #endregion

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="node"> Knoten dessen Dialog angezeigt werden soll.</param>
        /// <param name="typ"> Fensterdefinition aus dem anderen Addin</param>
        /// <param name="typinfo"> Informationsparameter für Fensterdefinition</param>
        /// <param name="modal"> Darstellung modal oder als Floating-Window (modal wird im Moment nicht unterstützt)</param>
        public clsActionOpenProjectNodeUI (
                                            clsPWBaseAddin addin, 
                                            IPACTwareProjectNode node, 
                                            PACTwareEnumUserinterfaceType typ, 
                                            string typinfo,
                                            bool modal
                                            ) : 
            base(addin)
        {
            this.m_Node = node;
            this.m_Typ = typ;
            this.m_TypInfo = typinfo;
            this.m_Modal = modal;
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            this.m_Node = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode. Hier kann auf alle Schnittstellen
        // innerhalb dieser Ausführungsroutine zugegriffen werden.
		protected override void DoStartAction()
        {
            bool retok = true;

            // Checked first because the node is handed to the kernel call below.
            if (this.m_Node == null)
            {
                SetErrorText("No project node defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

            if (retok)
            {
                // Replaced with the modal message when a modal window is requested.
                string err = "No UI-Kernel found";

                if (Addin.UIKernel != null)
                {
                    if (this.m_Modal)
                    {
                        // Modal requests fail here without contacting the kernel.
                        retok = false;
                        err = "Modal windows currently not supported for Node Windows!";
                    }
                    else
                        retok = !(Addin.UIKernel.Action.BeginDoProjectNodeAction (	//Unsynchrone Action
                            "{" + System.Guid.NewGuid().ToString().ToUpper() + "}", //ID
                            this.m_Node,			// Referenz des Aufrufsauslösers
                            this.m_Typ,				// gesuchter Typ
                            this.m_TypInfo,			// typinformation
                            true,					// im display-Bereich
                            new AsyncCallback (this.Action_ShowWindow),			// Asynch-Callback
                            null
                            ) == null);

                    if (!retok)
                    {
                        SetErrorText(err);
                        SetState(enumActionState.DONEERROR);
                        retok = false;
                        // Ends the start path with the action in DONEERROR.
                        return;
                    }
                }
                else
                {
                    // Reached when the addin has no UI kernel at all.
                    SetErrorText("No UI-Kernel found");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }
        }


        private void Action_ShowModalWindow (IAsyncResult result)
        {
            try
            {
                bool retok = Addin.UIKernel.EndShowModalWindow (result) != "";

                if (retok)
                    SetState(enumActionState.DONESUCCESS);
                else
                {
                    SetErrorText("Window Creation failed");
                    SetState(enumActionState.DONEERROR);
                }
            }
            catch (Exception errs)
            {
                SetErrorText("Exception: " + errs.Message);
                SetState(enumActionState.DONEERROR);
            }
        }

        /// <summary>
        /// Runs when the kernel finishes the node action. An exception from EndDoProjectNodeAction
        /// is caught below and its message becomes the error text.
        /// </summary>
        private void Action_ShowWindow (IAsyncResult result)
        {
            try
            {
                // Success means a non-empty window id.
                bool retok = Addin.UIKernel.Action.EndDoProjectNodeAction (result) != "";

                if (retok)
                    SetState(enumActionState.DONESUCCESS);
                else
                {
                    SetErrorText("Window Creation failed");
                    SetState(enumActionState.DONEERROR);
                }
            }
            catch (Exception errs)
            {
                SetErrorText("Exception: " + errs.Message);
                SetState(enumActionState.DONEERROR);
            }
        }
    }
}
