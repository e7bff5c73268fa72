using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.UI.Concentration.Model
{
    /// <summary>
    /// A density calibration of a detector and the density error it guarantees.
    /// </summary>
    [DataContract]
    public class CalibrationOption
    {
        /// <summary>
        /// Gets or sets the calibration name.
        /// </summary>
        [DataMember]
        public string CalibrationName { get; set; }

        /// <summary>
        /// Gets or sets the density error of the calibration, in the internal density unit.
        /// </summary>
        [DataMember]
        public decimal DensityError { get; set; }
    }
}
