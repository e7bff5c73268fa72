using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Message.Response
{
	/// <summary>
	/// オフライン高機能ダウンロードのレスポンスメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4AdvancedDownloadResponseMessage : Rcct4BaseResponseMessage
	{
	}
}
