using System;

namespace QualeNor.WN100.Interface
{
    /// <summary>
    /// WN100 AdvancedUIとDTMの間のインタフェース。
    /// DTM側(QualeNor.WN100.Functions)が実装し、AdvancedUIのViewModelのInitializeに渡す。
    /// </summary>
    public interface IFunctionAdaptor
    {
        /// <summary>
        /// AdvancedUIの終了を伝えるイベント(ViewModelが登録する)
        /// </summary>
        Func<bool> OnClose { get; set; }

        /// <summary>
        /// オンライン状態変更を伝えるイベント(ViewModelが登録する)
        /// </summary>
        Func<bool, bool> OnOnlineStateChanged { get; set; }

        /// <summary>
        /// 装置へのオンライン状態を返す
        /// </summary>
        /// <returns>オンライン:true</returns>
        bool IsConnected();

        /// <summary>
        /// パラメータを読み出す
        /// </summary>
        /// <param name="index">index番号</param>
        /// <param name="subindex">sub-index番号</param>
        /// <param name="byteArray">返されるデータ</param>
        /// <param name="dataLen">返されるデータのデータサイズ</param>
        /// <returns>処理結果(0:正常終了)</returns>
        int ReadParameter(ushort index, ushort subindex, ref byte[] byteArray, ref short[] dataLen);
    }
}
