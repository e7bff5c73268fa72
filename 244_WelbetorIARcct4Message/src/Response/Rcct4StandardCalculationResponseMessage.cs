/*
 * Returns the outcome of a standard calculation with the same members as the advanced calculation
 * response: ID references, a revision, result rows, UI error entries and a BL error text buffer.
 * Each of these is created on first read, so code that builds the response appends through the
 * properties without creating them first.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Message.Response
{
	/// <summary>
	/// 標準計算レスポンスメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4StandardCalculationResponseMessage : Rcct4BaseResponseMessage
	{
		private List<IDReference> mIDReferences = null;
                               
		private List<Result> mResultData = null;
                               
		private List<UIErrorMessage> mUIErrorMessages = null;
                               
		/// <summary>
		/// This is the only member with a public setter. A null assignment is tolerated because the
		/// getter rebuilds an empty StringBuilder on the next read.
		/// </summary>
		private StringBuilder mBLErrorMessages = null;


		/// <summary>
		/// ID情報プロパティ
		/// </summary>
		[DataMember]
		public List<IDReference> IDReferences
		{
			get
			{
				if (mIDReferences == null)
				{
					mIDReferences = new List<IDReference>();
				}

				return mIDReferences;
			}
		}

		/// <summary>
		/// RevisionNoプロパティ
		/// </summary>
		[DataMember]
		public string Revision { get; set; }

		/// <summary>
		/// Resultsプロパティ
		/// </summary>
		[DataMember]
		public List<Result> Results
		{
			get
			{
				if(mResultData == null)
				{
					mResultData = new List<Result>();
				}

				return mResultData;
			}
		}

		/// <summary>
		/// UIErrorMessagesプロパティ
		/// </summary>
		[DataMember]
		public List<UIErrorMessage> UIErrorMessages
		{
			get
			{
				if (mUIErrorMessages == null)
				{
					mUIErrorMessages = new List<UIErrorMessage>();
				}

				return mUIErrorMessages;
			}
		}

		/// <summary>
		/// BLErrorMessagesプロパティ
		/// </summary>
		[DataMember]
		public StringBuilder BLErrorMessages
		{
			get
			{
				// Example: assign null, then read the property twice, and both reads return the
				// same newly created builder.
				if (mBLErrorMessages == null)
				{
					mBLErrorMessages = new StringBuilder();
				}

				return mBLErrorMessages;
			}
			set
			{
				mBLErrorMessages = value;
			}
		}
	}
}
