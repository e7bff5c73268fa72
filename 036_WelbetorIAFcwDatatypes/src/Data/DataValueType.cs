/*
 * Identifies which physical quantity a data value holds; the eight members take implicit codes 0
 * through 7.
 */
namespace Welbetor.IA.Fcw.Datatypes.Data
{
    public enum DataValueType
    {
        Atmosphere,
        Density,
        Diameter,
        FluidStasticPressure,
        StaticPressure,
        Temperature,
        Viscosity,
        VolumetricGrossHeatingValue,
    }
}
