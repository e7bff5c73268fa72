namespace Welbetor.IA.Fcw.Calculations.Commons.Conversion
{
    /// <summary>
    /// Temperature conversions use the 273.15 offset between Celsius and Kelvin and the 9/5 ratio
    /// with a 32 offset for Fahrenheit. The class also maps HART temperature unit codes to FF
    /// codes.
    /// </summary>
    public static class TemperatureConversion
    {
        #region Celcius

        /// <summary>
        /// convert Celcius to Absolute degree
        /// </summary>
        /// <param name="CelciusDegree">degree to convert</param>
        /// <returns>kelvin</returns>
        public static double ConvertCelciusToKelvin(double CelciusDegree)
        {
            return CelciusDegree + 273.15;
        }
       
        #endregion

        #region Absolute Temperture

        /// <summary>
        /// convert absolute temperature to Celcius
        /// </summary>
        /// <param name="KelvinDegree">kelvin</param>
        /// <returns>Celcius</returns>
        public static double ConvertKelvinToCelcius(double KelvinDegree)
        {
            return KelvinDegree - 273.15; 
        }

        #endregion

        #region Celcius To Fahrenheit

        /// <summary>
        /// The arithmetic is done in double, so 9 * C / 5 does not truncate. Example: 100 °C gives
        /// 212 °F.
        /// </summary>
        public static double ConvertCelciusToFahrenheit(double CelciusDegree)
    {   
        //F= (9/5)C + 32
        return ((9 * CelciusDegree) / 5) + 32;
    }

    #endregion

        #region Fahrenheit To Celcius

        public static double ConvertFahrenHeitToCelcius(double FahDegree)
    {
        // Subtracting 32 comes before scaling. Example: 212 °F gives 100 °C.
        return ((FahDegree - 32) * 5)/9;
    }

    #endregion

        #region Fahrenheit To Kelvin

        public static double ConvertFahrenHeitToKelvin(double FahDegree)
    {
        // Example: 32 °F gives 273.15 K.
        return ((FahDegree - 32) * 5) / 9 +273.15;
    }

    #endregion

        #region Kelvin To Fahrenheit

        public static double ConvertKelvinToFahrenHeit(double KelvinDegree)
    {
        // Example: 273.15 K gives 32 °F.
        return ((KelvinDegree - 273.15) * 9)/5 + 32;
    }
        #endregion

        /// <summary>
        /// Temp. Unit conversion from HART to FF for ACF Calculation 
        /// </summary>
        /// <param name="HARTUnitVariant">HART temperature unit code</param>
        /// <returns>FF temperature unit code, 0 if not mapped</returns>
        public static int ConvertTempUnitToFF(int HARTUnitVariant)
        {
            // Any HART code not handled below, including 34, returns 0, so callers must treat 0 as
            // "no mapping".
            int ffUnitVarient =0;

            // Only 32 (°C), 33 (°F) and 35 (K) are mapped, to the FF codes 1001, 1002 and 1000.
            switch (HARTUnitVariant)
            {
                //Celcius
                case 32:
                    {
                        ffUnitVarient = 1001;                       
                        break;
                    }
                //Fahrenheit
                case 33:
                    {
                        ffUnitVarient = 1002;
                        break;
                    }
                //Kelvin
                case 35:
                    {
                        ffUnitVarient = 1000;
                        break;
                    }
            }

            return ffUnitVarient;
        }
    }
    
}
