using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Represents dtm request message for Sensor Serial Number
    /// </summary>
    [DataContract]
    public sealed class SensorSerialNumberRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// The serial number is stored unchanged; null or empty is not rejected here.
        /// </summary>
        public SensorSerialNumberRequest(Guid invokeId,string inputSerialNumber) : base(invokeId)
        {
            this.SerialNumber = inputSerialNumber;
        }
        /// <summary>
        /// Gets and sets the Sensor Serial Number
        /// </summary>
        [DataMember]
        public string SerialNumber { get; private set; }
    }
}
