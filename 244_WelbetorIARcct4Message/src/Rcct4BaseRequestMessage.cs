/*
 * Root type for every request message in this namespace; it adds no members to its base and only
 * carries the known-type list.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.BaseMessage;

namespace Welbetor.IA.Rcct4.Message
{
	/// <summary>
	/// Listing these lets a DataContractSerializer rebuild a derived request that is sent as this
	/// base type.
	/// </summary>
	[DataContract,
     KnownType(typeof(Request.Rcct4StandardCalculationRequestMessage)),
     KnownType(typeof(Request.Rcct4AdvancedCalculationRequestMessage)),
     KnownType(typeof(Request.Rcct4AdvancedDownloadRequestMessage)),
     KnownType(typeof(Request.GetOnlineStateRequestMessage)),
     KnownType(typeof(Request.Rcct4GetSetInfoRequestMessage)),
     KnownType(typeof(Request.Rcct4StandardDownloadRequestMessage))]
	public class Rcct4BaseRequestMessage : RcctBaseRequestMessage
	{
	}
}
