/*
 * Creates a new project through the kernel's IPACTwareAction interface as an asynchronous action.
 * DoStartAction fetches the interface and calls BeginNewProject with an empty name and
 * PACTwareEnumSaveMode.Save. Action_NewProject ends that call, clears m_PWAction, and maps the
 * returned bool to DONESUCCESS or DONEERROR.
 */
using System;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionNewProject : clsBaseAction
    {
        private IPACTwareAction m_PWAction = null;

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        public clsActionNewProject(clsPWBaseAddin addin) : base(addin)
        {
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            this.m_PWAction = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode. Hier kann auf alle Schnittstellen
        // innerhalb dieser Ausführungsroutine zugegriffen werden.
		protected override void DoStartAction()
        {
            bool retok = false;

            retok = true;

            // retok is always true at this point, so this block always runs.
            if (retok)
            {
                // Referenz erfragen ....
                if (Addin.UIKernel != null)
                    this.m_PWAction = Addin.UIKernel.PACTwareKernel as IPACTwareAction;

                if (this.m_PWAction == null)
                {
                    SetErrorText("PACTwareAction interface not found");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }

            if (retok)
            {
                //Diese action wird unsynchron ausgeführt und muss asynchron beendet werden.
                if (this.m_PWAction.BeginNewProject("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", "" , PACTwareEnumSaveMode.Save, new AsyncCallback(this.Action_NewProject), null) == null)
                {
                    // Action_NewProject clears m_PWAction first thing. A null field here therefore
                    // means the callback has already run and set the final state, and the error is
                    // written only if it has not.
                    if (this.m_PWAction != null)
                    {
                        SetErrorText("NewProject returned false");
                        SetState(enumActionState.DONEERROR);
                    }

                    retok = false;
                }
            }

        }

        private void Action_NewProject(IAsyncResult result)
        {
            // Swapped out before the End call, so the field is null from the moment the callback
            // starts.
            IPACTwareAction action = this.m_PWAction;
            this.m_PWAction = null;

            if (action != null)
            {
                try
                {
                    // An exception from EndNewProject is caught below and its message becomes the
                    // error text.
                    bool newprojectok = action.EndNewProject(result);
                    if (newprojectok)
                    {
                        SetState(enumActionState.DONESUCCESS);
                    }
                    else
                    {
                        SetErrorText("OnNewProject returned false");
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
