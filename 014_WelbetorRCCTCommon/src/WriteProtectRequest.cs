/*
 * Empty data contract: a write-protect request carries no parameters.
 */
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    [DataContract]
    public class WriteProtectRequest
    {
        
    }
}
