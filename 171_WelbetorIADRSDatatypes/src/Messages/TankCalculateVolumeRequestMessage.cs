using System.Globalization;
using System.Runtime.Serialization;
using Welbetor.IA.DRS.Datatypes.Data;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// The request message for calculating the tank volume.
    /// </summary>
    [DataContract]
    public class TankCalculateVolumeRequestMessage : DRSRequestMessage
    {
        /// <summary>
        /// The Tank Parameters.
        /// </summary>
        [DataMember]
        public TankParametersInfo Parameters { get; set; }

        /// <summary>
        /// The culture of the caller.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CultureInfo CultureInfo { get; set; }
    }
}
