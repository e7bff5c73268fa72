/*
 * AFP form of the EDDL item information read. The request lists symbol names for one function id
 * together with a Dictionary<string, Guid> of ids. The response bundles a list of single-item
 * ReadEddlItemInformationResponseMessage objects with the same kind of ids map.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    #region ReadEddlItemInformationAFP
    /// <summary>
    /// With the DataContract attribute here only the marked members are serialized.
    /// </summary>
    [DataContract]
    public class ReadEddlItemInformationRequestMessageAFP : DtmRequestMessage
    {

        public ReadEddlItemInformationRequestMessageAFP(Dictionary<string, Guid> ids,int functionId, List<string> symNames)
        {
            FunctionId = functionId;
            SymNames = symNames;
            Ids = ids;
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; private set; }

        [DataMember]
        public int FunctionId { get; private set; }

        [DataMember]
        public List<string> SymNames { get; private set; }
    }

    /// <summary>
    /// The KnownType list lets DataContractSerializer handle the concrete item types behind the
    /// IItemBaseInformation members of the nested responses, and serialization fails for any item
    /// of a type not listed here.
    /// </summary>
    [KnownType(typeof(Menu))]
    [KnownType(typeof(Variable))]
    [KnownType(typeof(Method))]
    [KnownType(typeof(EditDisplay))]
    [KnownType(typeof(Unknown))]
    [KnownType(typeof(EddlMenu))]
    [KnownType(typeof(EddlVariable))]
    [KnownType(typeof(EddlMethod))]
    [DataContract]
    public class ReadEddlItemInformationResponseMessageAFP : DtmResponseMessage
    {

        public ReadEddlItemInformationResponseMessageAFP(Dictionary<string, Guid> ids, List<ReadEddlItemInformationResponseMessage> responseMessages)
        {
            Ids = ids;
            ResponseMessages = responseMessages;
        }

        /// <summary>
        /// Starts with empty collections so callers can add to Ids and ResponseMessages.
        /// DataContractSerializer does not run this constructor when reading, so deserialized
        /// values come from the stream.
        /// </summary>
        public ReadEddlItemInformationResponseMessageAFP()
        {
            Ids = new Dictionary<string, Guid>();
            ResponseMessages = new List<ReadEddlItemInformationResponseMessage>();
        }

        [DataMember]
        public Dictionary<string, Guid> Ids { get; private set; }

        [DataMember] 
        public List<ReadEddlItemInformationResponseMessage> ResponseMessages { get; private set; }
    }
    #endregion
}
