/*
 * Request with no fields of its own for the gas expansion setup; only FcwRequestMessage members
 * travel.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetGasExpansionSetupInfoRequestMessage : FcwRequestMessage
    {
    }
}
