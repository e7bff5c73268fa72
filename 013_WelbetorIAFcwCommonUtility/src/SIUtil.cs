#region Using Directives
using System;
#endregion  Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// SI Unit Utility.
    /// </summary>
    public static class SIUtil
    {
        #region Constants

        /// <summary>
        /// Pressure unit code for hPa in FCW.
        /// </summary>
        private const int PRESS_UNIT_CODE_HPA = 174;

        #endregion Constants

        #region Methods

        /// <summary>
        /// Check is a SI Length Unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSILengthUnit(int value)
        {
            // Length is checked against DiameterUnits. A code counts as SI only if it is a defined
            // value of that enum.
            return Enum.IsDefined(typeof(Datatypes.Units.SI.DiameterUnits), value);
        }

        /// <summary>
        /// Check is a SI Atmospheric Pressure unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIAtmosphericPressureUnit(int value)
        {
            // Enum.IsDefined needs the argument type to match the enum's underlying type; an int
            // works only while these enums stay int-based.
            return Enum.IsDefined(typeof(Datatypes.Units.SI.AtmosphericPressureUnits), value);
        }

        /// <summary>
        /// Check is a SI Density Unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIDensityUnit(int value)
        {
            return Enum.IsDefined(typeof(Datatypes.Units.SI.DensityUnits), value);
        }

        /// <summary>
        /// Check is a SI Fluid Static Pressure Unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIFluidStaticPressureUnit(int value)
        {
            return Enum.IsDefined(typeof(Datatypes.Units.SI.FluidStaticPressureUnits), value);
        }

        /// <summary>
        /// Check is a SI Static Pressure unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIStaticPressureUnit(int value)
        {
            // PRESS_UNIT_CODE_HPA is accepted as SI even though it is not a value of
            // StaticPressureUnits. Only static pressure gets this extra case.
            return Enum.IsDefined(typeof(Datatypes.Units.SI.StaticPressureUnits), value) || value == PRESS_UNIT_CODE_HPA;
        }

        /// <summary>
        /// Check is a SI Temperature unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSITemperatureUnit(int value)
        {
            // Codes that are not defined in the SI enum, including combined flag values, return
            // false.
            return Enum.IsDefined(typeof(Datatypes.Units.SI.TemperatureUnits), value);
        }

        /// <summary>
        /// Check is a SI Viscosity unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIViscosityUnit(int value)
        {
            return Enum.IsDefined(typeof(Datatypes.Units.SI.ViscosityUnits), value);
        }

        /// <summary>
        /// Check is a SI Volumetric Gross Heating Value Unit.
        /// </summary>
        /// <param name="value">Unit value to check.</param>
        /// <returns>true if SI Unit; otherwise, false.</returns>
        public static bool IsSIVolumetricGrossHeatingValueUnit(int value)
        {
            // Each check depends only on its own enum. Adding a member to a Units.SI enum widens
            // that check with no change here.
            return Enum.IsDefined(typeof(Datatypes.Units.SI.VolumetricGrossHeatingValueUnits), value);
        }
        #endregion Methods
    }
}
