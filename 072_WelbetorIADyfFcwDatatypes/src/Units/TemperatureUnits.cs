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
        Kelvin = 35 
    }
}
