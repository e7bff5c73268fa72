/*
 * Empty data contract sent in request lists to IUIDataAccessAgent.ProcessMessage; it carries no
 * members, so it serializes with no fields.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    [DataContract]
    public class AdvanceFunctionRequestMessage
    {
    }
}
