/*
 * Fluid kind with None as 0, so an unset field reads as None.
 */
namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    public enum FluidType
    {
        None = 0,
        Liquid = 1,
        Gas = 2
    }
}
