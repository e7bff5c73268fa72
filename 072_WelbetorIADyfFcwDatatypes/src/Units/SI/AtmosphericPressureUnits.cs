namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Defines the Atmosphere pressure units.
    /// </summary>
    public enum AtmosphericPressureUnits
    {

        /// <summary>
        /// kPa absolute
        /// </summary>
        [YDisplay("kPa abs")]
        KPaAbsolute = 0, 

        /// <summary>
        /// bar absolute
        /// </summary>
        [YDisplay("bar abs")]
        BarAbsolute = 1, 
    }
}
