using System;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class to hold the Temperature settings i.e Unit, Accuracy, range, variance and reference value
    /// </summary>
    #region TemperatureSettings
    public class TemperatureSettings
    {
        #region Properties
        /// <summary>
        /// Member variable for reference temperature
        /// </summary>
        private float mReferenceTemperature = float.NaN;

        /// <summary>
        /// Poperty variable for ReferenceTemperature 
        /// </summary>
        public float ReferenceTemperature
        {
            // NaN until a reference temperature is entered. StandardRequestModel.Equals treats two
            // NaN values as equal, and AdvancedRequestModel.Equals does not compare this value.
            get { return mReferenceTemperature; }
            set { mReferenceTemperature = value; }
        }

        /// <summary>
        /// Member variable of Temperature Range with default
        /// concentrection known as "XValue" setter used the default
        /// initialization of value
        /// </summary>
        private Range mTemperatureRange;
        /// <summary>
        /// Property variable for  TemperatureRange
        /// </summary>
        public Range TemperatureRange
        {
            // Created on first read. It takes no part in either request model's Equals.
            get
            {
                if (mTemperatureRange == null)
                {
                    mTemperatureRange = new Range();
                }
                return mTemperatureRange;
            }
            set
            {
                mTemperatureRange = value;
            }
        }

        /// <summary>
        /// Member variable for Temperature common setting
        /// i.e accuracy, variance and unit
        /// </summary>
        private CommonSettings mCommonSettings;
        /// <summary>
        /// Property variable CommonSettings
        /// </summary>
        public CommonSettings CommonSettings
        {
            // Holds the temperature unit that both request models compare by UnitKey. Created on
            // first read, so that chain never meets null.
            get
            {
                if (mCommonSettings == null)
                {
                    mCommonSettings = new CommonSettings();
                }
                return mCommonSettings;

            }
            set { mCommonSettings = value; }
        }

        #endregion
    }
    #endregion
}
