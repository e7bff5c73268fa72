/*
 * Holds the temperature settings: a range, a reference temperature and a CommonSettings object.
 * The range and CommonSettings are created on first read, so their getters never return null.
 */
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    public class TemperatureSettings
    {
        /// <summary>
        /// ReferenceTemperatureRange
        /// </summary>
        Range mTemperatureRange;
        public Range TemperatureRange
        {
            get
            {
                if (mTemperatureRange == null)
                    mTemperatureRange = new Range();
                return mTemperatureRange;
            }
            // Null may be assigned; the getter then supplies a new Range.
            set { mTemperatureRange = value; }
        }

        /// <summary>
        /// ReferenceTemperature
        /// </summary>
        decimal mReferenceTemperature;
        /// <summary>
        /// A plain decimal with no lazy default, so it reads 0 until set.
        /// </summary>
        public decimal ReferenceTemperature
        {
            get { return mReferenceTemperature; }
            set { mReferenceTemperature = value; }
        }

        /// <summary>
        /// Unit for Density, Reference Temperature and Temperature
        /// </summary>
        CommonSettings mCommonSettings;
        /// <summary>
        /// Its Unit.UnitKey is the temperature unit that StandardRequestModel.Equals compares.
        /// </summary>
        public CommonSettings CommonSettings
        {
            get
            {
                if (mCommonSettings == null)
                {
                    mCommonSettings = new CommonSettings();
                }
                return mCommonSettings;
            }
            set
            {
                mCommonSettings = value;
            }
        }
    }
}
