namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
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
        /// Kelvin
        /// </summary>
        [YDisplay("K")]
        Kelvin = 35 
    }
}
