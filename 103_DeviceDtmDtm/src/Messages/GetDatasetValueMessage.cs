/*
 * Message pairs for reading dataset values by symbol name under a function id, in two forms: a
 * plain pair and an AFP pair that also carries a Dictionary<string, Guid> of ids. Each constructor
 * only stores the list and dictionary instances it is given, without copying or checking them, so
 * a null argument reaches the serializer as null. Values come back as raw byte arrays keyed by
 * string. The AFP response splits them into device and user-edit maps, and the plain response into
 * results and offline results.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetDatasetValueRequestMessageAFP : DtmRequestMessage
    {

        public GetDatasetValueRequestMessageAFP(Dictionary<string, Guid> ids, int functionId, List<string> _symName, DatasetType datasetType)
        {
            Ids = ids;
            FunctionId = functionId;
            SymName = _symName;
            DatasetType = datasetType;
        }

        /// <summary>
        /// Ids alone has a protected setter in this class, unlike the private setters of its other
        /// members.
        /// </summary>
        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public List<string> SymName { get; private set; }

        [DataMember]
        public DatasetType DatasetType { get; private set; }
    }


    [DataContract]
    public class GetDatasetValueResponseMessageAFP : DtmResponseMessage
    {

        /// <summary>
        /// Ids takes the same Dictionary&lt;string, Guid&gt; shape as the request's Ids, so a
        /// handler can return the map it received next to the two value maps.
        /// </summary>
        public GetDatasetValueResponseMessageAFP(Dictionary<string, Guid> ids, Dictionary<string, byte[]> deviceValue, Dictionary<string, byte[]> userEditValue)
        {
            DeviceValue = deviceValue;
            UserEditValue = userEditValue;
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; protected set; }

        [DataMember]
        public Dictionary<string, byte[]> DeviceValue { get; protected set; }

        [DataMember]
        public Dictionary<string, byte[]> UserEditValue { get; protected set; }
    }
    #region GetDatasetValue
    [DataContract]
    public class GetDatasetValueRequestMessage : DtmRequestMessage
    {

        public GetDatasetValueRequestMessage(int functionId, List<string> _symName, DatasetType datasetType)
        {
            FunctionId = functionId;
            SymName = _symName;
            DatasetType = datasetType;
        }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public List<string> SymName { get; private set; }

        [DataMember]
        public DatasetType DatasetType { get; private set; }
    }


    [DataContract]
    public class GetDatasetValueResponseMessage : DtmResponseMessage
    {

        /// <summary>
        /// The offileResults argument is stored in OfflineResults.
        /// </summary>
        public GetDatasetValueResponseMessage(Dictionary<string, byte[]> results, Dictionary<string, byte[]> offileResults)
        {
            Results = results;
            OfflineResults = offileResults;
        }

        [DataMember]
        public Dictionary<string, byte[]> Results { get; private set; }

        [DataMember]
        public Dictionary<string, byte[]> OfflineResults { get; private set; }
    }
    #endregion
}
