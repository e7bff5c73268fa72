namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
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
        [YDisplay("K")]
        Kelvin = 1000, 

        /// <summary>
        /// Celsius
        /// </summary>
        [YDisplay("degC")]
        Celsius = 1001
    }
}
