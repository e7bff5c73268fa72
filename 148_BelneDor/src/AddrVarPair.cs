namespace BelneDor
{
	/// <summary>
	/// Summary description for AddrVarPair.
	/// </summary>
	public struct AddrVarPair
	{
		/// <summary>
		/// Plain value pair; copies are independent, so changing a copy leaves the list entry
		/// unchanged.
		/// </summary>
		public int Addr;
		public string Label;
		public AddrVarPair(int argAddr,string argLabel)
		{
			Addr = argAddr;
			Label = argLabel;
		}
	}
}
