using System;
using System.Collections.ObjectModel;
using PWID.Interfaces;
using PWID.Enumerations;
using PWID.EventArgs;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    /// <summary> Unsynchrone Action-Klasse, zum Darstellen einer vorgegebenen Windows-Klasse
    /// eines anderen Addin's.</summary>
    public class clsActionOpenAddinUI : clsBaseAction
    {
		#region Parameter für den Aufruf

        private IPACTwareAddinKernel m_UiAddin;
        private PACTwareEnumUserinterfaceType m_Typ;
        private string m_TypInfo = "";
        private bool m_Modal;

		#endregion

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="uiaddin"> Addin-Referenz von welcher die Dialogdefinition bezogen wird.</param>
        /// <param name="typ"> Fensterdefinition aus dem anderen Addin</param>
        /// <param name="typinfo"> Informationsparameter für Fensterdefinition</param>
        /// <param name="modal"> Darstellung modal oder als Floating-Window</param>
        public clsActionOpenAddinUI(
                                    clsPWBaseAddin addin, 
                                    IPACTwareAddinKernel uiaddin, 
                                    PACTwareEnumUserinterfaceType typ, 
                                    string typinfo,
                                    bool modal
                                    ) : 
            base(addin)
        {
            this.m_UiAddin = uiaddin;
            this.m_Typ = typ;
            this.m_TypInfo = typinfo;
            this.m_Modal = modal;
        }


        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="addinid"> Addin der Window-Definition, Null kann nicht angegeben werden!</param>
        /// <param name="typ"> Fensterdefinition aus dem anderen Addin</param>
        /// <param name="typinfo"> Informationsparameter für Fensterdefinition</param>
        /// <param name="modal"> Darstellung modal oder als Floating-Window</param>
        public clsActionOpenAddinUI(
                                    clsPWBaseAddin addin, 
                                    string addinid, 
                                    PACTwareEnumUserinterfaceType typ, 
                                    string typinfo,
                                    bool modal
                                    ) :  
            base(addin)
        {
            this.m_UiAddin = null;
            // Lookup runs in the constructor; if addin.UIKernel is null this throws before the
            // action exists.
            ReadOnlyCollection<IPACTwareAddinKernel> col = Addin.UIKernel.AddinCollection;
            if (col != null)
            {
                foreach (IPACTwareAddinKernel wind in col)
                {
                    // The first add-in with the same id is used; no match leaves m_UiAddin null,
                    // which DoStartAction reports as "No addin defined".
                    if (wind.Id == addinid)
                    {
                        this.m_UiAddin = wind;
                        break;
                    }
                }
            }

            this.m_Typ = typ;
            this.m_TypInfo = typinfo;
            this.m_Modal = modal;
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            this.m_UiAddin = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode. Hier kann auf alle Schnittstellen
        // innerhalb dieser Ausführungsroutine zugegriffen werden.
		protected override void DoStartAction()
        {
            bool retok = false;

            retok = true;

            // The add-in is checked before the kernel, so a missing add-in is reported even when
            // the kernel is also missing.
            if (this.m_UiAddin == null)
            {
                SetErrorText("No addin defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }
            else if (this.Addin.UIKernel == null)
            {
                SetErrorText("No UI-Kernel found");
                SetState(enumActionState.DONEERROR);
                retok = false;
            }

            if (retok)
            {
                //Diese action wird unsynchron ausgeführt und muss asynchron beendet werden.
                if (this.m_Modal)
                    retok = !(Addin.UIKernel.BeginShowModalWindow (			//Unsynchrone Action
                        "{" + System.Guid.NewGuid().ToString().ToUpper() + "}", //ID
                        this.m_UiAddin,			    // Referenz des Aufrufsauslösers
                        this.m_Typ,				    // gesuchter Typ
                        this.m_TypInfo,			// typinformation
                        null,					// OnRequestWindow wird nicht verwendet
                        new AsyncCallback (this.Action_ShowModalWindow),			// Asynch-Callback
                        null
                        ) == null);
                else
                    retok = !(Addin.UIKernel.BeginShowWindow (		    //Unsynchrone Action
                        "{" + System.Guid.NewGuid().ToString().ToUpper() + "}",			    // ID
                        this.m_UiAddin,			    // Referenz des Aufrufsauslösers
                        this.m_Typ,				    // gesuchter Typ
                        this.m_TypInfo,			// typinformation
                        new AsyncCallback (this.Action_ShowWindow),			// Asynch-Callback
                        null
                        ) == null);
                // A null IAsyncResult from either Begin call counts as failure; a non-null one
                // leaves the outcome to the callback.
                if (!retok)
                {
                    SetErrorText("Window Creation failed");
                    SetState(enumActionState.DONEERROR);
                    retok = false;
                }
            }
        }

        private void Action_ShowModalWindow (IAsyncResult result)
        {
            try
            {
                // Success means a non-empty window id; EndShowModalWindow must match the
                // BeginShowModalWindow that started the request.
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
                // Exceptions from ending the request, including a null kernel or addin after
                // Dispose, become DONEERROR with the message.
                SetErrorText("Exception: " + errs.Message);
                SetState(enumActionState.DONEERROR);
            }
        }

        private void Action_ShowWindow (IAsyncResult result)
        {
            try
            {
                // Success means a non-empty window id returned from the floating window request.
                bool retok = Addin.UIKernel.EndShowWindow (result) != "";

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
