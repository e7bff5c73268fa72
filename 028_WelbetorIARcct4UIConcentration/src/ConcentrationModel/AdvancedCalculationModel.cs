using System;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Calculation data of the advanced algorithm: names, version and remarks, the request sent to
    /// the calculation and its result.
    /// </summary>
    public class AdvancedCalculationModel : IEquatable<AdvancedCalculationModel>
    {
        // Calculation data of the model
        private AdvancedRequestModel mRequestModel;
        // Result data of the model
        private AdvancedResultModel mResponseModel;

        /// <summary>
        /// Gets or sets Detector Name.
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// Gets or sets Calibration Name.
        /// </summary>
        public string CalibrationName { get; set; }

        /// <summary>
        /// Gets or sets the Substance Name
        /// </summary>
        public string SubstanceName { get; set; }

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the Remarks
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// Gets or sets the request model. Created on first read, so it never returns null.
        /// </summary>
        public AdvancedRequestModel RequestModel
        {
            get
            {
                if (mRequestModel == null)
                {
                    mRequestModel = new AdvancedRequestModel();
                }
                return mRequestModel;
            }
            set { mRequestModel = value; }
        }

        /// <summary>
        /// Gets or sets the response model. Created on first read, so it never returns null.
        /// </summary>
        public AdvancedResultModel ResponseModel
        {
            get
            {
                if (mResponseModel == null)
                {
                    mResponseModel = new AdvancedResultModel();
                }
                return mResponseModel;
            }
            set { mResponseModel = value; }
        }

        /// <summary>
        /// Equality rests only on the request. Names, Version, Remarks and ResponseModel are
        /// ignored.
        /// </summary>
        public bool Equals(AdvancedCalculationModel other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return this.RequestModel.Equals(other.RequestModel);
        }
    }
}
