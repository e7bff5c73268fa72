namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// static class for converting Dynamic viscosity unit.
    /// </summary>
    public static class ViscosityDynamicConversion
    {
        /// <summary>
        /// Convert from LbFt/sec to PaSecond.
        /// </summary>
        /// <param name="Value">Lbft.sec value.</param>
        /// <returns>Pa.second value.</returns>
        public static double ConvertLbFtsecToPaSec(double Value)
        {
            // 1 lb/(ft·s) is the pound in kilograms divided by the foot in metres, which is about
            // 1.488 Pa·s.
            return 0.45359237 * Value / 0.3048;
        }

        /// <summary>
        /// Convert from PaSec to LbFt/sec .
        /// </summary>
        /// <param name="Value">Pa.second value.</param>
        /// <returns>Lbft.second value.</returns>
        public static double ConvertPaSecToLbFtSec(double Value)
        {
            // This is the exact inverse of ConvertLbFtsecToPaSec; 1.488 Pa·s gives about 1
            // lb/(ft·s).
            return 0.3048 * Value / 0.45359237;
        }
    }
}
