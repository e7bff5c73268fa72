namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// static class to support typography unit conversion.
    /// </summary>
    public static class TypographyConversion
    {
        /// <summary>
        /// Convert Inch to MM.
        /// </summary>
        /// <param name="Length">value need to convert.</param>
        /// <returns>the converted value.</returns>
        public static double ConvertInchToMM(double Length)
        {
            // 1 inch is exactly 25.4 mm, so 2 in gives 50.8 mm.
            return Length * 25.4;
        }

        /// <summary>
        /// Convert MM to Inch.
        /// </summary>
        /// <param name="Length">value need to convert.</param>
        /// <returns>the converted value.</returns>
        public static double ConvertMMToInch(double Length)
        {
            // This is the inverse of ConvertInchToMM and uses the same exact 25.4 factor.
            return Length / 25.4;
        }

        /// <summary>
        /// Convert Inch to Meter.
        /// </summary>
        /// <param name="Length">value need to convert.</param>
        /// <returns>the converted value.</returns>
        public static double ConvertInchToMetre(double Length)
        {
            // Converts inches to millimetres and then to metres; 1 in gives 0.0254 m.
            return Length * 25.4 / 1000;
        }

        /// <summary>
        /// Convert MM to Meter.
        /// </summary>
        /// <param name="Length">value need to convert.</param>
        /// <returns>the converted value.</returns>
        public static double ConvertMMToMetre(double Length)
        {
            // 1000 mm make 1 m.
            return Length / (1000);
        }
    }
}
