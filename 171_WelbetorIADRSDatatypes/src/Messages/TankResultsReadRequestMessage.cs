using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;


namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the TankResultsReadRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class TankResultsReadRequestMessage : DRSRequestMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is from device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is from device; otherwise, <c>false</c>.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public bool IsFromDevice { get; set; }
    }
}
