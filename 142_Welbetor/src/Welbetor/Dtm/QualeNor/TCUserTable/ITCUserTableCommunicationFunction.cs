using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// 通信処理を行うためのクラスが実装するインタフェースです．
    /// AdvLibrary.dllに通信処理として使用できるメソッドが定義されています．
    /// 下記のメソッド以外は削除しないでください．
    /// </summary>
    public interface ITCUserTableCommunicationFunction
    {
        /// <summary>
        /// 読込処理
        /// </summary>
        void Loading();

        /// <summary>
        /// 終了処理
        /// </summary>
        void UnLoading();

        /// <summary>
        /// 各Pointの値を入力パラメータに設定する．
        /// </summary>
        void SetDeviceValue(int index, float value_x, float value_y);

        /// <summary>
        /// 通信状態を参照
        /// </summary>
        bool GetCommunicationStatus();

        /// <summary>
        /// Pointの状態を設定する．
        /// </summary>
        void UpdateState(int index);

        /// <summary>
        /// 表示を更新する
        /// </summary>
        void UpdateView();

        /// <summary>
        /// The points that make up the table, shared with the view.
        /// </summary>
        ObservableCollection<PointParameterViewModel> PointParameterList { set; get; }

        /// <summary>
        /// The argument is the number of points the user has selected as valid.
        /// </summary>
        void SetSelectedValidPointIndex(int validPoint);

        int GetValidPoint();

        #region 通信関連メソッド
        /// <summary>
		/// UserTableインターフェース通信
		/// </summary>
		/// <param name="cmd">要求コマンド(readest or writeest)</param>
		/// <returns>応答通信データ</returns>
		byte[] CommunicationDevice(short cmd, byte[] Reqeust);

		/// <summary>
		/// UserTable生データ読込通信
		/// </summary>
		/// <param name="blockTag">BLOCKのタグ名</param>
		/// <param name="paramName">Parameter名</param>
		/// <param name="elementName">Element名</param>
		/// <param name="responseData">読み込んだUserTable</param>
		/// <param name="dataLength">読込みデータ長</param>
		/// <returns>-118:データサイズ不正、-99:通信エラー、-1ファイルオープンエラー。読込み成功の場合は1</returns>
		int CommunincationRead(string blockTag, string paramName, string elementName, ref byte[] responseData, ref short[] dataLength);

		/// <summary>
		/// UserTable生データ書込通信
		/// </summary>
		/// <param name="blockTag">BLOCKのタグ名</param>
		/// <param name="paramName">Parameter名</param>
		/// <param name="elementName">Element名</param>
		/// <param name="requestData">書き込むUserTable</param>
		/// <param name="dataLength">書き込むUserTable長</param>
		/// <returns>-98;事前チェックエラー、-97;更新するデータが設定してありません、-99:通信エラー、-1:ファイルオープンエラー、0:システム依存例外、1:正常終了</returns>
		int CommunincationWrite(string blockTag, string paramName, string elementName, byte[] requestData, short dataLength);

        /// <summary>
        /// 複数シンボル読み込み
        /// </summary>
        /// <param name="symNames">読み込みたいシンボル名リスト</param>
        /// <returns>シンボル名をキーとし、値のbyte配列を持つDictionaryを返す</returns>
        Dictionary<string, byte[]> GetItemValue(List<string> symNames);

        /// <summary>
        /// MessageBoxを表示する
        /// </summary>
        /// <param name="callbackAction">ユーザが使用してるボタンのイメージが外部ダイアログと内部ダイアログが異なる場合、callbackActionを使用してください。</param>
        bool ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, Action<MessageBoxResult> callbackAction = null);
		#endregion
    }
}
