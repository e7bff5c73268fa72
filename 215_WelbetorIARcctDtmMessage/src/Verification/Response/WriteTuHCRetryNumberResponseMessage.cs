/*
 * Response whose only member is a settable success flag, false until assigned; it has no
 * constructor of its own.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region WriteTuHCRetryNumberResponseMessage
	[DataContract]
	public class WriteTuHCRetryNumberResponseMessage
		: AdvancedFunctionDtmResponseMessage
	{
		[DataMember]
		public bool IsSuccessed
		{
			get;
			set;
		}
	}
	#endregion
}
