/*
 * Request with no data of its own; its type names the device-configuration read.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Represents dtm request message to GetDeveiceConfigfunction
    /// </summary>
    [DataContract]
    public sealed class DeviceConfigurationDataRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Only passes the invoke id through to the base request.
        /// </summary>
        public DeviceConfigurationDataRequest(Guid invokeId) : base(invokeId)
        {
          
        }
    }
}
