using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Messages;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.Fcw3.Functions.Datatypes
{
    /// <summary>
    /// This class defines the FCW request message that is
    /// sent from the FCW3 DTM.
    /// </summary>
    [DataContract]
    public class Fcw3DtmRequestMessage : ExpandFcwDtmRequestMessage
    {
        /// <summary>
        /// Passes both values unchanged to the base request message, which holds them; this type
        /// adds no fields, so its data contract carries only what the base class declares. The
        /// invoke id is a Guid.
        /// </summary>
        public Fcw3DtmRequestMessage(Guid invokeId, FcwRequestMessage fcwRequestMessage)
            : base(invokeId, fcwRequestMessage)
        {
        }
    }
}
