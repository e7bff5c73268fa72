/*
 * Temperature units 0 to 2, labelled degC, degF and K by YDisplay.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    public enum TemperatureUnits
    {
        [YDisplay("degC")]
        Celsius = 0,
        [YDisplay("degF")]
        Fahrenheit = 1,
        [YDisplay("K")]
        Kelvin = 2,
    }
}
