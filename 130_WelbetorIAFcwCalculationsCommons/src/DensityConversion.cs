using System;

namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Converts between kg/m3 and lb/ft3 using the exact pound (0.45359237 kg) and foot (0.3048 m).
    /// The two methods are exact inverses, so a round trip returns the input apart from
    /// floating-point rounding.
    /// </summary>
    public static class DensityConversion
    {
        #region Public Methods

        /// <summary>
        /// Convert kg/m3 to Pound/Feet3
        /// </summary>
        /// <param name="Value">value in Kg/m3</param>
        /// <returns>Converted value in lb/ft3</returns>
        public static double ConvertKgM3ToLbFt3(double Value)
        {
            // A cubic foot is 0.3048^3, about 0.0283168 m3, so 1 kg/m3 gives about 0.0624280
            // lb/ft3.
            return Value * Math.Pow(0.3048, 3) / 0.45359237;
        }

        /// <summary>
        /// Convert Pound/Feet3 to kg/m3
        /// </summary>
        /// <param name="Value">value in lb/ft3</param>
        /// <returns>converted value in kg/m3</returns>
        public static double ConvertLbFt3ToKgM3(double Value)
        {
            // Example: 1 lb/ft3 gives 0.45359237 / 0.0283168, about 16.0185 kg/m3.
            return Value *0.45359237 / Math.Pow(0.3048, 3);
        }

        #endregion

    }
}
