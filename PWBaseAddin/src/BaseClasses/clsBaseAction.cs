using System.Threading;
using PWID.Interfaces;

namespace PWBaseAddin.BaseClasses
{
    public abstract class clsBaseAction : clsPWBaseClass
    {
        #region State-Machine

        /// <summary>
        /// Every action starts in INIT; StartAction accepts only that state, so an action instance
        /// can be started once at most.
        /// </summary>
        private enumActionState m_State = enumActionState.INITIALIZED;

        /// <summary> Handler für das StateChanged-Event.</summary>
        public delegate void DelgateStateChangedEvent(object sender, enumActionState newstate);

        /// <summary> Statusänderungs-Event.</summary>
        public event DelgateStateChangedEvent StateChanged;

        #endregion


        #region vorhandenes Basisobjekt

        private clsPWBaseAddin m_Addin = null;

        #endregion

        #region Constructor / Destructor

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf das aufrufende PACTware-Basisobjekt.</param>
        public clsBaseAction(clsPWBaseAddin addin)
        {
            this.m_Addin = addin;
        }

        /// <summary> Freigabe-Methode der Basisklasse.</summary>
        protected override bool Dispose(bool disposing)
        {
            // Setting DONECANCEL makes a later StartAction refuse to run, and clearing
            // StateChanged stops further notifications.
            m_State = enumActionState.DONECANCEL;
            m_Addin = null;
            StateChanged = null;

            return base.Dispose(disposing);
        }

        #endregion


        /// <summary> Aktion starten.</summary>
        /// <returns> false, wenn das Starten nicht möglich ist.</returns>
        public bool StartAction()
        {
            bool ret = false;

            // The state is read and set to ACTIVE under the lock, so only the first of two quick
            // calls queues DoStartAction.
            lock (this.m_LockObject)
            {
                if (this.m_State == enumActionState.INITIALIZED)   // Aktionsstart nur wenn im Status INIT
                {
                    // The kernel is reached through m_Addin, which Dispose nulls; Dispose also sets
                    // DONECANCEL, so a disposed action does not get here.
                    IPACTwareGUIThreadInvoker guiinvoke = this.m_Addin.UIKernel as IPACTwareGUIThreadInvoker;
                    if (guiinvoke != null)
                    {
                        ret = true; //they will do it ..
                        this.m_State = enumActionState.ACTIVE;
                        // True means only that DoStartAction was queued on the GUI thread; the outcome
                        // comes later through State and StateChanged.
                        guiinvoke.BeginInvoke(new InvokeDelegate(this.DoStartAction)); // Auführung im GUI Thread, da viele 
    														// Bibliothekgs-Funktionen nur für die GUI-Schnittstelle definiert sind.
                    }
                    else
                    {
                        // The state stays INIT on this path, so the caller sees only the false return
                        // and ErrorText.
                        SetErrorText("IPACTwareGUIThreadInvoker not available!");
                    }
                }
            }

            return ret;
        }

        private delegate void InvokeDelegate();

        /// <summary> Muss von den abgeleiten Klassen implementiert werden. Hier wird die Ausführung der 
        /// Aktion von Automatik-Aktionsklassen implementiert.</summary>
        protected abstract void DoStartAction();

        /// <summary> Implementiert in Automatide-Aktionsklassen das Abbrechen einer Aktion.</summary>
        /// <returns>False falls nicht möglich.</returns>
        public virtual bool CancelAction()
        {
            return false;
        }

        /// <summary> Erfragen des Arbeitsstatus der Aktion.</summary>
        /// <value> Aktueller Status der Aktionsklasse</value>
        public enumActionState State
        {
            get
            {
                return this.m_State;
            }
        }

        private string m_ErrorStr = "";
        /// <summary> Bekommt den Fehlertext, isser im DONEERROR-Status</summary>
        /// <value> Fehlertext, isser im DONEERROR-Status</value>
        public string ErrorText
        {
            get { return this.m_ErrorStr; }
        }

		/// <summary> Status setzen, überschreibbar.</summary>
		/// <param name="state">Status</param>
        protected virtual void SetState(enumActionState state)
        {
            // The lock covers only the write; the event is raised outside it and passes the field
            // as read then, which may already be newer.
            lock (this.m_LockObject)
            {
                this.m_State = state;
            }

            // The handler runs on whichever thread calls SetState, including callback threads of
            // the asynchronous operations.
            if (this.StateChanged != null)
                this.StateChanged (this, this.m_State);
        }

		/// <summary> Fehlertext setzen, überschreibbar.</summary>
		/// <param name="errorstr"> Fehlertext</param>
        protected virtual void SetErrorText (string errorstr)
        {
            // The text is not cleared on success, so ErrorText can hold a message from an earlier
            // step.
            this.m_ErrorStr = errorstr;
        }

        /// <summary> Liefert die Referenz auf die Basis-Erweiterungsklasse.</summary>
        /// <value> Addin-Referenz</value>
        public clsPWBaseAddin Addin
        {
            get { return this.m_Addin; }
        }

        private object m_LockObject = new object();
    }
}
