/*
 * Base response message whose constructor stores the given Guid in the inherited InvokeId after
 * base construction.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.Datatypes.DtmMessage
{
    [DataContract]
    public class BaseDtmResponseMessage : Fdt.Dtm.DtmResponseMessage
    {
        public BaseDtmResponseMessage(Guid invokeId)
            : base()
        {
            InvokeId = invokeId;
        }
    }
}
