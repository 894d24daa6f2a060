/*
 * Describes one menu entry: its caption, checked and enabled state, icon, parent entry,
 * user-interface type and that type's extra info. All of these values are set by the constructor
 * and afterwards can only be read through getters. The Id comes from the base descriptor, and
 * clsPWMenu uses it to tell items apart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PWBaseAddin.BaseClasses;
using PWID;
using PWID.Interfaces;
using PWID.Enumerations;

namespace PWBaseAddin.HelperClasses
{
    public class clsPWMenuItem : clsPWBaseClass, IPACTwareMenuItem
    {
        string m_Caption = "";
        bool m_Checked = false;
        bool m_Enabled = false;
        System.Drawing.Icon m_Icon = null;
        clsPWMenuItem m_Parent = null;
        PACTwareEnumUserinterfaceType m_UITyp = PACTwareEnumUserinterfaceType.None;
        String m_UiTypInfo = "";

        /// <summary>
        /// Arguments are stored as given without checks, so a null parent, icon or caption is kept
        /// as is.
        /// </summary>
        public clsPWMenuItem(string caption, bool menuchecked, bool enabled, Icon icon, clsPWMenuItem parent, PACTwareEnumUserinterfaceType uityp, string uitypinfo)
		{
			//Base-Constructor
			this.SetPACTwareDescriptor("", PACTwareEnumObjectTyp.Other, "");

			m_Caption = caption;
			m_Checked = menuchecked;
			m_Enabled = enabled;
			m_Icon = icon;
			m_Parent = parent;
			m_UITyp = uityp;
			m_UiTypInfo = uitypinfo;
		}

        /// <summary>
        /// Only forwards to the base, so the icon and parent references stay held.
        /// </summary>
        protected override bool Dispose(bool disposing)
		{
			bool Returnvalue = false;

			Returnvalue = base.Dispose(disposing);

			return Returnvalue;
		}

		public string Caption
	    {
		    get
		    {
			    return m_Caption;
		    }

	    }

	    public bool Checked
	    {
		    get
		    {
			    return m_Checked;
		    }
	    }

        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
        }

	    public Icon Icon
	    {
		    get
		    {
			    return m_Icon;
		    }
	    }

        /// <summary>
        /// Interface view of the same reference that the public Parent property returns with its
        /// concrete type.
        /// </summary>
        IPACTwareMenuItem IPACTwareMenuItem.Parent
	    {
		    get
		    {
			    return m_Parent;
		    }
	    }

        public PACTwareEnumUserinterfaceType UiTyp
	    {
		    get
		    {
			    return m_UITyp;
		    }
	    }

	    public string UiTypInfo
	    {
		    get
		    {
			    return m_UiTypInfo;
		    }
	    }

	    /// <summary>
	    /// Comes from the base class's explicit IPACTwareDescriptor member, and clsPWMenu relies on
	    /// it to find, reject duplicate and remove items.
	    /// </summary>
	    public string Id
	    {
		    get
		    {
                return ((IPACTwareDescriptor)this).Id;
		    }
	    }

        public clsPWMenuItem Parent
	    {
		    get
		    {
			    return m_Parent;
		    }
	    }
    }
}
