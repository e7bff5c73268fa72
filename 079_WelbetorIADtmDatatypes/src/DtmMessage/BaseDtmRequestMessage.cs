/*
 * Base request message whose constructor stores the given Guid in the inherited InvokeId after
 * base construction.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.Datatypes.DtmMessage
{
    [DataContract]
    public class BaseDtmRequestMessage : Fdt.Dtm.DtmRequestMessage
    {
        public BaseDtmRequestMessage(Guid invokeId)
            : base()
        {
            InvokeId = invokeId;
        }
    }
}
