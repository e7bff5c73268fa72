/*
 * AFP forms of the item-value read request and response. Each derives from the GetItemValue
 * message of the same role, fills the inherited members in its constructor and adds a
 * Dictionary<string, Guid> Ids carried alongside.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueRequestMessageAFP : GetItemValueRequestMessage
    {
        /// <summary>
        /// The implicit base call needs a parameterless GetItemValueRequestMessage constructor, and
        /// useDragonX is false when the caller omits it.
        /// </summary>
        public GetItemValueRequestMessageAFP(Dictionary<string, Guid> ids, int functionId, List<string> _symName, bool useDragonX = false)
        {
            FunctionId = functionId;
            SymName = _symName;
            UseDragonX = useDragonX;
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }
    }


    [DataContract]
    public class GetItemValueResponseMessageAFP : GetItemValueResponseMessage
    {
        /// <summary>
        /// Results, response codes and device statuses are each keyed by string and stored exactly
        /// as passed in.
        /// </summary>
        public GetItemValueResponseMessageAFP(Dictionary<string, Guid> ids, Dictionary<string, byte[]> results, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, CommunicationErrorData communicationError)
        {
            Results = results;
            ResponseCodes = responseCodes;
            DeviceStatuses = deviceStatuses;
            CommunicationError = communicationError;
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }
    }
}
