/*
 * Root type for the response messages; it adds no members to its base and serves to hold the
 * known-type registrations.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.BaseMessage;

namespace Welbetor.IA.Rcct4.Message
{
	/// <summary>
	/// The serializer resolves a derived response that is sent as this base type through these
	/// entries.
	/// </summary>
	[DataContract,
     KnownType(typeof(Response.GetOnlineStateResponseMessage)),
     KnownType(typeof(Response.Rcct4StandardCalculationResponseMessage)),
     KnownType(typeof(Response.Rcct4StandardCalculationResponseMessage)),
     KnownType(typeof(Response.Rcct4AdvancedCalculationResponseMessage)),
     KnownType(typeof(Response.Rcct4AdvancedDownloadResponseMessage)),
     KnownType(typeof(Response.Rcct4GetSetInfoResponseMessage))]
	public class Rcct4BaseResponseMessage : RcctBaseResponseMessage
	{
	}
}
