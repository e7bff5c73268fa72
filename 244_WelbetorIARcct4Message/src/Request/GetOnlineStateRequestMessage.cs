using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Message.Request
{
	/// <summary>
	/// オンライン状態取得のリクエストメッセージクラス
	/// </summary>
	[DataContract]
	public class GetOnlineStateRequestMessage : Rcct4BaseRequestMessage
	{
	}
}
