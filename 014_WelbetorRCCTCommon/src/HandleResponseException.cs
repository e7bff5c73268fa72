using System;

namespace Welbetor.RCCT.Common
{
	/// <summary>
	/// Exception occurred while processing response.
	/// </summary>
	public class HandleResponseException : Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HandleResponseException()
			: base()
		{
		}
	}
}
