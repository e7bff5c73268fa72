using System.Collections.Generic;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class used to Store results output form Standard algorithm
    /// </summary>
    public class StandardResultModel
    {

        /// <summary>
        ///Member variables and Properites classes for holding the List<> of X-Y pair list
        /// and ResultViews 
        /// For getter used the default initialization
        /// Separate Getter-setter functons
        /// </summary>
        #region Variables

        private List<ConcentrationResultModel> mResultModel;

        private List<IDReference> mIDReferences;

        /// <summary>
        /// Created on first read. Assigning null is allowed, and the next read replaces it with an
        /// empty list.
        /// </summary>
        public List<IDReference> IDReferences
        {
            get
            {
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
            set { mIDReferences = value; }
        }

        /// <summary>
        /// Created on first read. Nothing here ties the count or order of this list to
        /// IDReferences.
        /// </summary>
        public List<ConcentrationResultModel> ResultModel
        {
            get
            {
                if (mResultModel == null)
                {
                    mResultModel = new List<ConcentrationResultModel>();
                }
                return mResultModel;
            }
            set { mResultModel = value; }
        }
        #endregion
    }
}
