using PWID.Interfaces;
using PWID.Enumerations;
using System.Drawing;

namespace PWBaseAddin.BaseClasses
{
    /// <summary>
    ///  Die Klasse clsPWBaseClass wird Basisklasse von allen PACTware-Erweiterungsklassen.
    /// <para>Sie implementiert die Interfaceschnittstellen: IPACTwareDescriptor und IPACTwareInfomation.</para>
    /// </summary>
    public abstract class clsPWBaseClass : clsBaseClass, IPACTwareDescriptor, IPACTwareInfomation
    {
        private string m_Id = "";
        private PACTwareEnumObjectTyp m_ObjectTyp;
        private string m_Version = "";
        private string m_Company = "";
        private Icon m_CompanyIcon = null;
        private string m_Description = "";
        private Icon m_Icon = null;
        private string m_Name = "";

        /// <summary> Der Standardkonstruktor.</summary>
		public clsPWBaseClass()
		{
		}

        /// <summary> Der Konstruktor, welcher die ID fest legt.</summary>
		public clsPWBaseClass(string id) : this()
		{
            // Passing null here leaves m_Id null, which does not match "", so the Id getter then
            // returns null instead of generating a GUID.
            this.m_Id = id;
		}

        #region IPACTwareDescriptor Members

        /// <summary> Implementiert IPACTwareDescriptor.
        /// <para>Liefert die im Standardkonstruktor vergebene ID. Wurde im Standardkonstruktor keine ID, im
        /// GUID-Format, vergeben, so wird selbständig eine erstellt.</para></summary>
		string IPACTwareDescriptor.Id
		{
			get
			{
                // An empty id is replaced once by a new braced, upper-case GUID and stored, so
                // later reads return the same value.
                if (this.m_Id == "")
                    this.m_Id = "{" + System.Guid.NewGuid().ToString().ToUpper() + "}";
                return this.m_Id;
			}
		}

        /// <summary> Implementiert IPACTwareDescriptor.
        /// <para>Liefert den im Funktionsaufruf SetPACTwareDescriptor vergebenen
        /// PACTwareEnumObjectTyp-Wert.</para></summary>
		PACTwareEnumObjectTyp IPACTwareDescriptor.ObjectTyp
		{
			get
			{
                return this.m_ObjectTyp;
			}
		}

        /// <summary> Implementiert IPACTwareDescriptor.
        /// <para>Liefert die im Funktionsaufruf SetPACTwareDescriptor vergebene Version.</para>
        /// <para>Wurde SetPACTwareDescriptor nicht aufgerufen, wird die Version verwendet, in der die Klasse
        /// instanziiert gewurde.</para></summary>
		string IPACTwareDescriptor.Version
		{
			get
			{
                // The version of the assembly that holds the object's own class; the result is
                // cached after the first read.
                if (this.m_Version == "")
                    this.m_Version = this.GetType().Assembly.GetName().Version.ToString();
                return this.m_Version;
			}
		}

        #endregion

        #region IPACTwareInfomation Members

        //Implementiert IPACTwareInformation.Company
        string IPACTwareInfomation.Company
		{
			get
			{
                return this.m_Company;
			}
		}

        //Implementiert IPACTwareInformation.CpmpanyIcon
        Icon IPACTwareInfomation.CompanyIcon
		{
			get
			{
                return this.m_CompanyIcon;
			}
		}

        //Implementiert IPACTwareInformation.Description
        string IPACTwareInfomation.Description
		{
			get
			{
                return this.m_Description;
			}
		}

        //Implementiert IPACTwareInformation.Icon
        Icon IPACTwareInfomation.Icon
		{
			get
			{
                return this.m_Icon;
			}
		}

        //Implementiert IPACTwareInformation.Name
        string IPACTwareInfomation.Name
		{
			get
			{
                return this.m_Name;
			}
		}
#endregion


        /// <summary> Legt die Erscheinungsform der Komponente im display-Bereich von PACTware fest.
        /// <para>Wird diese Funktion nicht bzw. können nicht alle Parameter ausgefüllt werden, so wird die
        /// originale Dll-Info verwendet.</para></summary>
		/// <param name="name"> Name der PACTware-Erweiterungskomponente</param>
		/// <param name="description"> Beschreibung der Komponente. Wird als Wizard-Einstiegshinweis verwendet oder
		/// im Lizenzdialog angezeigt.</param>
		/// <param name="icon"> Die für diese Komponente verwendete Icon. Wird im display-Bereich oben links in der
		/// Titelleiste angezeigt.</param>
		/// <param name="company"> Firmenname</param>
		/// <param name="companyicon"> Icon der Firma, welche diese Komponente als Produkt führt.</param>
        protected void SetPACTwareInformation(string name, string description, Icon icon, string company, Icon companyicon)
		{
            // Values are stored as given with no null check, so the IPACTwareInfomation getters
            // may return null.
            this.m_Name = name;
            this.m_Description = description;
            this.m_Icon = icon;
            this.m_Company = company;
            this.m_CompanyIcon = companyicon;
		}


        /// <summary> Define the PACTware Descriptor.</summary>
        /// <param name="id"> !! ID will as well defined with the constructor !!</param>
		/// <param name="objecttyp"> Typ der PACTware-Erweiterungsklassenobjekt.</param>
		/// <param name="version"> Erscheinungsform der Version feststellen.</param>
        protected void SetPACTwareDescriptor(string id, PACTwareEnumObjectTyp objecttyp, string version)
        {
            // Overwrites any id given to the constructor; an empty id here makes the Id getter
            // generate a GUID on the next read.
            this.m_Id = id;
            SetPACTwareDescriptor(objecttyp, version);
        }

        /// <summary> Die Basisklasse clsPWBaseClass implementiert die Schnittstelle IPACTwareDescriptor.
        /// <para>Setzt bzw. liefert die Werte für die vordefinierten Eigenschaften.</para></summary>
		/// <param name="objecttyp"> Typ der PACTware-Erweiterungsklassenobjekt.</param>
		/// <param name="version"> Erscheinungsform der Version feststellen.</param>
        protected void SetPACTwareDescriptor(PACTwareEnumObjectTyp objecttyp, string version)
        {
            this.m_ObjectTyp = objecttyp;
            // Setting an empty version leaves the Version getter to fill it from the class's own
            // assembly on the next read.
            this.m_Version = version;
        }

		/// <summary> Gibt die Icon-Referenzen frei.
        /// </summary>
        protected override bool Dispose( bool disposing )
        {
            bool ret = false;

            ret =  true;
            
            // Every branch ends with ret true, so the icon references are always cleared and the
            // base Dispose always runs.
            if (disposing)
            {
                try
                {
                    ret =  true;
                }
                catch (System.Exception) { }
            }
            else
                ret = true;

            if (ret)
            {
                // Only the references are dropped; the icons themselves are not disposed here.
                this.m_CompanyIcon = null;
                this.m_Icon = null;

                ret = base.Dispose(disposing);
            }

            return ret;
        }
    }
}
