/*
 * Adds a density range check to the base data pair validation for the XValue column. When XValue
 * is non-empty, parses as a number and a non-blank density unit is set, both limits are converted
 * into that unit, and a value outside them yields a formatted message. Otherwise the base
 * validation decides the result.
 */
using System;
using System.Globalization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    /// <summary>
    /// View Model for Advanced Mode data pair
    /// </summary>
    public class AdvancedDataPairViewModel : DataPairViewModel
    {
        /// <summary>
        /// Constructor for <see cref="AdvancedDataPairViewModel"/>
        /// </summary>
        public AdvancedDataPairViewModel()
        {
        }

        /// <summary>
        /// Returns early with the range message, so the base checks on XValue run only when the
        /// value is in range or the range check is skipped.
        /// </summary>
        protected override String PerformValidations(String columnName)
        {
            String errorMessage = String.Empty;
            Decimal parsedStdDensity;

            // Parsing uses the current culture with float style, so the decimal separator follows
            // the user's locale.
            if (columnName.Equals("XValue") && !String.IsNullOrEmpty(XValue) && DensityUnitKey != EnumUnit.kUnitBlank 
                && Decimal.TryParse(XValue, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedStdDensity))
            {
                #region Range of Density
                //Light Limit Minimum: 0.1 || Heavy Limit Maximum: 5
                Decimal lightLimit = 0.1M;
                Decimal heavyLimit = 5M; 

                // The two limits start in different units, so each is converted only when the
                // selected unit differs from its own source unit.
                Decimal convertedLightLimit =
                    (DensityUnitKey == EnumUnit.kUnitGMl)
                    ? lightLimit
                    : ConversionUtility.ToAnotherDisplayUnit(lightLimit, EnumUnit.kUnitGMl, DensityUnitKey);

                Decimal convertedHeavyLimit =
                    (DensityUnitKey == EnumUnit.kUnitGCucm)
                    ? heavyLimit
                    : ConversionUtility.ToAnotherDisplayUnit(heavyLimit, EnumUnit.kUnitGCucm, DensityUnitKey);

                // Bounds are inclusive: a value equal to either converted limit passes.
                if (parsedStdDensity < convertedLightLimit || parsedStdDensity > convertedHeavyLimit)
                {
                    String unitDescription =
                        UnitDetail.GetAllUnits().Find(p => p.UnitKey == DensityUnitKey).UnitDescription;


                    return String.Format(Properties.Resources.DensityRangeLimit,
                        ConversionUtility.ToStringWithFixedDP(Convert.ToSingle(convertedLightLimit), 5),
                        unitDescription,
                        ConversionUtility.ToStringWithFixedDP(Convert.ToSingle(convertedHeavyLimit), 5)
                        );
                }
                #endregion
            }

            errorMessage = base.PerformValidations(columnName);

            return errorMessage;
        }
    }

}
