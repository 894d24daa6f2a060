/*
 * Holds an ordered list of menu items for the PACTware menu interface, where no two entries share
 * an Id. Adding, removing and looking up items all run under one lock object. Each of them finds
 * its entry with the linear Id search in GetIndex. Items can be fetched either by Id string or by
 * a one-based position. After disposal the list is released and Count reports zero.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;

using PWBaseAddin.BaseClasses;
using PWID;
using PWID.Interfaces;
using PWID.Enumerations;

namespace PWBaseAddin.HelperClasses
{
    public class clsPWMenu  : clsPWBaseClass, IPACTwareMenu
    {

        public clsPWMenu()
		{
			//Base-Constructor
			this.SetPACTwareDescriptor("", PACTwareEnumObjectTyp.Other, "");

			// The list must exist before any Add, Remove or Item call, since those methods index
			// it directly.
			m_Col = new Collection<clsPWMenuItem>();
		}

        protected override bool Dispose(bool disposing)
		{
			bool Returnvalue = false;

			Returnvalue = base.Dispose(disposing);

			// Releasing the list is why Count checks IsDisposed before reading it.
			m_Col = null;

			return Returnvalue;
		}

        //COLLECTION
        private object m_LockObject = new object();

		Collection<clsPWMenuItem> m_Col = null;

        /// <summary>
        /// Read without taking m_LockObject, unlike the other members that touch the list.
        /// </summary>
        public Int64 Count
        {
            get
            {
                Int64 Returnvalue = 0;

                if (!this.IsDisposed)
                {
                    Returnvalue = m_Col.Count;
                }

                return Returnvalue;
            }
        }

        /// <summary>
        /// A string key is matched against item Ids, and any other key is taken as a one-based
        /// position, so key 1 returns m_Col[0]. A missing Id, an out-of-range position or a key
        /// that cannot convert to an integer yields null instead of an exception.
        /// </summary>
        IPACTwareMenuItem IPACTwareMenu.Item(object key)
        {
            IPACTwareMenuItem Returnvalue = null;

            lock (m_LockObject)
            {
                if (key is String)
                {
                    int indx = this.GetIndex((string)key);

                    if (indx >= 0)
                    {
                        Returnvalue = m_Col[indx];
                    }
                }
                else
                {
                    try
                    {
                        Returnvalue = m_Col[Convert.ToInt32(key) - 1];
                    }
                    catch
                    {
                    }
                }
            }

            return Returnvalue;
        }

		/// <summary>
		/// Returns the zero-based position of the first item whose Id equals id, or -1 if none
		/// does. It takes no lock itself, because every caller already holds m_LockObject.
		/// </summary>
		int GetIndex(string id)
	    {
		    int Returnvalue = -1;
            clsPWMenuItem item = null;

		    for (int i = 0; i <= m_Col.Count - 1; i++)
		    {
		        item = m_Col[i];

                if (item.Id == id)
			    {
				    Returnvalue = i;
				    break;
			    }
		    }

		    return Returnvalue;
	    }

		public bool AddMenuItem(clsPWMenuItem item)
	    {
		    bool Returnvalue = false;

            if (item != null)
            {
                lock (m_LockObject)
                {
                    // The item is stored only when no entry has the same Id, so adding a duplicate
                    // returns false.
                    if (this.GetIndex(item.Id) < 0)
                    {
                        m_Col.Add(item);
                        Returnvalue = true;
                    }
                }
            }

		    return Returnvalue;
	    }

		public bool RemoveMenuItem(clsPWMenuItem item)
	    {
		    bool Returnvalue = false;

		    if (item != null)
		    {
                lock(m_LockObject)
			    {
				    // The match is by Id, so a different instance with an equal Id is removed too.
				    int indx = this.GetIndex(item.Id);

				    if (indx >= 0)
				    {
					    m_Col.RemoveAt(indx);
					    Returnvalue = true;
				    }
			    }
		    }

		    return Returnvalue;
	    }

    }
}
