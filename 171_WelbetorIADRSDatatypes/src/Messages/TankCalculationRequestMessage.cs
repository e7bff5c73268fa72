using System.Globalization;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// Class TankCalculationRequestMessage.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class TankCalculationRequestMessage : DRSRequestMessage
    {
        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public Data.TankParametersInfo Parameters { get; set; }

        /// <summary>
        /// Gets or sets the number of points.
        /// </summary>
        /// <value>The number of points.</value>
        [System.Runtime.Serialization.DataMember]
        public int NumOfPoints { get; set; }

        /// <summary>
        /// Gets or sets the culture information.
        /// </summary>
        /// <value>The culture information.</value>
        [System.Runtime.Serialization.DataMember(IsRequired=true)]
        public CultureInfo CultureInfo { get; set; }

    }
}
