/*
 * Holds an ID and a text value as a pair with read-write properties. It can be built empty and
 * filled property by property, or created directly with both values.
 */
using QualeNor.Model.Variables;

namespace QualeNor.Model
{
    public class LabelInfo
    {
        //ID
        private string m_strID;
        //Content
        private string m_data;

        //必須這樣宣告，否則會造成 XML serializer 錯誤;

        public LabelInfo()
        {
            m_strID = null;
            m_data = null;
        }
    
        public LabelInfo(string id, string strVal)
        {
            m_strID = id;
            m_data = strVal;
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
    }
}
