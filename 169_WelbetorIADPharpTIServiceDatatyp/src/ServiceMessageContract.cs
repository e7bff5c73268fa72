/*
 * Declares the data-contract request and response messages for a service, with two
 * request/response pairs: a bus ID query and a parameter value query. The KnownType attributes on
 * each base class let a DataContractSerializer accept the derived messages wherever the base type
 * is declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.Datatypes
{
    #region Request Message

    /// <summary>
    /// A new request subclass must also get a KnownType entry here, or the serializer rejects it
    /// when sent as the base type.
    /// </summary>
    [DataContract]
    [KnownType(typeof (GetBusIdRequestMessage))]
    [KnownType(typeof (GetParameterValueRequestMessage))]
    public class ServiceRequestMessage : AdvFuncRequestMessage
    {
        public ServiceRequestMessage()
        {
        }
    }

    [DataContract]
    public class GetBusIdRequestMessage : ServiceRequestMessage
    {
        public GetBusIdRequestMessage() : base()
        {
        }
    }

    [DataContract]
    public class GetParameterValueRequestMessage : ServiceRequestMessage
    {
        /// <summary>
        /// No constructor sets this list, so it stays null until a caller assigns it.
        /// </summary>
        [DataMember] public List<String> Parameters { get; set; }

        public GetParameterValueRequestMessage() : base()
        {

        }
    }

    #endregion
    #region Response Message

    /// <summary>
    /// Same rule as the request base: list every response subclass here.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GetBusIdResponseMessage))]
    [KnownType(typeof(GetParameterValueResponseMessage))]
    public class ServiceResponseMessage : AdvFuncResponseMessage
    {
        

        public ServiceResponseMessage()
        {
        }       
    }

    [DataContract]
    public class GetBusIdResponseMessage : ServiceResponseMessage
    {
        [DataMember]
        public string BusId { get; set; }

        public GetBusIdResponseMessage() : base()
        {
        }
    }

    [DataContract]
    [KnownType(typeof (ParameterData))]
    public class GetParameterValueResponseMessage : ServiceResponseMessage
    {
        /// <summary>
        /// Stays null unless the producer of the response assigns it.
        /// </summary>
        [DataMember] public List<ParameterData> Values { get; set; }

        public GetParameterValueResponseMessage()
            : base()
        {
        }
    }

    #endregion
}
