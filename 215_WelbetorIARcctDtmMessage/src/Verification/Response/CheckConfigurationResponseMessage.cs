using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct4.Message;
using Welbetor.IA.Rcct.Common;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region CheckConfigurationResponseMessage
	/// <summary>
	/// Configuration check response. Result and LastTime are set only by the constructor, and the
	/// seven setting alarm words are filled afterwards.
	/// </summary>
	[DataContract]
	[KnownType(typeof(ResultStatus))]
	public class CheckConfigurationResponseMessage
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
        /// ConfAlm0
        /// </summary>
        private int settingAlmSts0 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts0.
        /// </summary>
        /// <value>
        /// The setting alm sts0.
        /// </value>
        [DataMember]
        public int SettingAlmSts0
        {
            // Each setting alarm word starts at zero and stores whatever int it is given, with no
            // masking or range check.
            get { return settingAlmSts0; }
            set { settingAlmSts0 = value; }
        }

        /// <summary>
        /// ConfAlm1
        /// </summary>
        private int settingAlmSts1 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts1.
        /// </summary>
        /// <value>
        /// The setting alm sts1.
        /// </value>
        [DataMember]
        public int SettingAlmSts1
        {
            get { return settingAlmSts1; }
            set { settingAlmSts1 = value; }
        }

        /// <summary>
        /// ConfAlm2
        /// </summary>
        private int settingAlmSts2 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts2.
        /// </summary>
        /// <value>
        /// The setting alm sts2.
        /// </value>
        [DataMember]
        public int SettingAlmSts2
        {
            get { return settingAlmSts2; }
            set { settingAlmSts2 = value; }
        }

        /// <summary>
        /// ConfAlm3
        /// </summary>
        private int settingAlmSts3 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts3.
        /// </summary>
        /// <value>
        /// The setting alm sts3.
        /// </value>
        [DataMember]
        public int SettingAlmSts3
        {
            get { return settingAlmSts3; }
            set { settingAlmSts3 = value; }
        }

        /// <summary>
        /// ConfAlm4
        /// </summary>
        private int settingAlmSts4 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts4.
        /// </summary>
        /// <value>
        /// The setting alm sts4.
        /// </value>
        [DataMember]
        public int SettingAlmSts4
        {
            get { return settingAlmSts4; }
            set { settingAlmSts4 = value; }
        }

        /// <summary>
        /// ConfAlm5
        /// </summary>
        private int settingAlmSts5 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts5.
        /// </summary>
        /// <value>
        /// The setting alm sts5.
        /// </value>
        [DataMember]
        public int SettingAlmSts5
        {
            get { return settingAlmSts5; }
            // This setter has the same unchecked behaviour as the other setting alarm words.
            set
            {
                settingAlmSts5 = value;
            }
        }

        /// <summary>
        /// ConfAlm6
        /// </summary>
        private int settingAlmSts6 = 0;

        /// <summary>
        /// Gets or sets the setting alm sts6.
        /// </summary>
        /// <value>
        /// The setting alm sts6.
        /// </value>
        [DataMember]
        public int SettingAlmSts6
        {
            get { return settingAlmSts6; }
            set { settingAlmSts6 = value; }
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
        /// Initializes a new instance of the <see cref="CheckConfigurationResponseMessage"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="time">The time.</param>
        public CheckConfigurationResponseMessage(ResultStatus result, DateTime time)
        {
            // Both values are fixed here because their setters are private.
            this.Result = result;
            this.LastTime = time;
        }
		#endregion
	}
	#endregion
}
