/*
 * SI temperature units, with codes equal to the general temperature enum's.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
    public enum TemperatureUnits
    {
        [YDisplay("None")]
        None = 0,
        [YDisplay("degC")]
        Celsius = 32,
        [YDisplay("K")]
        Kelvin = 35
    }
}
