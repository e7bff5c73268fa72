/*
 * AFP forms of the item write messages. Each derives from its SetItemValue counterpart, assigns
 * the inherited protected members in its constructor after the parameterless base constructor has
 * run, and adds a Dictionary<string, Guid> Ids.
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
    #region SetItemValueAFP
    [DataContract]
    public class SetItemValueRequestMessageAFP : SetItemValueRequestMessage
    {
        public SetItemValueRequestMessageAFP(Dictionary<string, Guid> ids, int functionId, Dictionary<string, byte[]> downloadItems)
        {
            FunctionId = functionId;
            DownloadItems = downloadItems;
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }
    }

    [DataContract]
    public class SetItemValueResponseMessageAFP : SetItemValueResponseMessage
    {
        /// <summary>
        /// As in the base response, the communication-error flag defaults to false and is wrapped
        /// in a new CommunicationErrorData, and Ids is set last.
        /// </summary>
        public SetItemValueResponseMessageAFP(Dictionary<string, Guid> ids, bool result, Dictionary<string, byte[]> resultData, bool isCommunicationError = false)
        {
            Result = result;
            ResultData = resultData;
            CommunicationError = new CommunicationErrorData(isCommunicationError, "");
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }
    }
    #endregion
}
