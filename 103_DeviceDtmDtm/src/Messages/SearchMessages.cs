/*
 * Request and response pair for a search that reads item values by symbol name. The request holds
 * a function id, a list of symbol names and a flag. The response returns per-name dictionaries of
 * result bytes, response codes and device statuses, along with communication error data and an
 * optional list of operation results. Both types also have parameterless constructors. Their
 * properties have protected setters, except the two response properties that are fully public.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// Serch処理リクエスト
    /// </summary>
    [DataContract]
    public class GetSearchedItemValueRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// The list reference is stored as passed, so later changes the caller makes to it show
        /// through SymName. The flag defaults to false when it is omitted.
        /// </summary>
        public GetSearchedItemValueRequestMessage(int functionId, List<string> _symName, bool useDragonX = false)
        {
            this.FunctionId = functionId;
            this.SymName = _symName;
            this.UseDragonX = useDragonX;
        }

        public GetSearchedItemValueRequestMessage() { }

        /// <summary>
        /// FunctionID
        /// </summary>
        [DataMember]
        public int FunctionId { get; protected set; }

        /// <summary>
        /// Serch対象 variableのsym_name
        /// </summary>
        [DataMember]
        public List<string> SymName { get; protected set; }

        /// <summary>
        /// DragonCommand使用有無
        /// </summary>
        [DataMember]
        public bool UseDragonX { get; protected set; }
    }

    /// <summary>
    /// Serch処理レスポンス
    /// </summary>
    [DataContract]
    public class GetSearchedItemValueResponseMessage : DtmResponseMessage
    {
        public GetSearchedItemValueResponseMessage(
            Dictionary<string, byte[]> results,
            Dictionary<string, byte> responseCodes,
            Dictionary<string, byte> deviceStatuses,
            bool isCommunicationError = false,
            List<Fdt.Dtm.Infrastructure.DataTypes.OperationResult> opeRets = null
            )
        {
            this.Results = results;
            this.ResponseCodes = responseCodes;
            this.DeviceStatuses = deviceStatuses;
            // Only a boolean reaches the error data, and the message passed along with it is
            // always an empty string here.
            this.CommunicationError = new Fdt.Dtm.Infrastructure.DtmMessages.CommunicationErrorData(isCommunicationError, "");
            this.OperationResults = opeRets;
        }

        /// <summary>
        /// This constructor leaves every property at its default, so the dictionaries and
        /// CommunicationError stay null.
        /// </summary>
        public GetSearchedItemValueResponseMessage() { }

        /// <summary>
        /// Serch結果
        /// </summary>
        [DataMember]
        public Dictionary<string, byte[]> Results { get; protected set; }

        /// <summary>
        /// ResponseCode
        /// </summary>
        [DataMember]
        public Dictionary<string, byte> ResponseCodes { get; protected set; }

        /// <summary>
        /// DeviceStatus
        /// </summary>
        [DataMember]
        public Dictionary<string, byte> DeviceStatuses { get; protected set; }

        /// <summary>
        /// 通信エラーの有無
        /// </summary>
        [DataMember]
        public Fdt.Dtm.Infrastructure.DtmMessages.CommunicationErrorData CommunicationError { get; set; }
        [DataMember]
        public List<Fdt.Dtm.Infrastructure.DataTypes.OperationResult> OperationResults { get; set; }
    }
}
