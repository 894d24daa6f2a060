/*
 * Opens a project file in the kernel as an asynchronous action. DoStartAction runs on the GUI
 * thread after StartAction has set ACTIVE. It checks that the file exists and that the kernel
 * offers IPACTwareAction, then calls BeginOpenProject with PACTwareEnumSaveMode.Load.
 * Action_OpenProject ends that call and sets DONESUCCESS or DONEERROR. m_PWAction carries the
 * interface from the start path to the callback.
 */
using System;
using System.IO;
using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionLoadProject : clsBaseAction
    {
        private string m_ProjectName = "";
        private IPACTwareAction m_PWAction = null;

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="projectname"> Dateiname des Projektes.</param>
        public clsActionLoadProject(clsPWBaseAddin addin, string projectname)
            : base(addin)
        {
            this.m_ProjectName = projectname;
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

            // File.Exists also returns false for a null or empty name, so those cases end here in
            // DONEERROR too.
            if (!File.Exists(this.m_ProjectName))
            {
                SetErrorText("Project does not exist!");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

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
                if (this.m_PWAction.BeginOpenProject("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", this.m_ProjectName, PACTwareEnumSaveMode.Load, new AsyncCallback(this.Action_OpenProject), null) == null)
                {
                    SetErrorText("OpenProject returned false");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }
        }

        private void Action_OpenProject(IAsyncResult result)
        {
            // The field is taken and cleared before the End call, so it is released whatever
            // EndOpenProject returns or throws.
            IPACTwareAction action = this.m_PWAction;
            this.m_PWAction = null;

            if (action != null)
            {
                try
                {
                    // If EndOpenProject throws, the catch below turns its message into the error
                    // text.
                    if (action.EndOpenProject(result))
                        SetState(enumActionState.DONESUCCESS);
                    else
                    {
                        SetErrorText("OnOpenProject returned false");
                        SetState(enumActionState.DONEERROR);
                        return;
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
