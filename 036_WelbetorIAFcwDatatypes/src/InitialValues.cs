/*
 * Compile-time constants used as starting values; being const, their values are copied into
 * calling assemblies when those assemblies are built.
 */
namespace Welbetor.IA.Fcw.Datatypes
{
    public static class InitialValues
    {
        public const int InitialValueForNumber = -999999;
        public const double InitialValueForAtmPress = 101.325;
        public const double InitialValueForSteamMolWeight = 18.015268;
        public const double InitialValueForLqPressWater = 18.015268;

    }
}
