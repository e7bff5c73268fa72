using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// BaseJudge_V31
    /// </summary>
    [KnownType(typeof(ResultStatus))]
    [DataContract]
    public class CheckDeviceFailureResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// TuHC check result
        /// </summary>
        [DataMember]
        public ResultStatus Result { get; private set; }

        /// <summary>
        /// The timestamp of tuhc start time
        /// </summary>
        [DataMember]
        public DateTime LastTime { get; private set; }

        /// <summary>
        /// The two alarm status words are the only members here with a settable public setter
        /// backed by an explicit field; the constructor never assigns them, so they stay zero
        /// unless the caller sets them after construction.
        /// </summary>
        int systemAlmSts2;
        [DataMember]
        public int SystemAlmSts2
        {
            get
            {
                return systemAlmSts2;
            }
            set
            {
                systemAlmSts2 = value;
            }
        }

        int systemAlmSts3;
        [DataMember]
        public int SystemAlmSts3
        {
            get
            {
                return systemAlmSts3;
            }
            set
            {
                systemAlmSts3 = value;
            }
        }

        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="result"></param>
        /// <param name="time"></param>
        public CheckDeviceFailureResponseMessage(ResultStatus result, DateTime time)
        {
            // Result and LastTime are fixed here and have private setters, while IsSuccessed is
            // left false until the caller sets it.
            this.Result = result;
            this.LastTime = time;
        }
    }
}
