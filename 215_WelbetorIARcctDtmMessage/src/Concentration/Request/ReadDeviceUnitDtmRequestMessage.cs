using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// Funcid : 46013
    /// </summary>
    [DataContract]
    public sealed class ReadDeviceUnitDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets or sets the value of setNumber
        /// </summary>
        [DataMember]
        public int SetNumber { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeId">message id</param>
        /// <param name="setNumber">setnumber</param>
        /// <param name="deviceTypeId">device type id</param>
        public ReadDeviceUnitDtmRequestMessage(Guid invokeId, int setNumber, string deviceTypeId)
            : base(invokeId)
        {
            // SetNumber and DeviceTypeId are stored as given; a null or empty device type id is
            // not rejected here and travels to the receiving side unchanged.
            SetNumber = setNumber;
            DeviceTypeId = deviceTypeId;
        }

        /// <summary>
        /// Gets or sets the value of deviceTypeId
        /// </summary>
        [DataMember]
        public string DeviceTypeId { get; private set; }
    }
}
