namespace DTMAxfService
{
	/// <summary>
	/// Summary description for LocalDefinitions.
	/// </summary>
	public class LocalDefinitions
	{
		#region public const string
		/// <summary>
		/// These must match the Guid and ProgId attributes on ModAXFService.
		/// </summary>
		public const string DTM_CLASSID  = "F52312D9-7552-4872-992C-4761BA8CD17B";
		public const string DTM_PROGID    = "DTMAxfService.ModAXFService";
		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		public LocalDefinitions()
		{
		}

	}
}
