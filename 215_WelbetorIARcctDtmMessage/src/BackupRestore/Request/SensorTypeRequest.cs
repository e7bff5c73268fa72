using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// SensorType - Request Response
    /// </summary>
    [DataContract]
    public sealed class SensorTypeRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public SensorTypeRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
