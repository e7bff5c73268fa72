using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId40020 ReadTakeReferenceResult
    /// </summary>
    [KnownType(typeof(ResultStatus))]
    [DataContract]
    public class CheckTakeReferenceResultResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// TakeReference result
        /// </summary>
        [DataMember]
        public int TakeReferenceResult { get; private set; }
      
        /// <summary>
        /// TakeReference result
        /// </summary>
        [DataMember]
        public ResultStatus Result { get; private set; }

        /// <summary>
        /// The timestamp of tuhc start time
        /// </summary>
        [DataMember]
        public DateTime LastTime { get; private set; }

        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="takeReferencrResult"></param>
        /// <param name="result"></param>
        /// <param name="time"></param>
        public CheckTakeReferenceResultResponseMessage(int takeReferencrResult, ResultStatus result, DateTime time)
        {
            // The raw integer result and the ResultStatus are stored side by side without any
            // check that they agree; IsSuccessed is left false until set after construction.
            this.TakeReferenceResult = takeReferencrResult;
            this.Result = result;
            this.LastTime = time;
        }
    }
}
