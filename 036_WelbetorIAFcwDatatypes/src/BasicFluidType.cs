/*
 * Two fluid kinds coded 1 and 2; a default-initialized value is 0, which names neither.
 */
namespace Welbetor.IA.Fcw.Datatypes
{
    public enum BasicFluidType
    {
        Liquid = 1,
        Gas = 2
    }
}
