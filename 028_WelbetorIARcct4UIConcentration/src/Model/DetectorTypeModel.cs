using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.UI.Concentration.Model
{
    /// <summary>
    /// A detector (sensor) type with its density calibrations, read from the detector
    /// configuration resource of the revision (see Rcct4DetectorConfigModel).
    /// </summary>
    [DataContract]
    public class DetectorTypeModel
    {
        private List<CalibrationOption> calibrations;

        /// <summary>
        /// Gets or sets the detector name.
        /// </summary>
        [DataMember]
        public string DetectorName { get; set; }

        /// <summary>
        /// Gets or sets whether the detector belongs to the PH series, whose error estimation
        /// differs.
        /// </summary>
        [DataMember]
        public bool IsPHSeries { get; set; }

        /// <summary>
        /// Gets or sets the calibrations offered for this detector. Created on first read.
        /// </summary>
        [DataMember]
        public List<CalibrationOption> Calibrations
        {
            get
            {
                if (calibrations == null)
                {
                    calibrations = new List<CalibrationOption>();
                }
                return calibrations;
            }
            set { calibrations = value; }
        }
    }
}
