using System.Diagnostics.CodeAnalysis;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// Summary description for IDtmOnlineState2.
    /// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Function interfaces allways end with a version number 'Function2'")]	
	public interface IDtmOnlineState2 : IDtmOnlineState
	{
        /// <summary>
        /// Obtain DTM online state property
        /// </summary>
		DtmOnlineState OnlineState { get; }
	}
}
