using System.Collections.Generic;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Result of a concentration calculation (AdvancedResultModel, StandardResultModel): the fitted
    /// coefficients per ID, the ID-label pairs and the additional report information.
    /// </summary>
    public class CalculationResultModel
    {
        private List<ConcentrationResultModel> mResultModel;
        private List<IDReference> mIDReferences;
        private AdditionalReportModel mAdditionalReportModel;

        /// <summary>
        /// Created on first read.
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
        /// Created on first read.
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

        /// <summary>
        /// Created on first read.
        /// </summary>
        public AdditionalReportModel AdditionalReportModel
        {
            get
            {
                if (mAdditionalReportModel == null)
                {
                    mAdditionalReportModel = new AdditionalReportModel();
                }
                return mAdditionalReportModel;
            }
            set { mAdditionalReportModel = value; }
        }
    }
}
