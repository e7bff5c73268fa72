using Welbetor.IA.Rcct.Common;
using System;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
	/// <summary>
	/// Class containing calculation data.
	/// </summary>
    public class StandardCalculationModel : IEquatable<StandardCalculationModel>
    {
		// Calculation data of the model
		StandardRequestModel mRequestModel = null;
		// Result data of the model
		StandardResultModel mResponseModel = null;

        /// <summary>
		/// Gets or sets Detector Name.
		/// </summary>
		public string DetectorName
        {
            get;
            set;
        }

        /// <summary>
		/// Gets or sets Calibration Name.
		/// </summary>
		public string CalibrationName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Substance Name
        /// </summary>
        public string SubstanceName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Remarks
        /// </summary>
        public string Remarks
        {
            get;
            set;
        }

        /// <summary>
		/// Gets or sets the request model. Used to send input parameters/requests to the chromatogram calculation engine
		/// </summary>
		public StandardRequestModel RequestModel
        {
            // The getter creates an empty request on first read, so it never returns null and
            // Equals can call RequestModel.Equals without a null check.
            get
            {
                if (mRequestModel == null)
                    mRequestModel = new StandardRequestModel();

                return mRequestModel;
            }
            set
            {
                // Setting null is allowed; the next read replaces it with a fresh empty request.
                mRequestModel = value;
            }
        }

        /// <summary>
		/// Gets or sets the response model. Used to get the chromatogram calculation engine result.
		/// </summary>
		public StandardResultModel ResponseModel
        {
            // Same lazy creation as RequestModel: reading never yields null.
            get
            {
                if (mResponseModel == null)
                    mResponseModel = new StandardResultModel();

                return mResponseModel;
            }
            set
            {
                mResponseModel = value;
            }
        }
        /// <summary>
        /// Compare the details with the input for complete equality
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(StandardCalculationModel other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Equality rests only on the request. Names, Version, Remarks and ResponseModel are
            // ignored, so two models with different detectors but the same inputs compare equal.
            return this.RequestModel.Equals(other.RequestModel);
        }
	}
}
