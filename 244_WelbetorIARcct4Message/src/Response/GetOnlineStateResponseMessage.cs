using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Message.Response
{
	/// <summary>
	/// オンライン状態取得のレスポンスメッセージクラス
	/// </summary>
	[DataContract]
	public class GetOnlineStateResponseMessage : Rcct4BaseResponseMessage
	{
		#region プロパティ

		/// <summary>
		/// オンライン状態の取得または設定を行うプロパティ
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IsOnline { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// オンライン状態を指定して、<see cref="GetOnlineStateResponseMessage"/> クラスの新しい instance を初期化します。
		/// </summary>
		/// <param name="isOnline">true:オンライン状態</param>
		public GetOnlineStateResponseMessage(bool isOnline)
		{
			// IsRequired makes deserialization fail when the element is absent, instead of quietly
			// reading false as offline.
			IsOnline = isOnline;
		}

		#endregion
	}
}
