using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Message.Response
{
	/// <summary>
	/// CCT3変換標準ダウンロードのレスポンスメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4StandardDownloadResponseMessage : Rcct4BaseResponseMessage
	{
		/// <summary>
		/// エラーメッセージの取得を行うプロパティ
		/// </summary>
		[DataMember]
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="errorMessage">エラーメッセージ</param>
		public Rcct4StandardDownloadResponseMessage(string errorMessage)
		{
			// The text is carried as given, and null passes through unchanged.
			ErrorMessage = errorMessage;
		}


	}
}
