/*
 * Empty data contract returned in lists to the IUIDataAccessAgent.ProcessMessage callback; it
 * carries no members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    [DataContract]
    public class AdvanceFunctionResponseMessage
    {
    }
}
