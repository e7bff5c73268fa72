/*
 * A command object for the GetItemValue function. Execute sends the symbol names only while
 * Communication reports a connection, and the reply callback stores the response data, response
 * codes, device statuses and error data, then sets the completion flag. OnFinish passes all four
 * to the caller's callback asynchronously. The command is non-blocking and never reports itself as
 * the same as another command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// <see cref="IEddlCommunicationCmd"/>の実装クラスです。
    /// <para>
    ///   Eddlの通信機能である<see cref="CmdType.ReadItemValue()">ReadItemValue</see>
    ///   を行うオブジェクト。
    /// </para>
    /// </summary>
    public class ReadItemValueCmd : CommunicationFunctionCmd
    {
        #region Private Fields

        /// <summary>
        /// 応答データ格納のクラスです。
        /// </summary>
        Dictionary<string, byte[]> responses = new Dictionary<string, byte[]>();

        /// <summary>
        /// 応答コード格納のクラスです。
        /// </summary>
        Dictionary<string, Byte> responseCodes = new Dictionary<string, Byte>();

        /// <summary>
        ///  デバイスステータス格納のクラスです。
        /// </summary>
        Dictionary<string, Byte> deviceStatuses = new Dictionary<string, Byte>();


        /// <summary>
        /// Stays null until Execute sets it. It is then either the reply's own error data or a
        /// record built with true and an empty message.
        /// </summary>
        private CommunicationErrorData commError;
        #endregion Private Fields

   
        /// <summary>
        ///  DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイスを表す4取得します。
        /// </summary>
        public IWpfEddlCommunicateFunction Communication { get; private set; }

        private Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null;
        /// <summary>
        /// クラス<see cref="ReadItemValueCmd">ReadItemValueCmd</see>のインスタンスを初期化を行います。
        /// </summary>
        /// <param name="communication">DTMのミドルウェアコンポーネントとの通信機能を実行するインターフェイス</param>
        /// <param name="symNames">大文字と小文字を区別するシンボル​​名の一覧</param>
        /// <param name="callbackAction">コールバック関数(応答データ, 応答コード, デバイスステータス, 通信エラーデータ)</param>
        /// <param name="useDragonX">DragonXのオプションを保持するフラグ</param>
        public ReadItemValueCmd(IWpfEddlCommunicateFunction communication, List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false)
        {
            Communication = communication;
            SymbolNames = symNames;
            UseDragonX = useDragonX;
            this.callbackAction = callbackAction;
        }

        /// <summary>
        ///  大文字と小文字を区別するシンボル名の一覧を取得します。
        /// </summary>
        public List<string> SymbolNames { get; set; }

        /// <summary>
        ///  読み取り要求中のパラメータが多いなら，データ分割のオプションが必要かどうかを知る値を取得します。
        /// </summary>
        public bool UseDragonX { get; set; }

        /// <summary>
        /// 応答の格納されるアドレスを取得します。
        /// </summary>
        public Dictionary<string, byte[]> Responses { get { return responses; } }

        /// <summary>
        /// 応答コードが配列格納のアドレスを取得します。
        /// </summary>
        public Dictionary<string, byte> ResponseCodes { get { return responseCodes; } }

        /// <summary>
        ///  デバイスステータス一覧のアドレスを取得します。
        /// </summary>
        public Dictionary<string, byte> DeviceStatuses { get { return deviceStatuses; } }

        /// <summary>
        /// 通信が失敗時のエラーデータを取得します。
        /// </summary>
        public CommunicationErrorData CommError
        {
            get
            {
                return commError;
            }
            set
            {
                commError = value;
            }
        }

        /// <summary>
        /// A private wrapper over callbackAction. OnFinish reads the callback through it.
        /// </summary>
        Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> CallbackAction { get { return callbackAction; } set { callbackAction = value; } }

        /// <summary>
        /// Eddlの通信機能であるGetItemValueを実行します。
        /// </summary>
        /// <returns> 通信可能ならtrue</returns>
        bool isCommplelted = false;
        public override bool Execute()
        {
            // Reset before sending, so IsCommplelted reads false until the reply arrives or
            // sending is refused.
            isCommplelted = false;
            // The connection is checked before anything is sent. When it is down, control skips to
            // the error path at the end.
            if (Communication != null && Communication.GetCommunicationStatus())
            {
                Communication.GetItemValue(SymbolNames, (Dictionary<string, byte[]> responses, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, CommunicationErrorData commError) =>
                 {
                     // Checked again in the reply, because the connection can drop between sending
                     // and answering. In that case the dictionaries are left untouched and an
                     // error record is stored.
                     if (Communication.GetCommunicationStatus())
                     {
                         // Each dictionary in the reply is passed to CopyDictionary only when it
                         // is non-null and non-empty.
                         if (responses != null && responses.Count > 0)
                         {
                             this.Responses.CopyDictionary(responses);
                         }
                         if (responseCodes != null && responseCodes.Count > 0)
                         {
                             this.ResponseCodes.CopyDictionary(responseCodes);
                         }
                         if (deviceStatuses != null && deviceStatuses.Count > 0)
                         {
                             this.DeviceStatuses.CopyDictionary(deviceStatuses);
                         }
                         // The reply's error data is stored as given, and it may be null.
                         CommError = commError;
                     }
                     else
                     {
                         CommError = new CommunicationErrorData(true, "");
                     }
                     isCommplelted = true;
                });
                return true;
            }
            // Both a null Communication and no connection end here: an error record is stored, the
            // command is marked complete and false is returned.
            CommError = new CommunicationErrorData(true, "");
            isCommplelted = true;
            return false;
        }

        public override bool IsCommplelted { get { return this.isCommplelted; } }

        public override void OnFinish()
        {
            base.OnFinish();
            if (CallbackAction != null)
            {
                // BeginInvoke runs the callback asynchronously. responseCodes is the same
                // dictionary that ResponseCodes exposes.
                CallbackAction.BeginInvoke(Responses, responseCodes, DeviceStatuses, CommError, null, null);
            }
        }
        public override bool IsSameCmd(IEddlCommunicationCmd cmd)
        {
            return false;
        }

        public override string ToString()
        {
            // For example, CmdId 7 with names a and b gives "7 : GetItemValue() -> a,b".
            var symNameStr = string.Join(",", this.SymbolNames);
            return string.Format("{0} : {1} -> {2}", this.CmdId.ToString(), "GetItemValue()", symNameStr);
        }

        public override bool IsBlockingCmd { get { return false; } }
    }
}
