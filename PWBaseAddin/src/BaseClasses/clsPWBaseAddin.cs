using PWID.Interfaces;
using PWID.Enumerations;
using PWBaseAddin.HelperClasses;

namespace PWBaseAddin.BaseClasses
{
    /// <summary>
    ///  Die Klasse clsPWBaseAddin ist die Basisklasse aller Erweiterungen (Addins), die der
    ///  Rahmen lädt.
    /// <para>Der Rahmen übergibt ihr den UI-Kernel, erfragt ihre Menüs und den Namen des Controls
    /// eines Fensters.</para>
    /// </summary>
    public abstract class clsPWBaseAddin : clsPWBaseClass, IPACTwareAddinKernel
    {
        private IPACTwareUIKernel m_UIKernel = null;

        /// <summary> Konstruktor.</summary>
        /// <param name="id"> ID des Addins im GUID-Format.</param>
        public clsPWBaseAddin(string id) : base(id)
        {
        }

        /// <summary> Der vom Rahmen übergebene UI-Kernel.</summary>
        public IPACTwareUIKernel UIKernel
        {
            get
            {
                return this.m_UIKernel;
            }
            set
            {
                this.m_UIKernel = value;
            }
        }

        //Implementiert IPACTwareAddinKernel.GetMenu: ein neues Menü, von SetMenu gefüllt
        IPACTwareMenu IPACTwareAddinKernel.GetMenu(PACTwareEnumMenuTyp typ, IPACTwareProjectNode node)
        {
            clsPWMenu menu = new clsPWMenu();

            SetMenu(menu, typ, node);

            return menu;
        }

        /// <summary> Füllt das Menü des angegebenen Typs; die Basisklasse fügt keine Einträge hinzu.</summary>
        protected virtual void SetMenu(clsPWMenu menu, PACTwareEnumMenuTyp typ, IPACTwareProjectNode node)
        {
        }

        //Implementiert IPACTwareAddinKernel.GetUserInterfaceControlName
        string IPACTwareAddinKernel.GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo,
            ref PACTwareEnumWindowDisplayTyp windowdisplaytyp)
        {
            return GetUserInterfaceControlName(typ, typinfo, ref windowdisplaytyp);
        }

        /// <summary> Liefert den vollen Typnamen des Controls für ein Fenster, "" für keines.</summary>
        protected virtual string GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo,
            ref PACTwareEnumWindowDisplayTyp windowdisplaytyp)
        {
            return GetUserInterfaceControlName(typ, typinfo);
        }

        /// <summary> Die Fenster der Basisklasse: die Info-Box für das About-Fenster des Rahmens.</summary>
        protected string GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            string ret = "";

            if (typ == PACTwareEnumUserinterfaceType.About)
            {
                ret = typeof(PWBaseAddin.Controls.ctrlPWAddinAboutBox).ToString();
            }

            return ret;
        }

        /// <summary> Zeigt eine Meldung über den UI-Kernel.</summary>
        public void MessageBox(string text, string caption, PACTwareEnumMessageTypes typ)
        {
            if (this.m_UIKernel != null)
            {
                this.m_UIKernel.MessageBox(text, caption, typ);
            }
        }

        /// <summary> Die obersten Knoten des Projekts, null ohne Projekt.</summary>
        public IPACTwareProjectNodeCollection GetProjectNodeCollection()
        {
            IPACTwareProjectNodeCollection ret = null;

            if ((this.m_UIKernel != null) && (this.m_UIKernel.PACTwareKernel != null) &&
                (this.m_UIKernel.PACTwareKernel.Project != null))
            {
                ret = this.m_UIKernel.PACTwareKernel.Project.Childs;
            }

            return ret;
        }

        /// <summary> Der Gerätekatalog, null ohne Kernel.</summary>
        public IPACTwareCatalogueNodeCollection GetDeviceCatalogueCollection()
        {
            IPACTwareCatalogueNodeCollection ret = null;

            if ((this.m_UIKernel != null) && (this.m_UIKernel.PACTwareKernel != null))
            {
                ret = this.m_UIKernel.PACTwareKernel.DeviceCatalogue;
            }

            return ret;
        }
    }
}
