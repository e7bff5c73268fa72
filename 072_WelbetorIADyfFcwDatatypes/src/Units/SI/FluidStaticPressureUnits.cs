namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Defines the Fluid Static Pressure units.
    /// </summary>
    public enum FluidStaticPressureUnits
    {
        /// <summary>
        /// KPaAbsolute
        /// </summary>
        [YDisplay("kPa abs")]
        KPaAbsolute = 0, 

        /// <summary>
        /// BarAbsolute
        /// </summary>
        [YDisplay("bar abs")]
        BarAbssolute = 1,

        /// <summary>
        /// KPaGauge
        /// </summary>
        [YDisplay("kPa gauge")]
        KPaGauge = 3, 

        /// <summary>
        /// BarGauge
        /// </summary>
        [YDisplay("bar gauge")]
        BarGauge = 4 
    }
}
