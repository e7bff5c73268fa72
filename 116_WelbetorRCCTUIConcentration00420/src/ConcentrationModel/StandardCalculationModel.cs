using System;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to Store request models for Standrad Algorithm  both input and Output
    /// </summary>
    public class StandardCalculationModel : IEquatable<StandardCalculationModel>
    {
        /// <summary>
        /// Member variables for input and output, along with default
        /// initialization in Getter
        /// </summary>
        #region Variables

        private StandardRequestModel mRequestModel;

        private StandardResultModel mResponseModel;

        #endregion


        /// <summary>
        /// Property method for Input and Output model
        /// </summary>
        #region Property Output Model Getter-Setter

        public StandardResultModel ResponseModel
        {
            // Created on first read. Assigning null is allowed, and the next read builds a new
            // empty result.
            get
            {
                if (mResponseModel == null)
                {
                    mResponseModel = new StandardResultModel();
                }
                return mResponseModel;
            }
            set { mResponseModel = value; }
        }

        #endregion

        #region Property Model Getter-Setter

        public StandardRequestModel RequestModel
        {
            get
            {
                if (mRequestModel == null)
                {
                    mRequestModel = new StandardRequestModel();
                }
                return mRequestModel;
            }
            set { mRequestModel = value; }
        }

        #endregion

        /// <summary>
        /// Equality depends only on the request model and ignores results. A model with results
        /// equals one without results as long as the inputs match.
        /// </summary>
        public bool Equals(StandardCalculationModel other)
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
