using System;
using PWID.Interfaces;
using PWBaseAddin.BaseClasses;

namespace PWBaseAddin.ActionClasses
{
    public class clsActionAddDevice : clsBaseAction
    {
        private IPACTwareProjectNode m_NewDevice = null;

        /// <summary> Erfragen des Rückgabewertes der Action.</summary>
        /// <value> Referenz auf den neu erstellten Device-Knoten, isser im DONESUCCESS-Status</value>
        public IPACTwareProjectNode NewDevice
        {
            get { return this.m_NewDevice; }
        }

        private IPACTwareProject m_Project = null;
        private string m_ParentId = "";
        private string m_CatalogueNodeId = "";
        private bool m_Triggersetdeviceaddress = true;

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="parent"> Null ist nicht möglich!</param>
        /// <param name="cataloguenode"> Null ist nicht möglich!</param>
        /// <param name="triggersetdeviceaddress"> Wenn true löst diese Action IPACTwareParameter-Events 
        /// für die Geräteadresse (SetParameterValue) aus. Standardwert ist true.</param>
        public clsActionAddDevice(clsPWBaseAddin addin, IPACTwareProjectNode parent,
            IPACTwareCatalogueNode cataloguenode, bool triggersetdeviceaddress)
            : base(addin)
        {
            this.m_Triggersetdeviceaddress = triggersetdeviceaddress;

            // Only the ids are kept, not the node objects; an empty catalogue id is rejected when
            // the action starts.
            if (parent != null)
                this.m_ParentId = parent.Id;

            if (cataloguenode != null)
                this.m_CatalogueNodeId = cataloguenode.Id;
        }

        /// <summary> Konstruktor.</summary>
        /// <param name="addin"> Referenz auf den PACTware-Basisobjekt.</param>
        /// <param name="parent"> Null ist nicht möglich!</param>
        /// <param name="cataloguenode"> Null ist nicht möglich!</param>
        public clsActionAddDevice(clsPWBaseAddin addin, IPACTwareProjectNode parent, 
                                    IPACTwareCatalogueNode cataloguenode) : 
            this(addin, parent, cataloguenode, true)
        {
        }

        /// <summary> Wird von der Basisklasse bei Freigabe aufgerufen.</summary>
        protected override bool Dispose( bool disposing )
        {
            this.m_Project = null;
            this.m_NewDevice = null;

            return base.Dispose(disposing);
        }

        //Implementierte den ab Klasse vorhandenen Klassenabstrakten Methode. Hier kann auf alle Schnittstellen
        // innerhalb dieser Ausführungsroutine zugegriffen werden.
		protected override void DoStartAction()
        {
            bool retok = false;

            retok = true;

            // An empty parent id is passed on unchanged; only the catalogue node is required.
            if (this.m_CatalogueNodeId == "")
            {
                SetErrorText("No catalogue node defined");
                SetState(enumActionState.DONEERROR);
                retok = false;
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
                //Diese action wird unsynchron ausgeführt und muss asynchron beendet werden.
                if (this.m_Project.BeginAddProjectNodeFromCatalogue ("{" + System.Guid.NewGuid().ToString().ToUpper() + "}", this.m_ParentId, this.m_CatalogueNodeId, m_Triggersetdeviceaddress, new AsyncCallback(this.Project_AddProjectNodeFromCatalogue), null) == null)
                {
                    // StartAction has set ACTIVE, so a null result ends the action in DONEERROR.
                    if (State == enumActionState.ACTIVE)
                    {
                        SetErrorText("AddProjectNode returned false");
                        SetState(enumActionState.DONEERROR);
                    }
                }
            }
        }

        private void Project_AddProjectNodeFromCatalogue(IAsyncResult result)
        {
            // The field is copied first because Dispose may null it while the callback runs; a
            // null copy leaves the state unchanged.
            IPACTwareProject project = this.m_Project;
            if (project != null)
            {
                string newnodeid = "";
                try
                {
                    newnodeid = project.EndAddProjectNodeFromCatalogue(result);
                    // An empty node id is the failure signal; after an exception newnodeid is
                    // still empty, so both paths end in DONEERROR.
                    if (newnodeid == "")
                        SetErrorText("OnAddProjectNode returned false");
                }
                catch (Exception ex)
                {
                    SetErrorText("Exception: " + ex.Message);
                }

                if (newnodeid != "")
                {
                    // The new id is resolved to a node; if lookup fails the action ends in
                    // DONEERROR with NewDevice null.
                    this.m_NewDevice = project.GetProjectNode(newnodeid);
                    if (this.m_NewDevice == null)
                    {
                        SetErrorText("New device not found");
                        SetState(enumActionState.DONEERROR);
                    }
                    else
                        SetState(enumActionState.DONESUCCESS);
                }
                else
                    SetState(enumActionState.DONEERROR);

                // Cleared so a second callback call does nothing.
                this.m_Project = null;
            }

        }

    }
}
