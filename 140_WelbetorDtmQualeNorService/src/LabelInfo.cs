/*
 * Mutable pair of an ID string and a data string, read and written through the ID and Data
 * properties with no checks.
 */
namespace Welbetor.Dtm.QualeNor.Service
{
	public class LabelInfo
	{
		private string m_strID;
		private string m_data;
        /// <summary>
        /// Leaves both fields null, so callers reading ID or Data must handle null until they are
        /// set.
        /// </summary>
        public LabelInfo()
        {
            m_strID = null;
            m_data = null;
        }

        public LabelInfo(string id,string strVal)
        {
            m_strID = id;
            m_data = strVal;
        }

        public string ID
        {
            get
            {
                return m_strID;
            }
            set
            {
                m_strID = value;
            }
        }

        public string Data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
   }
}
