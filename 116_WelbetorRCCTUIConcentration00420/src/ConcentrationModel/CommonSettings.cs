using Welbetor.RCCT.Common;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class that holds the Common setting like Accuracy, Variance and Singal range
    /// </summary>
    #region CommonSettings
    public class CommonSettings
    {
        /// <summary>
        /// for accuracy setup initial member variable with NaN for
        /// track the value explicitly entered.
        /// </summary>
        private float mPerformanceSpecificationAccuracy = float.NaN;
        /// <summary>
        /// Property variable for accuracy
        /// </summary>
        public float PerformanceSpecificationAccuracy
        {
            // NaN means not yet entered. Test it with float.IsNaN, because NaN == NaN is false.
            get { return mPerformanceSpecificationAccuracy; }
            set { mPerformanceSpecificationAccuracy = value; }
        }

        private UnitDetail mUnit;
        /// <summary>
        /// Property variable for Unit selected by user, for Dymaic
        /// density, temperature and concentration UI
        /// </summary>
        public UnitDetail Unit
        {
            // Created on first read, so Unit.UnitKey can be read without a null check, as the
            // request models' Equals methods do.
            get
            {
                if (mUnit == null)
                {
                    mUnit = new UnitDetail();
                }
                return mUnit;
            }
            set
            {
                mUnit = value;
            }
        }

        /// <summary>
        /// for Variance setup initial member variable with NaN for
        /// track the value explicitly entered.
        /// </summary>
        private float mVariance = float.NaN;
        /// <summary>
        /// Property variable for variance
        /// </summary>
        public float Variance
        {
            // Also NaN until a value is entered.
            get { return mVariance; }
            set { mVariance = value; }
        }

        /// <summary>
        /// for MassFlowAccuracy setup initial member variable with NaN for
        /// track the value explicitly entered.
        /// </summary>
        private float mMassFlowAccuracy = float.NaN;
        /// <summary>
        /// Property variable for MassFlowAccuracy
        /// </summary>
        public float MassFlowAccuracy
        {
            // NaN until entered. None of these three values takes part in either request model's
            // Equals.
            get { return mMassFlowAccuracy; }
            set { mMassFlowAccuracy = value; }
        }
    }
    #endregion
}
