/*
 * Adds range checks for density (YValue) and temperature (XValue) to the validation inherited from
 * DataPairViewModel. Fixed limits held in kUnitGCucm and kUnitDegC are converted to the selected
 * display unit and compared with the entered text, parsed in the current culture. An out-of-range
 * value yields a formatted message naming the converted limits and the unit's description. When
 * the column, text, unit or parse does not qualify, the base class decides.
 */
using System;
using System.Globalization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;


namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    /// <summary>
    /// View model for Standard Datapair elements
    /// </summary>
    public class StandardDataPairViewModel : DataPairViewModel
    {

        #region Constructors

        public StandardDataPairViewModel()
            : base()
        {

        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Checking the property validation
        /// </summary>
        /// <param name="columnName">name of the column</param>
        /// <returns>error message if any</returns>
        protected override string PerformValidations(string columnName)
        {
            decimal convertedDL, convertedDU;
            decimal convertedTL, convertedTU, convertedTL1, convertedTU1;
            decimal parsedYValue;
            decimal parsedXValue;
            // Density bounds are in kUnitGCucm and temperature bounds in kUnitDegC; each is
            // converted only when the selected unit differs.
            decimal densityLowerBound = 0.1m;
            decimal densityUpperBound = 5.0m;
            decimal temperatureLowerBound = -273.15m;
            decimal temperatureUpperBound = 400;

            //Limit of Yvalue (Density) in UI Display Unit.
            if (columnName.Equals("YValue")
                    && !string.IsNullOrEmpty(YValue)
                    && DensityUnitKey != EnumUnit.kUnitBlank
                    && decimal.TryParse(YValue, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedYValue))
            {
                convertedDL = densityLowerBound;
                convertedDU = densityUpperBound;

                // No conversion is done when the display unit already is kUnitGCucm, so the bounds
                // stay exactly 0.1 and 5.0.
                convertedDL = DensityUnitKey == EnumUnit.kUnitGCucm ? convertedDL : ConversionUtility.ToAnotherDisplayUnit(convertedDL, EnumUnit.kUnitGCucm, DensityUnitKey);
                convertedDU = DensityUnitKey == EnumUnit.kUnitGCucm ? convertedDU : ConversionUtility.ToAnotherDisplayUnit(convertedDU, EnumUnit.kUnitGCucm, DensityUnitKey);

                // Limits are inclusive: a value equal to either converted bound passes.
                if (parsedYValue < convertedDL || parsedYValue > convertedDU)
                {
                    // Looks up the description of the selected density unit so the message shows
                    // the unit the user is working in.
                    var unit = UnitDetail.GetAllUnits().Find(
                                   delegate(UnitDetail p) { return p.UnitKey == DensityUnitKey; }).UnitDescription;
                    // Both limits are shown with five fixed decimal places after passing through
                    // float, so 0.1 appears as 0.10000.
                    return string.Format(Properties.Resources.DensityRangeLimit, ConversionUtility.ToStringWithFixedDP(Convert.ToSingle(convertedDL), 5), unit, ConversionUtility.ToStringWithFixedDP(Convert.ToSingle(convertedDU), 5));
                }
            }

            //Limit of XValue (Temperature) in UI Display Unit.
            if (columnName.Equals("XValue")
                    && !string.IsNullOrEmpty(XValue)
                    && TemperatureUnitKey != EnumUnit.kUnitBlank
                    && decimal.TryParse(XValue, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedXValue))
            {
                convertedTL = temperatureLowerBound;
                convertedTU = temperatureUpperBound;
                convertedTL1 = TemperatureUnitKey == EnumUnit.kUnitDegC ? convertedTL : ConversionUtility.ToAnotherDisplayUnit(convertedTL, EnumUnit.kUnitDegC, TemperatureUnitKey);
                convertedTU1 = TemperatureUnitKey == EnumUnit.kUnitDegC ? convertedTU : ConversionUtility.ToAnotherDisplayUnit(convertedTU, EnumUnit.kUnitDegC, TemperatureUnitKey);

                if (parsedXValue < convertedTL1 || parsedXValue > convertedTU1)
                {
                    var unit = UnitDetail.GetAllUnits().Find(
                                   delegate(UnitDetail p) { return p.UnitKey == TemperatureUnitKey; }).UnitDescription;

                    // Temperature limits use the default decimal formatting of string.Format
                    // rather than a fixed number of decimal places.
                    return string.Format(Properties.Resources.TemperatureRangeLimit, convertedTL1, unit, convertedTU1);
                }
            }

            // A range message returns early, so base validation runs only when the value is inside
            // its range or not checked here.
            return base.PerformValidations(columnName);
        }
        #endregion
    }
}
