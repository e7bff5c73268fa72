using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Holds the common settings of one quantity (density or temperature): the selected unit, the
    /// performance specification accuracy, the variance and the mass flow accuracy.
    /// </summary>
    public class CommonSettings
    {
        /// <summary>
        /// NaN until an accuracy is entered.
        /// </summary>
        private float mPerformanceSpecificationAccuracy = float.NaN;
        public float PerformanceSpecificationAccuracy
        {
            get { return mPerformanceSpecificationAccuracy; }
            set { mPerformanceSpecificationAccuracy = value; }
        }

        private UnitDetail mUnit;
        /// <summary>
        /// Unit selected by the user. Created on first read, so Unit.UnitKey can be read without a
        /// null check, as the request models' Equals methods do.
        /// </summary>
        public UnitDetail Unit
        {
            get
            {
                if (mUnit == null)
                {
                    mUnit = new UnitDetail();
                }
                return mUnit;
            }
            set { mUnit = value; }
        }

        /// <summary>
        /// NaN until a variance is entered.
        /// </summary>
        private float mVariance = float.NaN;
        public float Variance
        {
            get { return mVariance; }
            set { mVariance = value; }
        }

        /// <summary>
        /// NaN until a mass flow accuracy is entered.
        /// </summary>
        private float mMassFlowAccuracy = float.NaN;
        public float MassFlowAccuracy
        {
            get { return mMassFlowAccuracy; }
            set { mMassFlowAccuracy = value; }
        }
    }
}
