using Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
    /// <summary>
    /// Helper class.
    /// </summary>
    public static class SIUtil
    {
        /// <summary>
        /// INITIAL_VALUE.
        /// </summary>
        private const int INITIAL_VALUE = -999999;

        /// <summary>
        /// NO_SELECTED_UNIT.
        /// </summary>
        private const int NO_SELECTED_UNIT = 1588;

        /// <summary>
        /// Check given value exist in OutputRangeUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIOutputRangeUnit(int value)
        {
            // NO_SELECTED_UNIT counts as valid, so a unit that has not been chosen yet passes the
            // check.
            if (value == NO_SELECTED_UNIT)
            {
                return true;
            }

            // Only exact member values pass, not combinations; IsDefined throws ArgumentException
            // if the enum's underlying type is not int.
            return System.Enum.IsDefined(typeof(OutputRangeUnits), value);
        }

        /// <summary>
        /// Check given value exist in VolumetricFlowUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIVolumetricFlowUnit(int value)
        {
            // The same NO_SELECTED_UNIT allowance applies as for output range units.
            if (value == NO_SELECTED_UNIT)
            {
                return true;
            }

            return System.Enum.IsDefined(typeof(VolumetricFlowUnits), value);
        }

        /// <summary>
        /// Check given value exist in BaseTemperatureUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIBaseTemperatureUnit(int value)
        {
            // The same NO_SELECTED_UNIT allowance applies here.
            if (value == NO_SELECTED_UNIT)
            {
                return true;
            }

            return System.Enum.IsDefined(typeof(BaseTemperatureUnits), value);
        }

        /// <summary>
        /// Check given value exist in BasePressureUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIBasePressureUnit(int value)
        {
            // The same NO_SELECTED_UNIT allowance applies here.
            if (value == NO_SELECTED_UNIT)
            {
                return true;
            }

            return System.Enum.IsDefined(typeof(BasePressureUnits), value);
        }

        /// <summary>
        /// Check given value exist in BaseDensityUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIBaseDensityUnit(int value)
        {
            // The same NO_SELECTED_UNIT allowance applies here.
            if (value == NO_SELECTED_UNIT)
            {
                return true;
            }

            return System.Enum.IsDefined(typeof(BaseDensityUnits), value);
        }

        /// <summary>
        /// Check given value exist in VolumetricGrossHeatingValueUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIVolumetricGrossHeatingValueUnit(int value)
        {
            // This check accepts INITIAL_VALUE instead of NO_SELECTED_UNIT; here NO_SELECTED_UNIT
            // passes only if it is itself a member of the enum.
            if (value == INITIAL_VALUE)
            {
                return true;
            }

            return System.Enum.IsDefined(typeof(VolumetricGrossHeatingValueUnits), value);
        }

        /// <summary>
        /// Check given value exist in AtmosphericPressureUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIAtmosphericPressureUnit(int value)
        {
            // No sentinel is accepted from here on, so NO_SELECTED_UNIT and INITIAL_VALUE fail
            // unless they are members of the enum.
            return System.Enum.IsDefined(typeof(AtmosphericPressureUnits), value);
        }

        /// <summary>
        /// Check given value exist in FluidStaticPressureUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIStaticPressureUnit(int value)
        {
            // Only defined FluidStaticPressureUnits members pass; there is no "not selected"
            // exception.
            return System.Enum.IsDefined(typeof(FluidStaticPressureUnits), value);
        }

        /// <summary>
        /// Check given value exist in TemperatureUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSITemperatureUnit(int value)
        {
            // Only defined TemperatureUnits members pass; there is no "not selected" exception.
            return System.Enum.IsDefined(typeof(TemperatureUnits), value);
        }

        /// <summary>
        /// Check given value exist in DensityUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIDensityUnit(int value)
        {
            // Only defined DensityUnits members pass; there is no "not selected" exception.
            return System.Enum.IsDefined(typeof(DensityUnits), value);
        }

        /// <summary>
        /// Check given value exist in ViscosityUnits enum or not
        /// </summary>
        /// <param name="value">Value enum to check</param>
        /// <returns>
        /// True if value exist in enum, else false.
        /// </returns>
        public static bool IsSIViscosityUnit(int value)
        {
            // Only defined ViscosityUnits members pass; there is no "not selected" exception.
            return System.Enum.IsDefined(typeof(ViscosityUnits), value);
        }
    }
}
