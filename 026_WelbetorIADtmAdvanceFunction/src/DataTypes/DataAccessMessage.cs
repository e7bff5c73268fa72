using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// DataAccessMessage    
	/// </summary>
	[DataContract(IsReference = true)]
	public abstract class DataAccessMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessMessage"/> class.
		/// </summary>
		protected DataAccessMessage()
		{
		}
	}
}
