using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Response information for a data access request.
	/// This is an ADVANCED-FDT spefic class and serves
	/// as a base class for other response infos types.
	/// </summary>
	[DataContract(IsReference = true)]	
	public abstract class DataAccessResponseInfo    
	{
		/// <summary>
		/// Protected so that only derived response types can be created; the class holds no members
		/// of its own.
		/// </summary>
		protected DataAccessResponseInfo()
		{
		}	
	}
}
