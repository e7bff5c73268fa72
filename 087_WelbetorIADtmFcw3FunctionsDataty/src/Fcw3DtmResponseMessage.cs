using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Fcw3.Functions.Datatypes
{
    /// <summary>
    /// This class defines the FCW response message that is
    /// received by the FCW3 DTM.
    /// </summary>
    [DataContract]
    public class Fcw3DtmResponseMessage : ExpandFcwDtmResponseMessage
    {
        /// <summary>
        /// Only a response message is taken, with no invoke id; the value is handed unchanged to
        /// the base response message, and this type adds no serialized fields of its own.
        /// </summary>
        public Fcw3DtmResponseMessage(FcwResponseMessage fcwResponseMessage)
            : base(fcwResponseMessage)
        {
        }
    }
}
