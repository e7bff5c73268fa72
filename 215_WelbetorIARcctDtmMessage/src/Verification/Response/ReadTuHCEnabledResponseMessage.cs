/*
 * Response carrying an integer TuHCEnableSts status and a settable success flag.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region ReadTuHCEnabledResponseMessage
	[DataContract]
	public class ReadTuHCEnabledResponseMessage
		: AdvancedFunctionDtmResponseMessage
	{
		[DataMember]
		public int TuHCEnableSts
		{
			get;
			set;
		}
		[DataMember]
		public bool IsSuccessed
		{
			get;
			set;
		}
		/// <summary>
		/// Only the status is set; IsSuccessed stays false until the caller assigns it.
		/// </summary>
		public ReadTuHCEnabledResponseMessage(int tuHCEnableSts)
		{
			this.TuHCEnableSts = tuHCEnableSts;
		}
	}
	#endregion
}
