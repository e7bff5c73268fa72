/*
 * Request without fields of its own; its type selects the device-information read, and the invoke
 * id goes to the base request.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using System;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
     /// <summary>
    /// Represents request message for ReadDeviceInfo command
    /// </summary>
    [DataContract]
    public sealed class ReadDeviceInfoRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        public ReadDeviceInfoRequestMessage(Guid invokeId) : base(invokeId)
        {
            
        }
    }
}
