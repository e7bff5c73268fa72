namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// The initial values.
    /// </summary>
    public static class InitialValues
    {
        /// <summary>
        /// Initial value for numbers.
        /// </summary>
        public const int InitialValueForNumber = -999999;
        /// <summary>
        /// Initial value for standard atmospheric pressure.
        /// </summary>
        public const double InitialValueForAtmPress = 101.325;
        /// <summary>
        /// Initial value for mass flow calculation.
        /// </summary>
        public const double InitialValueForSteamMolWeight = 18.015268;
        /// <summary>
        /// Initial value for mass flow calculation.
        /// </summary>
        public const double InitialValueForLqPressWater = 18.015268;
    }
}
