/*
 * Defines the request contracts that a maintenance client sends, one class per read or write
 * operation. Each class derives from MaintanenceRequestMessage, itself an AdvFuncRequestMessage,
 * so one service operation can accept any of them, and DataContractSerializer picks the concrete
 * type from the KnownType list on the base. Read requests add no members. Write requests carry the
 * value to store, typed like the same value in the responses: TLAValue is float on both sides, and
 * the prognosis period is a 16-bit unsigned number on both sides.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using System.Runtime.Serialization;

    // Every request subclass declared in this file appears in this list. DataContractSerializer
    // rejects a derived type it has not been told about when the declared type is this base, so a
    // new request class must be added here as well.
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(DeviceInformationRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTLARequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteTLARequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadNoiseRatioInfoRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteNoiseRatioInfoRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteLatchSwitchRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTP2AndPWaveDatasRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSensorDataRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteTuneatZeroRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSignalLevelRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteSignalLevelRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSignalStrengthDataRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteLatchExecuteRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadNoiseRatioAutoRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTuningAtZeroStatusRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisSelectRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisTypeRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisPeriodRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisLevelRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisAlarmTimeRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisSelectRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisTypeRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisPeriodRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisLevelRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisAlarmTimeRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisInfoRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadLoggingDataRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisDataRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisResultParamtersRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisTimeParamtersRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadCurrentRoleStatusRequestMessage))] 
	[System.Runtime.Serialization.KnownType(typeof(WriteMaintenancePINRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisExecutionRequestMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSubBandConditionInfoRequestMessage))]
    public class MaintanenceRequestMessage : Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncRequestMessage
    {
    }

    /// <summary>
    /// Carries nothing beyond the base message; the reply is DeviceInformationResponseMessage.
    /// </summary>
    [DataContract]
    public class DeviceInformationRequestMessage : MaintanenceRequestMessage
    {        
        
    }

    [DataContract]
    public class ReadTLARequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// TLAValue is single precision, about seven significant digits, so a double assigned to it is
    /// rounded before it is sent.
    /// </summary>
    [DataContract]
    public class WriteTLARequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public float TLAValue { get; set; }
    }

    [DataContract]
    public class ReadNoiseRatioInfoRequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// Mode and ratio always travel together, so writing one means supplying the other. An unset
    /// NoiseBalanceMode goes out as the enum's zero value.
    /// </summary>
    [DataContract]
    public class WriteNoiseRatioInfoRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public NoiseBalanceModes NoiseBalanceMode { get; set; }

        [DataMember]
        public float NoiseRatio { get; set; }
    }

    [DataContract]
    public class ReadNoiseRatioAutoRequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// The local KnownType registers the LatchSwitchTypes enum with the serializer; the class
    /// itself is already listed on the base.
    /// </summary>
    [DataContract]
    [KnownType(typeof(LatchSwitchTypes))]
    public class WriteLatchSwitchRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public LatchSwitchTypes LatchSwitch { get; set; }
    }

    [DataContract]
    public class ReadTP2AndPWaveDatasRequestMessage : MaintanenceRequestMessage
    {
    }


    /// <summary>
    /// Both flags default to false, so a request built without setting them asks for neither
    /// optional reading.
    /// </summary>
    [DataContract]
    public class ReadSensorDataRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public bool ToReadFlowVelocity { get; set; }

        [DataMember]
        public bool ToReadNoiseRatio { get; set; }
    }

    /// <summary>
    /// Has no members: sending the message type alone triggers the operation.
    /// WriteLatchExecuteRequestMessage works the same way.
    /// </summary>
    [DataContract]
    public class WriteTuneatZeroRequestMessage : MaintanenceRequestMessage
    {
    }

    [DataContract]
    public class ReadSignalLevelRequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// Single-precision float, like ReadSignalLevelResponseMessage.SignalLevel.
    /// </summary>
    [DataContract]
    public class WriteSignalLevelRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public float SignalLevel { get; set; }
    }


    [DataContract]
    public class ReadSignalStrengthDataRequestMessage : MaintanenceRequestMessage
    {
    }

    [DataContract]
    public class WriteLatchExecuteRequestMessage : MaintanenceRequestMessage
    {
    }

    [DataContract]
    public class ReadTuningAtZeroStatusRequestMessage : MaintanenceRequestMessage
    {
    }

    [DataContract]
    public class ReadCurrentRoleStatusRequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// PinCode is a plain string member; this class checks neither its length nor its format, and
    /// null goes out as a nil element.
    /// </summary>
    [DataContract]
    public class WriteMaintenancePINRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public string PinCode { get; set; }
    }

    /// <summary>
    /// Each prognosis write carries exactly one setting, so changing several settings takes one
    /// request per field.
    /// </summary>
    [DataContract]
    public class WritePrognosisSelectRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public PrognosisSelectTypes PrognosisSelectType { get; set; }
    }

    [DataContract]
    public class WritePrognosisTypeRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public PrognosisTypeTypes PrognosisTypeType { get; set; }
    }
    /// <summary>
    /// ushort holds 0 to 65535. An int must be cast explicitly, and in an unchecked context 70000
    /// wraps to 4464 (70000 - 65536).
    /// </summary>
    [DataContract]
    public class WritePrognosisPeriodRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public ushort PrognosisPeriodValue { get; set; }
    }
    [DataContract]
    public class WritePrognosisLevelRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public float PrognosisLevelValue { get; set; }
    }

    /// <summary>
    /// uint holds 0 to 4294967295. An unchecked cast of -1 becomes 4294967295.
    /// </summary>
    [DataContract]
    public class WritePrognosisExecutionRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public uint PrognosisExecutionValue { get; set; }
    }

    /// <summary>
    /// Same 16-bit range as the period: values above 65535 wrap when cast unchecked.
    /// </summary>
    [DataContract]
    public class WritePrognosisAlarmTimeRequestMessage : MaintanenceRequestMessage
    {
        [DataMember]
        public ushort PrognosisAlarmTimeValue { get; set; }
    }

    /// <summary>
    /// The prognosis read requests carry no parameters; the value comes back in the response class
    /// of the same name.
    /// </summary>
    [DataContract]
    public class ReadPrognosisSelectRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisTypeRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisPeriodRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisLevelRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisAlarmTimeRequestMessage : MaintanenceRequestMessage
    {

    }

    /// <summary>
    /// Fetches all prognosis settings at once, returned as one PrognosisInfo rather than through
    /// separate reads.
    /// </summary>
    [DataContract]
    public class ReadPrognosisInfoRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadLoggingDataRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisDataRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisTimeParamtersRequestMessage : MaintanenceRequestMessage
    {

    }

    [DataContract]
    public class ReadPrognosisResultParamtersRequestMessage : MaintanenceRequestMessage
    {
    }

    /// <summary>
    /// Parameterless; the reply carries a result and two condition lists.
    /// </summary>
    [DataContract]
    public class ReadSubBandConditionInfoRequestMessage : MaintanenceRequestMessage
    {

    }
}
