using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for CheckHardwareFailure command
    /// </summary>
    [DataContract]
    [KnownType(typeof(ResultStatus))]
    public class CheckHardwareFailureResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets result of HardWare Failure
        /// </summary>
        [DataMember]
        public ResultStatus Result { get; private set; }

        /// <summary>
        /// Gets last time of check hardware operation
        /// </summary>
        [DataMember]
        public DateTime LastTime { get; private set; }

        /// <summary>
        /// Gets system Alarm 
        /// </summary>
        [DataMember]
        public int SystemAlmSts0 { get { return systemAlmSts0; } set { systemAlmSts0 = value; } }
        
        /// <summary>
        /// The DataMember on SystemAlmSts0 serializes this backing field's value under the
        /// property's name.
        /// </summary>
        private int systemAlmSts0;
        /// <summary>
        /// IsSuccessed and SystemAlmSts0 are not set here; they keep false and 0 until assigned.
        /// </summary>
        public CheckHardwareFailureResponseMessage(ResultStatus result, DateTime time)
        {
            this.Result = result;
            this.LastTime = time;
        }

        /// <summary>
        /// Gets successfull status of operation
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }
    }


}
