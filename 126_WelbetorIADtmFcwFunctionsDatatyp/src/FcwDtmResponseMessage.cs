/*
 * Wraps an FCW response message in a DTM advanced-function response for data-contract
 * serialization; the KnownType attributes let the serializer resolve the response and result types
 * carried inside.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages
{
	[DataContract]
    [KnownType(typeof(FcwResponseMessage))]
    [KnownType(typeof(FcwResultInfo))]
    [KnownType(typeof(FcwResult))]
	public class FcwDtmResponseMessage : AdvancedFunctionDtmResponseMessage
	{
		/// <summary>
		/// Respond message to FCW function execution request.
		/// </summary>
		[DataMember(IsRequired = true)]
		public FcwResponseMessage FcwResponseMessage { get; set; }

		/// <summary>
		/// No invoke id is passed here, unlike the request; the base parameterless constructor
		/// runs.
		/// </summary>
		public FcwDtmResponseMessage(FcwResponseMessage fcwResponseMessage)
		{
			FcwResponseMessage = fcwResponseMessage;
		}
	}
}
