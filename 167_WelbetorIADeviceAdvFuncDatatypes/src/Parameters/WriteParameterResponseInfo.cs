/*
 * Result of writing one parameter; it adds nothing to the inherited identifier and error details.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [DataContract]
    public class WriteParameterResponseInfo : ParameterAccessResponseInfo
    {

    }
}
