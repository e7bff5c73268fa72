using Fdt.Dtm;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.EventMessage
{
    /// <summary>
    /// Define TuCHEnable event object
    /// </summary>
    [DataContract]
    public class TuCHEnableEventMessage : DtmEventMessage
    {
        /// <summary>
        /// Gets or sets the value of errorInformation
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

        /// <summary>
        /// Constructor function
        /// </summary>
        public TuCHEnableEventMessage(ErrorInformation errorInfo = null)
        {
            // A null error information is the default, so an event raised without an argument
            // carries no error details.
            this.ErrorInformation = errorInfo;
        }
    }
}
