namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    /// <summary>
    /// Ids of the device parameters (RcctParameter.RcctParameterId) that the handlers name
    /// rather than give as numbers. The 9030 to 9038 ids follow the order of the concentration
    /// parameter table: measurement selection, density and temperature digital units, the units
    /// of sets 1 to 4, then the density and temperature units.
    /// </summary>
    public static class DD4Parameter
    {
        public const int MeasurementSelect = 9030;
        public const int DensityUnit = 9031;
        public const int TemperatureUnit = 9032;
        public const int TemprtureUnit = 9038;
        public const int PressureUnit = 9039;

        /// <summary>
        /// ED factor of the standard concentration coefficients (the set 1 coefficient).
        /// </summary>
        public const int EDFKO = 2002;
    }
}
