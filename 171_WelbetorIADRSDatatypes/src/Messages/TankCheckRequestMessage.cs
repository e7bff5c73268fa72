using System.Globalization;
using System.Xml.Serialization;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the TankCheckRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class TankCheckRequestMessage : DRSRequestMessage
    {
        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        [System.Runtime.Serialization.DataMember]
        public Data.TankParametersInfo Parameters { get; set; }

        /// <summary>
        /// Gets or sets the culture information.
        /// </summary>
        /// <value>The culture information.</value>
        [System.Runtime.Serialization.DataMember(IsRequired=true)]
        public CultureInfo CultureInfo { get; set; }
    }
}
