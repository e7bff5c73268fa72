/*
 * Declares the response messages that carry maintenance readings back: prognosis data with its
 * timing and result parameters, the current role, the reply to a PIN write, and sub-band fluid
 * type and nominal size.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    public partial class ReadPrognosisDataResponseMessage : MaintanenceResponseMessage
    {
        /// <summary>
        /// Under a data contract only members marked DataMember are serialized; the coefficient and
        /// the raw list travel side by side and are not combined here.
        /// </summary>
        [DataMember]
        public float PrognosisDataCoef { set; get; }
        [DataMember]
        public List<uint> PrognosisDatas { set; get; }
    }


    public partial class ReadPrognosisTimeParamtersResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public DateTime PrognosisStartTimeValue { set; get; }
        [DataMember]
        public DateTime PrognosisStopTimeValue { set; get; }
        [DataMember]
        public uint PrognosisPeriodValue { set; get; }
    }

    public partial class ReadPrognosisResultParamtersResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public uint PrognosisEstimateTimeValue { set; get; }
        [DataMember]
        public uint PrognosisResultValue { set; get; }
    }

    [DataContract]
    public class ReadCurrentRoleStatusResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public uint CurrentRoleValue { set; get; }
    }


    /// <summary>
    /// Adds no members, so its serialized form is only what the base response type carries.
    /// </summary>
    [DataContract]
    public class WriteMaintenancePINResponseMessage : MaintanenceResponseMessage
    {
    }


    public partial class ReadSubBandConditionInfoResponseMessage : MaintanenceResponseMessage
    {
        [DataMember]
        public uint FluidTypeValue { set; get; }
        [DataMember]
        public uint NominalSizeValue { set; get; }
    }

}
