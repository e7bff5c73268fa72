/*
 * Reply type for the Gross1 fill request. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillXAgaArrayGross1ResponseMessage : FcwResponseMessage
    {
    }
}
