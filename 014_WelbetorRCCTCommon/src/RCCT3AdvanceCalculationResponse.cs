using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// RCCT3AdvanceCalculationResponse class - inherits from the CalculationResponse class, response to the Calculate service method request.
    /// </summary>
    [DataContract]
    public class RCCT3AdvanceCalculationResponse : CalculationResponse
    { 
        
    }
}
