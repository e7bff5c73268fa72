namespace BelneDor
{
    /// <summary>
    /// An entry of a module's display list or status tree, read from the module configuration:
    /// the parameter (or label) it names, the bit of that parameter it stands for (-1 for none)
    /// and its status category. Display code may flip BitIndex's sign and change Category.
    /// </summary>
    public class ActXItemID
    {
        private string m_strParNameID;
        private long m_lBitIndex;
        private TStatusCategory m_eCategory;

        public ActXItemID(string parNameID, long bitIndex, TStatusCategory category)
        {
            m_strParNameID = parNameID;
            m_lBitIndex = bitIndex;
            m_eCategory = category;
        }

        public string ParNameID
        {
            get { return m_strParNameID; }
        }

        public long BitIndex
        {
            get { return m_lBitIndex; }
            set { m_lBitIndex = value; }
        }

        public TStatusCategory Category
        {
            get { return m_eCategory; }
            set { m_eCategory = value; }
        }
    }
}
