/*
 * Defines the requests a client sends for verification: reading and writing stored results,
 * reading a list of named parameters, and writing commands, display tests, the history switch,
 * option selections and a PIN. Every request derives from VerificationRequestMessage, which
 * extends AdvFuncRequestMessage, and most write requests pair a VariablesName with one enum value.
 * The KnownType list on the base lets DataContractSerializer carry any listed subclass through a
 * member typed as the base. A new request type must be added to that list, or serializing it
 * through the base type throws. The option write sends five booleans, one per non-zero flag of
 * BuiltinVerificationOptionType, rather than one combined flags value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage
{
    #region Request
    /// <summary>
    /// VerificationRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationResultReadRequestMessage))]
    [KnownType(typeof(VerificationResultWriteRequestMessage))]
    [KnownType(typeof(WriteBuiltInVFRequestMessage))]
    [KnownType(typeof(ReadVFParameterRequestMessage))]
    [KnownType(typeof(WriteExecuteNoExecuteRequestMessage))]
    [KnownType(typeof(WriteDisplayTestRequestMessage))]
    [KnownType(typeof(WriteBuiltInVFSwitchRequestMessage))]
    [KnownType(typeof(WriteOpenCloseRequestMessage))]
    [KnownType(typeof(WriteBuiltinVerificationOptionRequestMessage))]
    [KnownType(typeof(WriteVerificationPINRequestMessage))]
    [KnownType(typeof(ReadVerificationCurrentRoleRequestMessage))]
    public class VerificationRequestMessage : AdvFuncRequestMessage
    {
        /// <summary>
        /// Empty constructor. A new request starts with whatever defaults AdvFuncRequestMessage
        /// sets, and this class declares no data members of its own.
        /// </summary>
        public VerificationRequestMessage()
        { }
    }

    /// <summary>
    /// VerificationResultReadRequestMessage
    /// </summary>
    [DataContract]
    public class VerificationResultReadRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// Declares no data members, so in serialized form only its type tells it apart from the
        /// other requests.
        /// </summary>
        public VerificationResultReadRequestMessage()
        { }
    }

    /// <summary>
    /// VerificationResultWriteRequestMessage
    /// </summary>
    [DataContract]
    public class VerificationResultWriteRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// BinaryValue
        /// </summary>
        [DataMember]
        public byte[] BinaryValue { get; set; }
    }

    /// <summary>
    /// WriteBuiltInVFRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(EnumBuiltInVFExeType))]
    public class WriteBuiltInVFRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// BuiltInVFExeType
        /// </summary>
        [DataMember]
        public EnumBuiltInVFExeType BuiltInVFExeType { get; set; }
    }

    /// <summary>
    /// WriteExecuteNoExecuteRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(EnumExecuteNoExecuteType))]
    public class WriteExecuteNoExecuteRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// ExecuteNoExecuteType
        /// </summary>
        [DataMember]
        public EnumExecuteNoExecuteType ExecuteNoExecuteType { get; set; }
    }

    /// <summary>
    /// WriteOpenCloseRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(EnumOpenCloseType))]
    public class WriteOpenCloseRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// OpenCloseType
        /// </summary>
        [DataMember]
        public EnumOpenCloseType OpenCloseType { get; set; }
    }

    /// <summary>
    /// WriteDisplayTestRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(EnumDisplayTestType))]
    public class WriteDisplayTestRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// DisplayTestType
        /// </summary>
        [DataMember]
        public EnumDisplayTestType DisplayTestType { get; set; }
    }

    /// <summary>
    /// WriteBuiltInVFSwitchRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(EnumBuiltInVFSwitchType))]
    public class WriteBuiltInVFSwitchRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// BuiltInVFSwitchType
        /// </summary>
        [DataMember]
        public EnumBuiltInVFSwitchType BuiltInVFSwitchType { get; set; }
    }

    /// <summary>
    /// WriteBuiltinVerificationOptionRequestMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(BuiltinVerificationOptionType))]
    public class WriteBuiltinVerificationOptionRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// VariablesName
        /// </summary>
        [DataMember]
        public string VariablesName { get; set; }

        /// <summary>
        /// Sensor_Circuit_Selected
        /// </summary>
        [DataMember]
        public bool Sensor_Circuit_Selected { get; set; }

        /// <summary>
        /// Signal_Processing_Circuit_Selected
        /// </summary>
        [DataMember]
        public bool Signal_Processing_Circuit_Selected { get; set; }

        /// <summary>
        /// Calculation_Circuit_Selected
        /// </summary>
        [DataMember]
        public bool Calculation_Circuit_Selected { get; set; }

        /// <summary>
        /// Alarm_Check_Selected
        /// </summary>
        [DataMember]
        public bool Alarm_Check_Selected { get; set; }

        /// <summary>
        /// Alarm_History_Check_Selected
        /// </summary>
        [DataMember]
        public bool Alarm_History_Check_Selected { get; set; }
    }

    /// <summary>
    /// Reads several parameters in one request. Parameters holds the names to read.
    /// </summary>
    [DataContract]
    public class ReadVFParameterRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// Null unless the caller assigns a list; an empty list names no parameters at all.
        /// </summary>
        [DataMember]
        public List<string> Parameters { get; set; }
    }

    /// <summary>
    /// Carries a PIN as a string data member. Unlike most other write requests here, it has no
    /// VariablesName.
    /// </summary>
    [DataContract]
    public class WriteVerificationPINRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// Null unless assigned; sent as is in the serialized message.
        /// </summary>
        [DataMember]
        public string PinCode { get; set; }
    }
    /// <summary>
    /// ReadVerificationCurrentRoleRequestMessage
    /// </summary>
    [DataContract]
    public class ReadVerificationCurrentRoleRequestMessage : VerificationRequestMessage
    {
        /// <summary>
        /// ReadVerificationCurrentRoleRequestMessage
        /// </summary>
        public ReadVerificationCurrentRoleRequestMessage() { }
    }
    #endregion
}
