using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes.Download;

namespace Welbetor.IA.Rcct4.Message.Response
{
	/// <summary>
	/// 基準器使用情報一覧取得イベントのレスポンスメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4GetSetInfoResponseMessage : Rcct4BaseResponseMessage
	{
		#region プロパティ

		/// <summary>
		/// 取得した選択セットインデックス情報（起動時の選択セットインデックス位置）の取得を行うプロパティ
		/// </summary>
		[DataMember]
		public int SelectedSet { get; private set; }

		/// <summary>
		/// セット情報のIEnumerableオブジェクト情報の取得を行うプロパティ
		/// </summary>
		[DataMember]
		public IEnumerable<SetInfoArgs> SetInfo { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// セット情報のIEnumerableオブジェクト情報を指定して、<see cref="Rcct4GetSetInfoResponseMessage"/> クラスの新しい instance を初期化します。
		/// </summary>
		/// <param name="setInfo">セット情報のIEnumerableオブジェクト</param>
		/// <param name="selectedSet">選択セットインデックス情報</param>
		public Rcct4GetSetInfoResponseMessage(List<SetInfoArgs> setInfo, int selectedSet)
		{
			// SelectedSet is an index into SetInfo, for example 0 for the first set. Nothing here
			// checks that it falls inside the list.
			SetInfo = setInfo;
			SelectedSet = selectedSet;
		}

		#endregion

	}
}
