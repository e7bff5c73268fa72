using System.Collections.Generic;
using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Class to store the Result information provided after the Advance/Standard algo
    /// Calculation
    /// </summary>
    public class ConcentrationResultModel
    {
        #region Methods-Proprietis
        /// <summary>
        /// Result Output Value list
        /// </summary>
        private List<DataPair> mResultDataPairs;
        /// <summary>
        /// Output pairs from the calculation. Created empty on first read, and assigning null
        /// resets the list on the next read.
        /// </summary>
        public List<DataPair> ResultDataPairs
        {
            get
            {
                if (mResultDataPairs == null)
                {
                    mResultDataPairs = new List<DataPair>();
                }
                return mResultDataPairs;
            }
            set { mResultDataPairs = value; }
        }

        /// <summary>
        /// Input value
        /// </summary>
        private List<DataPair> mInputDataPairs;
        /// <summary>
        /// Input pairs kept alongside the result. Also created empty on first read.
        /// </summary>
        public List<DataPair> InputDataPairs
        {
            get
            {
                if (mInputDataPairs == null)
                {
                    mInputDataPairs = new List<DataPair>();
                }
                return mInputDataPairs;
            }
            set { mInputDataPairs = value; }
        }

        /// <summary>
        /// Provide the ID information in case of ADvancedAlg
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The coefficients and error figures default to 0, not NaN like the settings, so an unset
        /// value looks the same as a real zero.
        /// </summary>
        public float CoefficientA { get; set; }
        public float CoefficientB { get; set; }
        public float CoefficientC { get; set; }
        public float CoefficientD { get; set; }
        public float DensityError { get; set; }
        public float TemperatureError { get; set; }
        public float TotalError { get; set; }
        public float FitError { get; set; }
        public float ReferenceDensity { get; set; }
        #endregion
    }
}
