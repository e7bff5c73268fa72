using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// This is the base class for all the function's response message. If function's request message has to
    /// encapsulate specific data, we recommend that the specific function response message inherit from this class
    /// and define all the information in that class. UI will access this base type to deserialize the function response
    /// message.
    /// </summary>
    [DataContract]
    public class AdvancedFunctionResponseMessage
    {
        
    }
}
