/*
 * Defines the replies to the maintenance requests: each request class has a response class whose
 * name ends in Response instead of Request. All of them derive from MaintanenceResponseMessage and
 * thus from AdvFuncResponseMessage, so a caller receives the base type and checks the concrete
 * type before reading values. Read replies carry the values read. Write and trigger replies add no
 * members, so whatever they report comes from the base class. PrognosisInfo is a nested data
 * contract rather than a message.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

    // Every response subclass declared in this file appears in this list. A new one must be added
    // here too, or DataContractSerializer rejects it when deserializing into the base type.
    [DataContract]
    [KnownType(typeof(DeviceInformationResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTLAResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadNoiseRatioInfoResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteNoiseRatioInfoResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteLatchSwitchResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTP2AndPWaveDatasResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteTLAResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteTuneatZeroResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSignalLevelResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteSignalLevelResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSensorDataResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSignalStrengthDataResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteLatchExecuteResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadNoiseRatioAutoResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTuningAtZeroStatusResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadNoiseRatioAutoResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadTuningAtZeroStatusResponseMessage))]
	[System.Runtime.Serialization.KnownType(typeof(WritePrognosisSelectResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisTypeResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisPeriodResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisLevelResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisAlarmTimeResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisSelectResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisTypeResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisPeriodResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisLevelResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisInfoResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisAlarmTimeResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadLoggingDataResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisDataResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisTimeParamtersResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadPrognosisResultParamtersResponseMessage))]
	[System.Runtime.Serialization.KnownType(typeof(ReadCurrentRoleStatusResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WriteMaintenancePINResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(WritePrognosisExecutionResponseMessage))]
    [System.Runtime.Serialization.KnownType(typeof(ReadSubBandConditionInfoResponseMessage))]    
    public class MaintanenceResponseMessage : Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncResponseMessage
    {
    }

    /// <summary>
    /// The KnownType entry lets the serializer accept ParameterAccessError objects in this
    /// message's object graph.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.ParameterAccessError))]
    public class DeviceInformationResponseMessage : MaintanenceResponseMessage
    {
        /// <summary>
        /// Two levels of string keys: each outer key maps to a string-to-string dictionary. Every
        /// value is text, so numeric items have to be parsed by the reader.
        /// </summary>
        [DataMember]
        public Dictionary<String, Dictionary<String, String>> DevicenInfos { get; set; }

        [DataMember]
        public bool IsIntegral { get; set; }
    }

    [DataContract]
    public class ReadTLAResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float TLAValue { get; set; }
    }
 
    [DataContract]
    public class WriteTLAResponseMessage : MaintanenceResponseMessage
    {
    }

    /// <summary>
    /// Both the auto and the manual ratio are returned whatever the mode, so a reader can show each
    /// alongside NoiseBalanceMode.
    /// </summary>
    [DataContract]
    [KnownType(typeof(NoiseBalanceModes))]
    public class ReadNoiseRatioInfoResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public NoiseBalanceModes NoiseBalanceMode { get; set; }

        [DataMember]
        public float NoiseRatioAuto { get; set; }

        [DataMember]
        public float NoiseRaitoManual { get; set; }
    }

    [DataContract]
    public class WriteNoiseRatioInfoResponseMessage : MaintanenceResponseMessage
    {
    }

    /// <summary>
    /// Carries only the auto ratio, the same float that
    /// ReadNoiseRatioInfoResponseMessage.NoiseRatioAuto holds.
    /// </summary>
    [DataContract]
    public class ReadNoiseRatioAutoResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float NoiseRatioAuto { get; set; }
    }

    [DataContract]
    public class WriteLatchSwitchResponseMessage : MaintanenceResponseMessage
    {
    }

    /// <summary>
    /// TP2Wave holds signed samples and PWave unsigned ones. Nothing here ties the two list lengths
    /// together, and a list sent as null arrives as null, so readers must check before iterating.
    /// </summary>
    [DataContract]
    public class ReadTP2AndPWaveDatasResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float LatchSamplingFrequency { get; set; }

        [DataMember]
        public List<int> TP2Wave { get; set; }

        [DataMember]
        public List<uint> PWave { get; set; }
    }

    /// <summary>
    /// AlarmNo and OperationTime are strings whose format is set by the sender and not parsed here.
    /// An unset float arrives as 0, which cannot be told apart from a real zero reading.
    /// </summary>
    [DataContract]
    public class ReadSensorDataResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float VortexFrequency { get; set; }

        [DataMember]
        public float FlowVelocity { get; set; }

        [DataMember]
        public float NoiseRatio { get; set; }

        [DataMember]
        public string AlarmNo { get; set; }

        [DataMember]
        public DateTime DateAndTime { get; set; }

        [DataMember]
        public string OperationTime { get; set; }
    }

    [DataContract]
    public class WriteTuneatZeroResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class ReadSignalLevelResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float SignalLevel { get; set; }
    }

    [DataContract]
    public class WriteSignalLevelResponseMessage : MaintanenceResponseMessage
    {
    }

    /// <summary>
    /// Carries the per-point scan array plus three BandData records: MaxBand, NRcalBand_1 and
    /// NRcalBand_2. Any of these references may be null after deserialization.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SignalStrenthData))]
    public class ReadSignalStrengthDataResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public SignalStrenthData[] SignalStrenthData { get; set; }

        [DataMember]
        public BandData MaxBand { get; set; }

        [DataMember]
        public BandData NRcalBand_1 { get; set; }

        [DataMember]
        public BandData NRcalBand_2 { get; set; }
    }

    [DataContract]
    public class WriteLatchExecuteResponseMessage : MaintanenceResponseMessage
    {
       
    }

    [DataContract]
    [KnownType(typeof(NoiseBalanceModes))]
    public class ReadTuningAtZeroStatusResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public TuningAtZeroStatusType TuningAtZeroStatus { get; set; }
    }

    [DataContract]
    public class WritePrognosisSelectResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class WritePrognosisTypeResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class WritePrognosisPeriodResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class WritePrognosisLevelResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class WritePrognosisExecutionResponseMessage : MaintanenceResponseMessage
    {
    }

    [DataContract]
    public class WritePrognosisAlarmTimeResponseMessage : MaintanenceResponseMessage
    {
    }

    /// <summary>
    /// The single-value prognosis replies use the same types as the matching write requests, so a
    /// value read back can be compared directly with the one written.
    /// </summary>
    [DataContract]
    public class ReadPrognosisSelectResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public PrognosisSelectTypes PrognosisSelectType { get; set; }
    }

    [DataContract]
    public class ReadPrognosisTypeResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public PrognosisTypeTypes PrognosisTypeType { get; set; }
    }

    [DataContract]
    public class ReadPrognosisPeriodResponseMessage : MaintanenceResponseMessage
    {
        /// <summary>
        /// UInt16 is the same type as the request's ushort, with the range 0 to 65535.
        /// </summary>
        [DataMember]
        public UInt16 PrognosisPeriodValue { get; set; }
    }

    [DataContract]
    public class ReadPrognosisLevelResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float PrognosisLevelValue { get; set; }
    }

    [DataContract]
    public class ReadPrognosisAlarmTimeResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public UInt16 PrognosisAlarmTimeValue { get; set; }
    }

    /// <summary>
    /// Not a message: a snapshot of all prognosis settings, sent inside
    /// ReadPrognosisInfoResponseMessage. The select, period, level, alarm time and type members
    /// share their types with the single-value replies.
    /// </summary>
    [DataContract]
    public class PrognosisInfo
    {
        [DataMember]
        public UInt32 PrognosisExecution { get; set; }

        [DataMember]
        public PrognosisSelectTypes PrognosisSelectType { get; set; } 
        
        [DataMember]
        public UInt16 PrognosisPeriodValue { get; set; }

        /// <summary>
        /// An unset DateTime arrives as DateTime.MinValue, not as null.
        /// </summary>
        [DataMember]
        public DateTime PrognosisStartTimeValue { get; set; }

        [DataMember]
        public DateTime PrognosisStopTimeValue { get; set; }

        [DataMember]
        public float PrognosisLevelValue { get; set; }

        [DataMember]
        public UInt16 PrognosisAlarmTimeValue { get; set; }

        /// <summary>
        /// Estimate and result are unsigned 32-bit counts; no unit is fixed in this class.
        /// </summary>
        [DataMember]
        public UInt32 PrognosisEstimateTimeValue { get; set; }

        [DataMember]
        public UInt32 PrognosisResultValue { get; set; }

        [DataMember]
        public PrognosisTypeTypes PrognosisTypeType { get; set; }
    }

    [DataContract]
    public class ReadPrognosisInfoResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public PrognosisInfo PrognosisInfos { get; set; }
    }


    /// <summary>
    /// The coefficient travels separately from the raw unsigned values, and no scaling happens in
    /// this type.
    /// </summary>
    [DataContract]
    public class ReadLoggingDataResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public float LoggingDataCoef { get; set; }

        [DataMember]
        public List<uint> LoggindDatas { get; set; }
    }

    [DataContract]
    public partial class ReadPrognosisDataResponseMessage : MaintanenceResponseMessage
    {
        /// <summary>
        /// Has the same three UInt32 members as ReadPrognosisResultParamtersResponseMessage, but
        /// the two are distinct contracts, so one cannot be deserialized as the other.
        /// </summary>
        [DataMember]
        public UInt32 PrognosisLogStopDay { get; set; }

        [DataMember]
        public UInt32 PrognosisLogSensorDrift { get; set; }

        [DataMember]
        public UInt32 PrognosisResult { get; set; }
    }

    [DataContract]
    public partial class ReadPrognosisTimeParamtersResponseMessage : MaintanenceResponseMessage
    {
       /// <summary>
       /// Reuses the enum types of WriteLatchSwitchRequestMessage.LatchSwitch and
       /// ReadTuningAtZeroStatusResponseMessage.TuningAtZeroStatus.
       /// </summary>
       [DataMember]
       public LatchSwitchTypes LatchSwitch { get; set; }

       [DataMember]
       public TuningAtZeroStatusType TuningAtZeroStatus { get; set; }
    }

    [DataContract]
    public partial class ReadPrognosisResultParamtersResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public UInt32 PrognosisLogStopDay { get; set; }

        [DataMember]
        public UInt32 PrognosisLogSensorDrift { get; set; }

        [DataMember]
        public UInt32 PrognosisResult { get; set; }
    }

    [DataContract]
    [KnownType(typeof(I_M_SubbandCondition))]
    public partial class ReadSubBandConditionInfoResponseMessage : MaintanenceResponseMessage
    {
        /// <summary>
        /// SubBandConditionResult
        /// </summary>
        [DataMember]
        public I_M_SubbandConditionResult SubBandConditionResult { get; set; }

        /// <summary>
        /// SubBandConditionBaseList
        /// </summary>
        [DataMember]
        public I_M_SubbandConditionList SubBandConditionBaseList { get; set; }

        /// <summary>
        /// SubBandConditionLatchList
        /// </summary>
        [DataMember]
        public I_M_SubbandConditionList SubBandConditionLatchList { get; set; }
    }
}
