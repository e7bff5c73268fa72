/*
 * Wraps an FCW request message in a DTM advanced-function request for data-contract serialization,
 * handing the invoke id to the base constructor.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages
{
	[DataContract]
    [KnownType(typeof(FcwRequestMessage))]
	public class FcwDtmRequestMessage : AdvancedFunctionDtmRequestMessage
	{
		/// <summary>
		/// IsRequired makes deserialization fail when this member is absent.
		/// </summary>
		[DataMember(IsRequired = true)]
		public FcwRequestMessage FcwRequestMessage { get; set; }

		public FcwDtmRequestMessage(Guid invokeId, FcwRequestMessage fcwRequestMessage) : base(invokeId)
		{
			FcwRequestMessage = fcwRequestMessage;
		}
	}
}
