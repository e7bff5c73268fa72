namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the Temperature units.
    /// </summary>
    public enum TemperatureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0, 

        /// <summary>
        /// Celsius
        /// </summary>
        [YDisplay("degC")]
        Celsius = 32, 

        /// <summary>
        /// Fahrenheit
        /// </summary>
        [YDisplay("degF")]
        Fahrenheit = 33, 

        /// <summary>
        /// Kelvin
        /// </summary>
        [YDisplay("K")]
        Kelvin = 35,

        /// <summary>
        /// Same as Celsius.
        /// </summary>
        [YDisplay("degC")]
        DegreeCelsius = Celsius,

        /// <summary>
        /// Same as Celsius.
        /// </summary>
        [YDisplay("degC")]
        Celcius = Celsius,

        /// <summary>
        /// Same as Celsius.
        /// </summary>
        [YDisplay("degC")]
        C = Celsius,

        /// <summary>
        /// Same as Fahrenheit.
        /// </summary>
        [YDisplay("degF")]
        DegreeFahrenheit = Fahrenheit,

        /// <summary>
        /// Same as Kelvin.
        /// </summary>
        [YDisplay("K")]
        K = Kelvin,

        /// <summary>
        /// Same as None.
        /// </summary>
        [YDisplay("None")]
        NAN = None
    }
}
