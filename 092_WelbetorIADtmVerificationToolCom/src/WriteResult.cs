/*
 * Serializable write outcome adding nothing beyond the shared success flag and error details.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    [DataContract]
    public class WriteResult : ParameterAccessResult
    {

    }
}
