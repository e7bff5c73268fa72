using System.Runtime.Serialization;
using Fdt.Dtm;

namespace Welbetor.IA.Rcct.Dtm.Message.EventMessage
{
    /// <summary>
    /// Represents event message for ProgressUpdate type of indication.
    /// </summary>
    [DataContract]
    public class ProgressUpdateEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Percentage is a plain int with no range check here; nothing in this class keeps it
        /// within 0 to 100.
        /// </summary>
        [DataMember]
        public int Percentage { get; set; }
        /// <summary>
        /// Message may be null when only the percentage is reported.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressUpdateEventMessage()
        {
        }
    }
}
