using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// RCCT3AdvanceCalculationRequest class - inherits from the CalculationRequest class, contains necessary members required to perform any calculations on a dataset
    /// </summary>
    [DataContract]
    public class RCCT3AdvanceCalculationRequest : CalculationRequest
    {
       
    }
}
