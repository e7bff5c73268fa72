using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// This is the base class for all the function's request message. If function's request message has to
    /// encapsulate specific data, we recommend that the specific function request message inherit from this class
    /// and define all the information in that class. If function doesn't have specific request message, UI will pass this
    /// request message to the function during the invoking of function.
    /// </summary>
    [DataContract]
    public class AdvancedFunctionRequestMessage
    {
    }
}
