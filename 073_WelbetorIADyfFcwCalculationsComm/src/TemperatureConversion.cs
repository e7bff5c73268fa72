namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// static class to support transfer between temperature units.
    /// </summary>
    public static class TemperatureConversion
    {
        /// <summary>
        /// Convert celcius Value to Kelvin Value.
        /// </summary>
        /// <param name="CelciusDegree">Celicius Value.</param>
        /// <returns>Kelvin Value.</returns>
        public static double ConvertCelciusToKelvin(double CelciusDegree)
        {
            // 273.15 is the exact offset between Celsius and Kelvin, so 0 C gives 273.15 K.
            return CelciusDegree + 273.15;
        }

        /// <summary>
        /// Convert Kelvin Value to Celicius Value.
        /// </summary>
        /// <param name="KelvinDegree">Kelvin Value.</param>
        /// <returns>Celicius Value.</returns>
        public static double ConvertKelvinToCelcius(double KelvinDegree)
        {
            // This uses the same 273.15 offset as ConvertCelciusToKelvin, so the two methods
            // invert each other.
            return KelvinDegree - 273.15;
        }

        /// <summary>
        /// Convert celcius Value to Fahrenheit Value.
        /// </summary>
        /// <param name="CelciusDegree">Celicius Value.</param>
        /// <returns>Fahrenheit Value.</returns>
        public static double ConvertCelciusToFahrenheit(double CelciusDegree)
        {
            // The multiplication by 9 is done first, on a double, so no integer truncation can
            // occur; 100 C gives 212 F.
            return (9 * CelciusDegree) / 5 + 32;
        }

        /// <summary>
        /// Convert Fahrenheit Value to Celicius Value.
        /// </summary>
        /// <param name="FahDegree">Fahrenheit Value.</param>
        /// <returns>Celicius Value.</returns>
        public static double ConvertFahrenHeitToCelcius(double FahDegree)
        {
            // 212 F gives 100 C. The operand is a double, so 5 / 9 is not evaluated as integer
            // division.
            return (FahDegree - 32) * 5 / 9;
        }

        /// <summary>
        /// Convert Fahrenheit Value to Kelvin Value.
        /// </summary>
        /// <param name="FahDegree">Fahrenheit Value.</param>
        /// <returns>Kelvin Value.</returns>
        public static double ConvertFahrenHeitToKelvin(double FahDegree)
        {
            // This is the Fahrenheit to Celsius step followed by the Kelvin offset; 32 F gives
            // 273.15 K.
            return (FahDegree - 32) * 5 / 9 + 273.15;
        }

        /// <summary>
        /// Convert Kelvin Value to Fahrenheit Value.
        /// </summary>
        /// <param name="KelvinDegree">Kelvin Value.</param>
        /// <returns>Fahrenheit Value.</returns>
        public static double ConvertKelvinToFahrenHeit(double KelvinDegree)
        {
            // This removes the Kelvin offset and then applies the Celsius to Fahrenheit formula;
            // 273.15 K gives 32 F.
            return (KelvinDegree - 273.15) * 9 / 5 + 32;
        }

        /// <summary>
        /// Convert Temperature Unit from HART to FF.
        /// </summary>
        /// <param name="HARTUnitVariant">HART temperature unit.</param>
        /// <returns>FF temperature unit.</returns>
        public static int ConvertTempUnitToFF(int HARTUnitVariant)
        {
            // Stays 0 for any HART code that is not listed, so callers receive 0 when there is no
            // fieldbus equivalent.
            int ffUnit = 0;

            // Only three HART temperature codes are mapped; all other inputs fall through to the
            // default of 0.
            switch (HARTUnitVariant)
            {
                case 32: // celsius
                    ffUnit = 1001;
                    break;
                case 33: // fahrenheit
                    ffUnit = 1002;
                    break;
                case 35: // kelvin
                    ffUnit = 1000;
                    break;
            }

            return ffUnit;
        }
    }
}
