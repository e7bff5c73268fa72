/*
 * Request and response messages for reading item values by symbol name. The request carries a
 * function id, a list of symbol names and a UseDragonX flag that defaults to false. The response
 * returns three string-keyed dictionaries, holding result bytes, response codes and device
 * statuses, plus a CommunicationErrorData.
 */
using System;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueRequestMessage : DtmRequestMessage
    {
        public GetItemValueRequestMessage(int functionId, List<string> _symName, Boolean useDragonX = false)
        { 
            this.FunctionId = functionId;
            this.SymName = _symName;
            this.UseDragonX = useDragonX;
        }
        /// <summary>
        /// Leaves FunctionId at 0, SymName null and UseDragonX false; derived types can fill them
        /// through the protected setters.
        /// </summary>
        public GetItemValueRequestMessage() { }


        [DataMember]
        public int FunctionId { get; protected set; }
        [DataMember]
        public List<string> SymName { get; protected set; }
        [DataMember]
        public Boolean UseDragonX { get; protected set; }
    }

    [DataContract]
    public class GetItemValueResponseMessage : DtmResponseMessage
    {
        public GetItemValueResponseMessage(Dictionary<string, byte[]> results, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, bool isCommunicationError = false)
        {
            this.Results = results;
            this.ResponseCodes = responseCodes;
            this.DeviceStatuses = deviceStatuses;
            this.CommunicationError = new CommunicationErrorData(isCommunicationError);
        }
        /// <summary>
        /// Leaves all three dictionaries and CommunicationError null until they are set.
        /// </summary>
        public GetItemValueResponseMessage() { }

        [DataMember]
        public Dictionary<string, byte[]> Results { get; protected set; }
        [DataMember]
        public Dictionary<string, byte> ResponseCodes { get; protected set; }
        [DataMember]
        public Dictionary<string, byte> DeviceStatuses { get; protected set; }
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
    }
}
