namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the BaseTemperature units.
    /// </summary>
    public enum BaseTemperatureUnits
    {
        /// <summary>
        /// None
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// Kelvin
        /// </summary>
        [YDisplay("Kelvin")]
        Kelvin = 1000,

        /// <summary>
        /// Celsius
        /// </summary>
        [YDisplay("deg C")]
        Celsius = 1001,

        /// <summary>
        /// Fahrenheit
        /// </summary>
        [YDisplay("deg F")]
        Fahrenheit = 1002
    }
}
