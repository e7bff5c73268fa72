/*
 * Settings objects for a concentration calculation, each exposing its nested parts through getters
 * that create a default instance when the field is null. Because of this, none of these getters
 * returns null, and assigning null only makes the next read build a fresh default.
 */
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Wraps a single UnitDetail.
    /// </summary>
    public class ConcentrationUnitSettings
    {
        private UnitDetail mUnit;
        public UnitDetail Unit
        {
            get
            {
                if (mUnit == null)
                    mUnit = new UnitDetail();

                return mUnit;
            }
            set
            {
                mUnit = value;
            }
        }
    }

    /// <summary>
    /// Settings of concentration calculation
    /// </summary>
    public class ConcentrationSettings
    {
        /// <summary>
        /// Settings for Density
        /// </summary>
        private CommonSettings mDensitySettings;
        /// <summary>
        /// Its Unit.UnitKey is one of the values that StandardRequestModel.Equals compares.
        /// </summary>
        public CommonSettings DensitySettings
        {
            get
            {
                if (mDensitySettings == null)
                    mDensitySettings = new CommonSettings();

                return mDensitySettings;
            }
            set
            {
                mDensitySettings = value;
            }
        }

        /// <summary>
        /// Settings for Temperature
        /// </summary>
        private TemperatureSettings mTemperatureSettings;
        /// <summary>
        /// Its reference temperature and unit key also take part in StandardRequestModel.Equals,
        /// but its range does not.
        /// </summary>
        public TemperatureSettings TemperatureSettings
        {
            get
            {
                if (mTemperatureSettings == null)
                    mTemperatureSettings = new TemperatureSettings();

                return mTemperatureSettings;
            }
            set
            {
                mTemperatureSettings = value;
            }
        }

        /// <summary>
        /// With no access modifier the field is private; unlike the other two parts,
        /// ConcentrationUnitSettings is not compared in StandardRequestModel.Equals.
        /// </summary>
        ConcentrationUnitSettings mConcentrationUnitSettings;
        public ConcentrationUnitSettings ConcentrationUnitSettings
        {
            get
            {
                if (mConcentrationUnitSettings == null)
                {
                    mConcentrationUnitSettings = new ConcentrationUnitSettings();
                }
                return mConcentrationUnitSettings;
            }
            set
            {
                mConcentrationUnitSettings = value;
            }
        }
    }
}
