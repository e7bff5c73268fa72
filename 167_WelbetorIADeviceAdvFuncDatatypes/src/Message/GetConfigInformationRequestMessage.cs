/*
 * Requests configuration information; it adds nothing to the inherited request members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    public class GetConfigInformationRequestMessage : AdvFuncRequestMessage
    {       
    }
}
