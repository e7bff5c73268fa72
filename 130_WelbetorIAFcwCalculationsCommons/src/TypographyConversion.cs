namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Length conversions between inch, mm and metre, using the exact 25.4 mm per inch.
    /// </summary>
    public static class TypographyConversion
    {
        #region public methods

        /// <summary>
        /// Convert inch to MM
        /// </summary>
        /// <param name="Length">length in inch</param>
        /// <returns>length in mm</returns>
        public static double ConvertInchToMM(double Length)
        {
            // Example: 2 inches gives 50.8 mm.
            return Length * 25.4;
        }

        /// <summary>
        /// COnvert MM to inch
        /// </summary>
        /// <param name="Length">length in mm</param>
        /// <returns>length in inch</returns>
        public static double ConvertMMToInch(double Length)
        {
            // This is the inverse of ConvertInchToMM. Example: 50.8 mm gives 2 inches.
            return Length / 25.4;
        }

        /// <summary>
        /// Convert Inch to meter
        /// </summary>
        /// <param name="Length">length in inch</param>
        /// <returns>length in meter</returns>
        public static double ConvertInchToMetre(double Length)
        {
            // 25.4 / 1000 gives metres per inch. Example: 1 inch gives 0.0254 m.
            return Length * 25.4 / 1000;
        }

        /// <summary>
        /// Convert MM to meters 
        /// </summary>
        /// <param name="Length">length in mm</param>
        /// <returns>length in meter</returns>
        public static double ConvertMMToMetre(double Length)
        {
            return Length / 1000;
        }

        #endregion
    }
}
