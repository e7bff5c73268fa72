/*
 * Request and response pair for the trigger-method-info exchange. Both classes are sealed and
 * carry no members beyond those of DtmRequestMessage and DtmResponseMessage.
 */
#region

using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Runtime.Serialization;

#endregion

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public sealed class TriggerMethodInfoRequestMessage : DtmRequestMessage
    {
        #region Constructors

        public TriggerMethodInfoRequestMessage()
        {
        }
        #endregion
    }

    [DataContract]
    public sealed class TriggerMethodInfoResponceMessage : DtmResponseMessage
    {
        #region Constructors
        public TriggerMethodInfoResponceMessage()
        {
        }

        #endregion
    }
}
