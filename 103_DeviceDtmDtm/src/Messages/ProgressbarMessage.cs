/*
 * Message types for starting and stopping a progress bar, plus a refresh event. The start and stop
 * requests each carry a ProgressInvoker string as their only data member. Both responses and the
 * refresh event add no fields to their base types.
 */
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public sealed class StartProgressbarRequestMessage : Fdt.Dtm.DtmRequestMessage
    {
        /// <summary>
        /// This is a plain settable string, and nothing here checks it for null or empty.
        /// </summary>
        [DataMember]
        public string ProgressInvoker { get; set; }

        public StartProgressbarRequestMessage()
            : base()
        {
        }
    }

    [DataContract]
	public sealed class StartProgressbarResponseMessage : Fdt.Dtm.DtmResponseMessage
	{
        public StartProgressbarResponseMessage()
            : base()
		{}
	}

    [DataContract]
    public sealed class StopProgressbarRequestMessage : Fdt.Dtm.DtmRequestMessage
	{
        [DataMember]
        public string ProgressInvoker { get; set; }

        public StopProgressbarRequestMessage()
            : base()
		{
		}
	}

    [DataContract]
    public sealed class StopProgressbarResponseMessage : Fdt.Dtm.DtmResponseMessage
    {
        public StopProgressbarResponseMessage()
            : base()
        { }
    }


    /// <summary>
    /// Formから起動されるRefreshRequest
    /// </summary>
    /// <remarks>
    /// Form側にも同じ定義が存在します。
    /// </remarks>
    [DataContract]
    public sealed class RefreshRequestMessage : Fdt.Dtm.DtmEventMessage
    {
        public RefreshRequestMessage()
            : base()
        { }
    }
}
