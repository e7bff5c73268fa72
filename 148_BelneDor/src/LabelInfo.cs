
namespace BelneDor
{
    /// <summary>
    /// For each language (always?) there is a LabelInfo object for each variable
    /// </summary>
    public class LabelInfo
    {
        private string	m_strID;
        private string	m_data;

        public LabelInfo()
        {
            m_strID	= null;
            m_data	= null;
        }

        public LabelInfo(string id, string strVal)
        {
            m_strID	= id;
            m_data	= strVal;
        }

        public string ID
        {
            get { return m_strID; }
            set { m_strID = value; }
        }
        public string Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

    } //end of class LabelInfo
}
