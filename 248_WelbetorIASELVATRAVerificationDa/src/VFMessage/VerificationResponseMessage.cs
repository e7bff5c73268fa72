/*
 * Defines the replies to the verification requests: raw result bytes, write acknowledgements, a
 * parameter read with typed enum values, a PIN write acknowledgement and the current role.
 * VerificationResponseMessage is abstract and extends AdvFuncResponseMessage, so only its
 * subclasses are ever created. It lists every subclass as a KnownType so DataContractSerializer
 * can pass any of them through a base-typed member, and a new reply type must be added there too.
 * The six write replies for built-in VF, execute, open/close, display test, switch and option each
 * wrap the answer in a WriteParameterResponseInfo property spelled Reponse. Each of those six also
 * declares ParameterData as a known type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage
{
    #region Response
    /// <summary>
    /// VerificationResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationResultReadResponseMessage))]
    [KnownType(typeof(VerificationResultWriteResponseMessage))]
    [KnownType(typeof(WriteBuiltInVFResponseMessage))]
    [KnownType(typeof(ReadVFParameterResponseMessage))]
    [KnownType(typeof(WriteExecuteNoExecuteResponseMessage))]
    [KnownType(typeof(WritDisplayTestResponseMessage))]
    [KnownType(typeof(WriteBuiltInVFSwitchResponseMessage))]
    [KnownType(typeof(WriteOpenCloseResponseMessage))]
    [KnownType(typeof(WriteBuiltinVerificationOptionResponseMessage))]
    [KnownType(typeof(WriteVerificationPINResponseMessage))]
    [KnownType(typeof(ReadVerificationCurrentRoleResponseMessage))]
    public abstract class VerificationResponseMessage : AdvFuncResponseMessage
    { }

    /// <summary>
    /// VerificationResultReadResponseMessage
    /// </summary>
    [DataContract]
    public class VerificationResultReadResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// BinaryValue
        /// </summary>
        [DataMember]
        public byte[] BinaryValue { get; set; }
    }

    /// <summary>
    /// VerificationResultWriteResponseMessage
    /// </summary>
    [DataContract]
    public class VerificationResultWriteResponseMessage : VerificationResponseMessage { }

    /// <summary>
    /// WriteBuiltInVFResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteBuiltInVFResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// WriteExecuteNoExecuteResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteExecuteNoExecuteResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// WriteOpenCloseResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteOpenCloseResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// WritDisplayTestResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WritDisplayTestResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// WriteBuiltInVFSwitchResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteBuiltInVFSwitchResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// WriteBuiltinVerificationOptionResponseMessage
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteBuiltinVerificationOptionResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse { get; set; }
    }

    /// <summary>
    /// Reply to a parameter read: Responses holds the raw read results, and the enum properties
    /// carry typed values alongside them. The five circuit result properties line up with the five
    /// non-zero flags of BuiltinVerificationOptionType. An enum property never assigned stays at 0,
    /// so BodyType reads BodyType_General_type rather than BodyType_NAN (7), and BuiltInVFProgress
    /// reads BuiltInVFProgress_NotExecute. BuiltInVFProgress values 1 to 10 count steps out of ten,
    /// so 4 means four of ten done; 11 marks success and 12 marks cancel.
    /// </summary>
    [DataContract]
    public class ReadVFParameterResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Responses
        /// </summary>
        [DataMember]
        public List<ReadParameterResponseInfo> Responses { get; set; }

        /// <summary>
        /// IsHasEnmuType
        /// </summary>
        [DataMember]
        public bool IsHasEnmuType { get; set; }

        /// <summary>
        /// Verifcation Opt Type
        /// </summary>
        [DataMember]
        public EnumVerifcationOptType VerifcationOptType { get; set; }

        /// <summary>
        /// DisplayInstallation
        /// </summary>
        [DataMember]
        public EnumDisplayInstallationType DisplayInstallation { get; set; }

        /// <summary>
        /// OutAndCommType
        /// </summary>
        [DataMember]
        public EnumOutAndCommTypeType OutAndCommType { get; set; }

        /// <summary>
        /// AnalogInputOpt
        /// </summary>
        [DataMember]
        public EnumAnalogInputOptType AnalogInputOpt { get; set; }

        /// <summary>
        /// IntegralRemoteType
        /// </summary>
        [DataMember]
        public EnumIntegralRemoteType IntegralRemoteType { get; set; }

        /// <summary>
        /// PulseStatusSelect
        /// </summary>
        [DataMember]
        public EnumPulseStatusSelectType PulseStatusSelect { get; set; }

        /// <summary>
        /// BuiltInVFProgress
        /// </summary>
        [DataMember]
        public EnumBuiltInVFProgressType BuiltInVFProgress { get; set; }

        /// <summary>
        /// BuiltInVFRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType BuiltInVFRslt { get; set; }

        /// <summary>
        /// SensorCircuitRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType SensorCircuitRslt { get; set; }

        /// <summary>
        /// SignalProcessingCircuitRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType SignalProcessingCircuitRslt { get; set; }

        /// <summary>
        /// CalculationCircuitRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType CalculationCircuitRslt { get; set; }

        /// <summary>
        /// AlarmCheckRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType AlarmCheckRslt { get; set; }

        /// <summary>
        /// AlarmHistoryCheckRslt
        /// </summary>
        [DataMember]
        public EnumBuiltInVFResultType AlarmHistoryCheckRslt { get; set; }

        /// <summary>
        /// DisplayTest
        /// </summary>
        [DataMember]
        public EnumDisplayTestType DisplayTest { get; set; }

        /// <summary>
        /// ClearOutputTest
        /// </summary>
        [DataMember]
        public EnumExecuteNoExecuteType ClearOutputTest { get; set; }

        /// <summary>
        /// OutputStatus
        /// </summary>
        [DataMember]
        public EnumExecuteNoExecuteType OutputStatus { get; set; }

        /// <summary>
        /// BuiltInVFExe
        /// </summary>
        [DataMember]
        public EnumBuiltInVFExeType BuiltInVFExe { get; set; }

        /// <summary>
        /// NominalSize
        /// </summary>
        [DataMember]
        public EnumNominalSizeType NominalSize { get; set; }

        /// <summary>
        /// BodyType
        /// </summary>
        [DataMember]
        public EnumBodyTypeType BodyType { get; set; }

        /// <summary>
        /// SensorType
        /// </summary>
        [DataMember]
        public EnumSensorTypeType SensorType { get; set; }

        /// <summary>
        /// KFactorUnit
        /// </summary>
        [DataMember]
        public EnumKFactorUnitType KFactorUnit { get; set; }

        /// <summary>
        /// WriteProtectCode
        /// </summary>
        [DataMember]
        public EnumWriteProtectCodeType WriteProtectCode { get; set; }

        /// <summary>
        /// UserRole
        /// </summary>
        [DataMember]
        public EnumUserRoleType UserRole { get; set; }
    }

    /// <summary>
    /// WriteVerificationPINResponseMessage
    /// </summary>
    [DataContract]
    public class WriteVerificationPINResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// Reponse
        /// </summary>
        [DataMember]
        public WriteParameterResponseInfo Reponse
        {
            // Auto-property with no initializer, so Reponse is null until the sender assigns it. A
            // receiver should check it before reading the write result.
            get;
            set;
        }

    }

    /// <summary>
    /// ReadVerificationCurrentRoleResponseMessage
    /// </summary>
    [DataContract]
    public class ReadVerificationCurrentRoleResponseMessage : VerificationResponseMessage
    {
        /// <summary>
        /// The current role comes back as a raw unsigned number rather than an enum. It is 0 until
        /// set, and mapping it to a role is up to the code that reads it.
        /// </summary>
        [DataMember]
        public uint CurrentRoleValue
        {
            get;
            set;
        }
    }

    #endregion
}
