using System.Collections;

namespace BelneDor
{
    /// <summary>
    /// Represents a collection parameter that also carries the ParInfo fields of the collection
    /// itself.
    /// </summary>
    public class DDCollection : ParInfo
    {
        /// <summary>
        /// this is the collection of itemid (exact qualifier) and ParInfo object for each item
        /// in the collection.
        /// </summary>
        public	Hashtable	m_htCollectionItems = null;

        public DDCollection()
        {
            // create the Hashtable to store the list of itemid (actually the collectionitem's qualifier)
            // and a ParInfo object of each.			
            m_htCollectionItems = new Hashtable();
        }
    }
}
