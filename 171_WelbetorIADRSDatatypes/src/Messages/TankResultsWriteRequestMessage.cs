using System.Collections.Generic;
using Welbetor.IA.DRS.Datatypes.Data;

namespace Welbetor.IA.DRS.Datatypes.Messages
{
    /// <summary>
    /// This is the TankResultsWriteRequestMessage class.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.Runtime.Serialization.KnownType(typeof(Welbetor.IA.DRS.Datatypes.Data.TankCalculationResult))]
    public class TankResultsWriteRequestMessage : DRSRequestMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is write to device.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is write to device; otherwise, <c>false</c>.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public bool IsWriteToDevice { get; set; }

        /// <summary>
        /// Gets or sets the tank memo.
        /// </summary>
        /// <value>The tank memo.</value>
        [System.Runtime.Serialization.DataMember]
        public string TankMemo { get; set; }
        /// <summary>
        /// Gets or sets the number of points.
        /// </summary>
        /// <value>The number of points.</value>
        [System.Runtime.Serialization.DataMember]
        public int NumOfPoints { get; set; }
        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        [System.Runtime.Serialization.DataMember]
        public IList<TankCalculationResult> Results { get; set; }
    }
}
