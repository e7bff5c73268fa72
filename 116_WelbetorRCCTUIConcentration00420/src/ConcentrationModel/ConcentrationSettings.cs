using Welbetor.RCCT.Common;
using System.Windows;
using Welbetor.RCCT.UI.Concentration_004204;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel
{
    /// <summary>
    /// Class that holds temperature, density and Charcteristic i.e Concentration uni
    /// </summary>
    #region ConcentrationSettings
    public class ConcentrationSettings
    {
        /// <summary>
        /// member variable for density settgins, selected by user
        /// like accuracy, variance, unit and reference dentisty
        /// </summary>
        private CommonSettings mDensitySettings;

        /// <summary>
        /// Property variable for DensitySettings
        /// </summary>
        public CommonSettings DensitySettings
        {
            // Each settings group is created on first read. Assigning null resets it, so chains
            // such as DensitySettings.Unit.UnitKey never meet a null object.
            get
            {
                if (mDensitySettings == null)
                {
                    mDensitySettings = new CommonSettings();
                }
                return mDensitySettings;
            }
            set { mDensitySettings = value; }
        }

        /// <summary>
        /// member variable for temperature settgins, selected by user
        /// like accuracy, variance, unit and reference temperature
        /// </summary>
        private TemperatureSettings mTemperatureSettings;
        /// <summary>
        /// Property variable for TemperatureSettings
        /// </summary>
        public TemperatureSettings TemperatureSettings
        {
            // Temperature keeps its unit one level deeper, inside CommonSettings. It adds a
            // reference temperature and a range.
            get
            {
              
                if (mTemperatureSettings == null)
                {
                    mTemperatureSettings = new TemperatureSettings();
                }
                return mTemperatureSettings;
            }
            set { mTemperatureSettings = value; }
        }

        /// <summary>
        /// member variable for Concentration unit settgins, selected by user
        /// used for simulated algo
        /// </summary>
        private ConcentrationUnitSettings mConcentrationUnitSettings;
        /// <summary>
        /// Property variable for ConcentrationUnitSettings
        /// </summary>
        public ConcentrationUnitSettings ConcentrationUnitSettings
        {
            // Compared by unit key in AdvancedRequestModel.Equals. StandardRequestModel.Equals
            // does not look at it.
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

    #endregion

    /// <summary>
    /// Unit selected for Characteristic, cutting with density and temperature
    /// mainly included for Article no 4275 in BELTADEX, part of Advanced algorithm
    /// </summary>
    public class ConcentrationUnitSettings
    {

        /// <summary>
        /// Member variable for Unit property
        /// </summary>
        private UnitDetail mUnit;

        /// <summary>
        /// Property method for Unit
        /// </summary>
        public UnitDetail Unit
        {
            // Created on first read, like the density and temperature units.
            get
            {
                if (mUnit == null)
                {
                    mUnit = new UnitDetail(); ;
                }
                return mUnit;
            }
            set
            {
                mUnit = value;
            }
        }
    }
}
