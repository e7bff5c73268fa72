using System;

namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// static class to support unit conversion for Density.
    /// </summary>
    public static class DensityConversion
    {
        /// <summary>
        /// Convert Kg/ Cubic Meter to Lbs/ Cubic Foot.
        /// </summary>
        /// <param name="Value">value need to convert.</param>
        /// <returns>return the converted value.</returns>
        public static double ConvertKgM3ToLbFt3(double Value)
        {
            // Multiplies by the cubic foot in cubic metres (0.3048^3) and divides by the pound in
            // kilograms, so 1000 kg/m3 gives about 62.43 lb/ft3.
            return Value * Math.Pow(0.3048, 3) / 0.45359237;
        }

        /// <summary>
        /// Convert Lbs/ Cubic Foot to Kg/ Cubic Meter.
        /// </summary>
        /// <param name="Value">value need to convert.</param>
        /// <returns>return the converted value.</returns>
        public static double ConvertLbFt3ToKgM3(double Value)
        {
            // This is the exact inverse of ConvertKgM3ToLbFt3, so a round trip returns the input
            // apart from floating-point rounding; 62.43 lb/ft3 gives about 1000 kg/m3.
            return Value * 0.45359237 / Math.Pow(0.3048, 3);
        }
    }   
}
