/*
 * Holds one concentration result as settable properties: an integer ID, four float coefficients A
 * to D and a float reference density. Nothing here validates, computes or converts these values.
 */
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    public class ConcentrationResultModel
    {
        public int ID { get; set; }
        /// <summary>
        /// 濃度係数A
        /// </summary>
        public float CoefficientA { get; set; }
        /// <summary>
        /// 濃度係数B
        /// </summary>
        public float CoefficientB { get; set; }
        /// <summary>
        /// 濃度係数C
        /// </summary>
        public float CoefficientC { get; set; }
        /// <summary>
        /// 濃度係数D
        /// </summary>
        public float CoefficientD { get; set; }
        public float ReferenceDensity { get; set; }
        private List<DataPair> mInputDataPairs;
    }
}
