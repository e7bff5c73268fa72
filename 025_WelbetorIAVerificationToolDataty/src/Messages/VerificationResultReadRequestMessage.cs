/*
 * Data-contract request with no fields of its own, for reading verification results.
 */
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class VerificationResultReadRequestMessage : VerificationToolRequestMessage
    {

    }
}
