/*
 * Sealed request with no members of its own beyond the invoke id given to the base.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
	[DataContract]
	public sealed class CheckOptFunctionCodeRequestMessage
		: AdvancedFunctionDtmRequestMessage
	{
		public CheckOptFunctionCodeRequestMessage(Guid invokeId)
            : base(invokeId) { }
	}
}
