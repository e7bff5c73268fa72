/*
 * Gives a loaded Advanced UI view model its link to the device: two callbacks that
 * QualeNorFunctionBase invokes on close and on online-state changes, plus connection and parameter
 * reads that go to CommInterface.
 */
using System;
using QualeNor.WN100.Interface;

namespace QualeNor.WN100.Functions
{
    public class AdvancedFunctionAdaptor : IFunctionAdaptor
    {
        #region IFunctionAdaptor メンバー
        /// <summary>
        /// AdvancedUIの終了を伝えるイベント
        /// </summary>
        public Func<bool> OnClose
        {
            // Null until assigned; QualeNorFunctionBase.CloseQualeNor calls it only when set and
            // ignores its result.
            get;
            set;
        }

        /// <summary>
        /// オンライン状態変更を伝えるイベント
        /// </summary>
        public Func<bool, bool> OnOnlineStateChanged
        {
            // QualeNorFunctionBase.OnOnlineStateChanged passes the new state here, skips the call
            // while this is null, and discards the return value.
            get;
            set;
        }

        /// <summary>
        /// 装置へのオンライン状態を返す
        /// </summary>
        /// <returns>オンライン:true</returns>
        public bool IsConnected()
        {
            bool ret;

            // The connection state comes back through the out argument.
            CommInterface.IsConnected(out ret);
            return ret;
        }

        /// <summary>
        /// パラメータを読み出す
        /// </summary>
        /// <param name="index">index番号</param>
        /// <param name="subindex">sub-index番号</param>
        /// <param name="byteArray">返されるデータ</param>
        /// <param name="dataLen">返されるデータのデータサイズ</param>
        /// <returns>処理結果(正常終了該当なし)</returns>
        public int ReadParameter(ushort index, ushort subindex, ref byte[] byteArray, ref short[] dataLen)
        {
            // Index and sub-index pass straight through. The ref arrays let the callee replace
            // them, and its integer status is returned unchanged.
            return CommInterface.CommReadISA100(index, subindex, ref byteArray, ref dataLen);
        }
        #endregion
    }
}
