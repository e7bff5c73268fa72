using System.Collections;

namespace BelneDor
{
	/// <summary>
	/// Summary description for DDArray.
	/// </summary>
	public class DDArray : ParInfo
	{
		/// <summary>
		/// Holds the sub-items of the array, with no type checking on keys or values.
		/// </summary>
		public Hashtable m_htArrayItems;													//所有Sub-Item

		public DDArray()
		{
			m_htArrayItems = new Hashtable();
		}
	}
}
