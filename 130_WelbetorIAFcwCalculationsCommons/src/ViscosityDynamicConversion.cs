namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Dynamic viscosity conversions between lb/(ft·s) and Pa·s, using the exact pound and foot
    /// values.
    /// </summary>
    public static class ViscosityDynamicConversion
    {
        /// <summary>
        /// Convert Lb/(ft sec) to Pa.sec
        /// </summary>
        /// <param name="Value">Lb/(ft sec)</param>
        /// <returns>Pa.sec</returns>
        public static double ConvertLbFtsecToPaSec(double Value)
        {
            // 1 lb/(ft·s) is 0.45359237 kg / 0.3048 m per second, about 1.48816 Pa·s.
            return (0.45359237 * Value) / 0.3048;
        }

        /// <summary>
        /// Convert Pa.sec to Lb/(ft sec)
        /// </summary>
        /// <param name="Value">Pa.sec</param>
        /// <returns>Lb/(ft sec)</returns>
        public static double ConvertPaSecToLbFtSec(double Value)
        {
            // This is the inverse of the method above. Example: 1 Pa·s gives about 0.671969
            // lb/(ft·s).
            return ( 0.3048 * Value) / 0.45359237;
        }
    }
}
