/*
 * Returns a health-check result object together with a success flag that is set apart from the
 * constructor. TuHCResult groups a status, two operation-time counters and the inlet and outlet
 * stiffness changes, and KnownType registers both nested types with the serializer.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for LearningResult command
    /// </summary>
    [DataContract]
    [KnownType(typeof(TuHCResult))]
    [KnownType(typeof(ResultStatus))]
    public class CheckTuhcHealthResultResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets TUHC Result
        /// </summary>
        [DataMember]
        public TuHCResult Result { get; private set; }

        /// <summary>
        /// Specifies if request is sucessful or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }
        /// <summary>
        /// Only Result is set here; IsSuccessed stays false until assigned.
        /// </summary>
        public CheckTuhcHealthResultResponseMessage(TuHCResult result)
        {
            Result = result;
        }
    }
    /// <summary>
    /// Both Serializable and DataContract are applied, and with DataContract present the data
    /// contract serializer writes only the DataMember properties.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(ResultStatus))]
    public class TuHCResult
    {
        [DataMember]
        public ResultStatus Result { get; set; }
        [DataMember]
        public uint OperationTimeAtStart { get; set; }
        [DataMember]
        public uint OperationTimeOfResult { get; set; }
        [DataMember]
        public float InletStiffnessChangeOfResult { get; set; }
        [DataMember]
        public float OutletStiffnessChangeOfResult { get; set; }
    }
}
