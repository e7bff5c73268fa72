/*
 * Request and response messages for writing values. They cover item writes keyed by symbol name
 * with raw byte values, single dataset writes by symbol name, an AFP dataset write that adds a
 * Dictionary<string, Guid> of ids, a pre-set of one value, and an apply step by function id.
 * SetItemValueRequestMessage and SetItemValueResponseMessage use protected setters and have
 * parameterless constructors, so derived types such as SetItemValueRequestMessageAFP can fill
 * their members; the other classes keep private setters. Write responses report success as a bool,
 * carry a result map of byte arrays and wrap a communication-error flag in CommunicationErrorData.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;


#endregion

namespace DeviceDtm.Dtm.Messages
{
    #region SetItemValue
    [DataContract]
    public class SetItemValueRequestMessage : DtmRequestMessage
    {
        public SetItemValueRequestMessage(int functionId, Dictionary<string, byte[]> downloadItems)
        {
            FunctionId = functionId;
            DownloadItems = downloadItems;
        }

        /// <summary>
        /// Leaves FunctionId at 0 and DownloadItems null. Derived constructors reach it through
        /// their implicit base call before they assign those members.
        /// </summary>
        public SetItemValueRequestMessage()
        {
        }

        [DataMember]
        public int FunctionId { get; protected set; }

        [DataMember]
        public Dictionary<string, byte[]> DownloadItems { get; protected set; }
    }

    [DataContract]
    public class SetItemValueResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// isCommunicationError defaults to false, so a caller that passes only result and
        /// resultData reports no communication error.
        /// </summary>
        public SetItemValueResponseMessage(bool result, Dictionary<string, byte[]> resultData, bool isCommunicationError = false)
        {
            Result = result;
            ResultData = resultData;
            CommunicationError = new CommunicationErrorData(isCommunicationError, "");
        }

        /// <summary>
        /// Leaves Result false and ResultData and CommunicationError null.
        /// SetItemValueResponseMessageAFP reaches it through its implicit base call.
        /// </summary>
        public SetItemValueResponseMessage()
        {
        }

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public bool Result { get; protected set; }

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public Dictionary<string, byte[]> ResultData { get; protected set; }

        /// <summary>
        /// 通信エラーフラグを設定/取得する。
        /// </summary>
        /// <value>通信エラーフラグ</value>
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
    }
    #endregion

    #region SetDatasetRefValue
    [DataContract]
    public class SetDatasetRefValueRequestMessage : DtmRequestMessage
    {

        /// <summary>
        /// Value and IsValueClear are stored independently, and this class does not check one
        /// against the other.
        /// </summary>
        public SetDatasetRefValueRequestMessage(string _symName, byte[] _value, bool _isValueClear)
        {
            SymName = _symName;
            Value = _value;
            IsValueClear = _isValueClear;
        }

        [DataMember]
        public string SymName { get; private set; }

        [DataMember]
        public byte[] Value { get; private set; }

        [DataMember]
        public bool IsValueClear { get; private set; }
    }


    [DataContract]
    public class SetDatasetRefValueResponseMessage : DtmResponseMessage
    {
        public SetDatasetRefValueResponseMessage()
        {
        }
    }
    #endregion

    #region SetDatasetValue
    /// <summary>
    /// Plain dataset write: one symbol name and one byte value, with no function id.
    /// </summary>
    [DataContract]
    public class SetDatasetValueRequestMessage : DtmRequestMessage
    {

        public SetDatasetValueRequestMessage(string _symName, byte[] _value)
        {
            SymName = _symName;
            Value = _value;
        }

        [DataMember]
        public string SymName { get; private set; }

        [DataMember]
        public byte[] Value { get; private set; }
    }

    [DataContract]
    public class SetDatasetValueResponseMessage : DtmResponseMessage
    {
        public SetDatasetValueResponseMessage()
        {
        }
    }
    #endregion

    /// <summary>
    /// Has the same members as SetItemValueRequestMessageAFP but derives straight from
    /// DtmRequestMessage with private setters, so it is not a SetItemValueRequestMessage.
    /// </summary>
    [DataContract]
    public class SetDatasetValueRequestMessageAFP : DtmRequestMessage
    {

        public SetDatasetValueRequestMessageAFP(Dictionary<string, Guid> ids, int functionId, Dictionary<string, byte[]> downloadItems)
        {
            FunctionId = functionId;
            DownloadItems = downloadItems;
            Ids = ids;
        }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public Dictionary<string, byte[]> DownloadItems { get; private set; }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; private set; }

    }

    [DataContract]
    public class SetDatasetValueResponseMessageAFP : DtmResponseMessage
    {
        /// <summary>
        /// Mirrors SetItemValueResponseMessageAFP member for member while deriving directly from
        /// DtmResponseMessage.
        /// </summary>
        public SetDatasetValueResponseMessageAFP(Dictionary<string, Guid> ids, bool result, Dictionary<string, byte[]> resultData, bool isCommunicationError = false)
        {
            Result = result;
            ResultData = resultData;
            CommunicationError = new CommunicationErrorData(isCommunicationError, "");
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public bool Result { get; protected set; }

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public Dictionary<string, byte[]> ResultData { get; protected set; }

        /// <summary>
        /// 通信エラーフラグを設定/取得する。
        /// </summary>
        /// <value>通信エラーフラグ</value>
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
    }

    #region PreSetItemValue
    [DataContract]
    public class PreSetItemValueRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// The parameters share the names of the symbolName and value properties, so this. is
        /// needed to assign the properties rather than the parameters.
        /// </summary>
        public PreSetItemValueRequestMessage(int functionId, string symbolName, byte[] value)
        {
            FunctionId = functionId;
            this.symbolName = symbolName;
            this.value = value;
        }

        [DataMember]
        public int FunctionId { get; private set; }

        /// <summary>
        /// DataMember uses the member name as written, so these two serialize as symbolName and
        /// value in lower case, unlike FunctionId.
        /// </summary>
        [DataMember]
        public string symbolName { get; private set; }

        [DataMember]
        public byte[] value { get; private set; }
    }

    [DataContract]
    public class PreSetItemValueResponseMessage : DtmResponseMessage
    {
        public PreSetItemValueResponseMessage(bool result)
        {
            Result = result;
        }

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public bool Result { get; private set; }
    }
    #endregion

    #region ApplyAction
    [DataContract]
    public class ApplyActionRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Only the function id is sent, and the matching response has no members.
        /// </summary>
        public ApplyActionRequestMessage(int functionId)
        {
            FunctionId = functionId;
        }

        [DataMember]
        public int FunctionId { get; private set; }
    }

    [DataContract]
    public class ApplyActionResponseMessage : DtmResponseMessage
    {
        public ApplyActionResponseMessage()
        {
        }
    }
    #endregion
}
