using System;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// support method for converting Fuel efficiency between units.
    /// </summary>
    public static class FuelEfficiencyVolumeConversion
    {
        /// <summary>
        /// convert from KJ/Cubic Meter to MJ/Cubic Meter.
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_KJCuM_To_MjCuM(double PressureValue)
        {
            /////////////// (KJ/Cu.M) = / 1000 => (MJ/Cu.M)
            return PressureValue / 1000;
        }

        /// <summary>
        /// convert from BTU/ Cubic inch to MJ/Cubic Meter. (at 101.325 kPa, 60 oF)
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_BTUCuIn_To_MJCuM(double PressureValue)
        {
            // Divides by the cubic inch expressed in cubic metres (0.0254^3) and by 1,000,000 to
            // turn the numerator into mega units. The factor 1055 per BTU is rounded, unlike the
            // 1.055056 used by the cubic-foot methods.
            return PressureValue * 1055 / (1000000 * Math.Pow(0.0254, 3));
        }

        /// <summary>
        /// convert from BTU/ Cubic Foot to MJ/ Cubic Meter (60 oF).
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_BTUCuFt_To_MJCuM(double PressureValue)
        {
            // 1 BTU is taken as 1.055056 kJ, so this holds kilojoules despite the variable name.
            double BTU_TO_MJ = PressureValue * 1.055056;
            // Dividing by 1000 turns kilojoules into megajoules, so this holds MJ per cubic foot.
            double MJ_To_KJ = BTU_TO_MJ / 1000;

            ////////// convert to Cu.Meter
            return MJ_To_KJ / (Math.Pow(0.3048, 3));
        }

        /// <summary>
        /// convert from KJ/ Cu.DM to MJ/ Cu.M (at 101.325 kPa, 60 oF).
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_KJCuDM_To_MJCuM(double PressureValue)
        {
            // The value is returned unchanged because 1 kJ/dm3 equals 1 MJ/m3: both kilo to mega
            // and dm3 to m3 are factors of 1000, and they cancel.
            return PressureValue;
        }

        /// <summary>
        /// convert from Kcal/ Cubic Meter to MJ/ Cubic Meter (60 oF).
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_KCalCuM_To_MJCuM(double PressureValue)
        {
            // Written as a double so the division below stays in floating point rather than
            // integer arithmetic.
            double megaFactor = 1000000;

            // Uses 1055 and 0.2519 as written. Keep this formula unchanged unless every caller
            // that relies on its result is checked.
            return PressureValue * 1055 / (megaFactor * 0.2519);
        }

        /// <summary>
        /// convert from MJ/Cubic meter to BTU/ CuFt.
        /// </summary>
        /// <param name="PressureValue">the value need to convert.</param>
        /// <returns>converted value.</returns>
        public static double Convert_MJCuM_To_BTUCuFt(double PressureValue)
        {
            // Kilojoules per BTU; the same factor as in Convert_BTUCuFt_To_MJCuM, so the two
            // cubic-foot methods invert each other. 37.26 MJ/m3 gives about 1000 BTU/ft3.
            double btuToKj = 1.055056;

            // Multiplying by the cubic foot in cubic metres gives MJ per cubic foot; 1000 /
            // btuToKj then turns MJ into BTU.
            return PressureValue * Math.Pow(0.3048, 3) * (1000 / btuToKj);
        }
    }
}
