using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct4.Message;
using Welbetor.IA.Rcct.Common;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region CheckSensorRangeResponseMessage
	/// <summary>
	/// Response to a sensor range check. Result and LastTime are fixed at construction, while the
	/// process alarm words and IsSuccessed are set afterwards by whoever fills the message.
	/// </summary>
	[DataContract]
	[KnownType(typeof(ResultStatus))]
	public class CheckSensorRangeResponseMessage
		: AdvancedFunctionDtmResponseMessage
	{
		#region Properties
        /// <summary>
        /// Gets or sets result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        [DataMember]
        public ResultStatus Result { get; private set; }

        /// <summary>
        /// Gets or sets the last time.
        /// </summary>
        /// <value>
        /// The last time.
        /// </value>
        [DataMember]
        public DateTime LastTime { get; private set; }

        /// <summary>
        /// Alarm words start at zero, so a response that never has them assigned reports zero for
        /// each one.
        /// </summary>
        private int processAlmSts2 = 0;
        /// <summary>
        /// Gets or sets the process alm sts2.
        /// </summary>
        /// <value>
        /// The process alm sts2.
        /// </value>
        [DataMember]
        public int ProcessAlmSts2
        {
            get { return processAlmSts2; }
            // The setter stores the raw value without range checks, so any int the driver reads
            // passes through unchanged.
            set 
            {
                processAlmSts2 = value; 
            }
        }
        /// <summary>
        /// Param3
        /// </summary>
        private int processAlmSts3 = 0;

        /// <summary>
        /// Gets or sets the process alm sts3.
        /// </summary>
        /// <value>
        /// The process alm sts3.
        /// </value>
        [DataMember]
        public int ProcessAlmSts3
        {
            get { return processAlmSts3; }
            set{ processAlmSts3 = value; }
        }

        /// <summary>
        /// Param4
        /// </summary>
        private int processAlmSts4 = 0;

        /// <summary>
        /// Gets or sets the process alm sts4.
        /// </summary>
        /// <value>
        /// The process alm sts4.
        /// </value>
        [DataMember]
        public int ProcessAlmSts4
        {
            get { return processAlmSts4; }
            set { processAlmSts4 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is successed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is successed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsSuccessed { get; set; }
		#endregion

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckSensorRangeResponseMessage"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="time">The time.</param>
        public CheckSensorRangeResponseMessage(ResultStatus result, DateTime time)
        {
            // Result and LastTime have private setters, so this constructor is the only place in
            // code that assigns them. DataContract deserialization fills them without calling it.
            this.Result = result;
            this.LastTime = time;
        }
		#endregion
	}
	#endregion
}
