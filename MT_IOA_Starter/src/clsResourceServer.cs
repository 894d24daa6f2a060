using System;
using System.Data;
using System.IO;

namespace MT_IOA_Starter
{
    /// <summary>
    /// Text table of the add-in. Init loads it from a file beside MT_IOA_Starter.dll; getText gives
    /// a text by its id.
    /// </summary>
    public class clsResourceServer
    {
        private DataTable m_Texts = null;

        /// <summary>
        /// Loads the table (columns Id and Text) from the data file; false when it cannot be read.
        /// </summary>
        public bool Init(string filename)
        {
            bool retok = false;

            try
            {
                DataSet data = new DataSet();
                data.ReadXml(Path.Combine(Path.GetDirectoryName(typeof(clsResourceServer).Assembly.Location), filename));
                if (data.Tables.Count > 0)
                {
                    m_Texts = data.Tables[0];
                    retok = true;
                }
            }
            catch (Exception) { }

            return retok;
        }

        /// <summary>
        /// The text of the id; "" for an unknown id or when no table was loaded.
        /// </summary>
        public string getText(string id)
        {
            string ctext = "";

            if (m_Texts != null)
            {
                foreach (DataRow row in m_Texts.Rows)
                {
                    if (row["Id"].ToString() == id)
                    {
                        ctext = row["Text"].ToString();
                        break;
                    }
                }
            }

            return ctext;
        }
    }
}
