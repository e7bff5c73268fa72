using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Message.Request
{
	/// <summary>
	/// 基準器使用情報一覧取得のリクエストメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4GetSetInfoRequestMessage : Rcct4BaseRequestMessage
	{
	}
}
