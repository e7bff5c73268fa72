/*
 * Defines the abstract request and response bases that the other message classes derive from, plus
 * a parameter read request and a parameter value response. Messages travel as data contracts. Each
 * base lists its concrete subtypes as known types, so a serializer given only the base type can
 * still write and read the derived one. Every response inherits an ErrorInfo slot for failure
 * details.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Collections.Generic;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using System.Runtime.Serialization;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Fdt.Dtm.DataAccess;

    /// <summary>
    /// A new request subtype must be added to this KnownType list, because data contract
    /// serialization rejects a derived type it was not told about when the declared type is this
    /// base.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ReadParameterRequestMessage))]
    [KnownType(typeof(ReadMemoryRequestMessage))]
    [KnownType(typeof(ClearRecoverCountRequestMessage))]
    [KnownType(typeof(GetParameterValueRequestMessage))]
    [KnownType(typeof(GetBusIdRequestMessage))]
    public abstract class ServiceRequestMessage : AdvanceFunctionRequestMessage
    {
        #region Properties
        /// <summary>
        /// Request infomation
        /// </summary>
        [DataMember]
        public string RequestId { get; protected set; }
        #endregion
    }

    /// <summary>
    /// The Parameters list is not created here, so it stays null until a caller assigns it or
    /// deserialization fills it.
    /// </summary>
    [DataContract]
    public class ReadParameterRequestMessage : ServiceRequestMessage
    {
        #region Properties
        /// <summary>
        /// Parameter names
        /// </summary>
        [DataMember]
        public List<string> Parameters { get; set; }
        #endregion
    }

    /// <summary>
    /// Response Message
    /// </summary>
    [DataContract]
    [KnownType(typeof(DataAccessErrorInfo))]
    [KnownType(typeof(ReadParameterResponseMessage))]
    [KnownType(typeof(ReadMemoryResponseMessage))]
    [KnownType(typeof(GetParameterValueResponseMessage))]
    [KnownType(typeof(GetBusIdResponseMessage))]
    [KnownType(typeof(ClearRecoverCountResponseMessage))]
    public abstract class ServiceResponseMessage : AdvanceFunctionResponseMessage
    {
        #region Properties
        /// <summary>
        /// Error Info
        /// </summary>
        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
        #endregion
    }

    /// <summary>
    /// Get Parameters list Response message
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class GetParameterValueResponseMessage : ServiceResponseMessage
    {
        #region Properties
        /// <summary>
        /// The flag of action result
        /// </summary>
        [DataMember]
        public bool IsSucceed { get; set; }

        /// <summary>
        /// The list of Parameters
        /// </summary>
        [DataMember]
        public List<ParameterData> Values { get; set; }
        #endregion
    }
}
