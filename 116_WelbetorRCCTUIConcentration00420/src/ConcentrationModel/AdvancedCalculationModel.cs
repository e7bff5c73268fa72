using System;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to Store request models for Advanced Algorithm  both input and Output
    /// </summary>
    public class AdvancedCalculationModel : IEquatable<AdvancedCalculationModel>
    {

        /// <summary>
        /// Member variables for input and output, along with default
        /// initialization in Getter
        /// </summary>
        #region Variables

        private AdvancedRequestModel mRequestModel;

        private AdvancedResultModel mResponseModel;

        #endregion


        /// <summary>
        /// Getter-Setter methods for output model
        /// </summary>
        #region Response Model Getter-Setter

        public AdvancedResultModel ResponseModel
        {
            // Created on first read. Assigning null is allowed, and the next read replaces it with
            // an empty result model.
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

        #endregion

        #region Input Model Getter-Setter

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

        #endregion



        /// <summary>
        /// Equality looks only at the request model and ignores results. Two models with different
        /// results but the same inputs count as equal.
        /// </summary>
        public bool Equals(AdvancedCalculationModel other)
        {
            bool returnBool = false;
            if (object.ReferenceEquals(other, null))
            {
                returnBool = false;
                return returnBool;
            }
            // Object equality
            if (Object.ReferenceEquals(this, other))
            {
                returnBool = true;
                return returnBool;
            }

            // Reading RequestModel creates an empty one on either side if it was never set.
            returnBool = (this.RequestModel.Equals(other.RequestModel));
            return returnBool;
        }
    }
}
