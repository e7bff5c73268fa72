namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Defines the BasePressureUnits.
    /// </summary>
    public enum BasePressureUnits
    {
        /// <summary>
        /// Pa
        /// </summary>
        [YDisplay("Pa")]
        Pascal = 1130, 

        /// <summary>
        /// GPa
        /// </summary>
        [YDisplay("GPa")]
        GigaPascal = 1131, 

        /// <summary>
        /// Mpa
        /// </summary>
        [YDisplay("MPa")]
        MegaPascal = 1132,

        /// <summary>
        /// kPa
        /// </summary>
        [YDisplay("kPa")]
        KiloPascal = 1133, 

        /// <summary>
        /// mPa
        /// </summary>
        [YDisplay("mPa")]
        MilliPascal = 1134,

        /// <summary>
        /// µPa
        /// </summary>
        [YDisplay("µPa")]
        MicroPascal = 1135, 

        /// <summary>
        /// hPa
        /// </summary>
        [YDisplay("hPa")]
        HectoPascal = 1136,

        /// <summary>
        /// bar
        /// </summary>
        [YDisplay("bar")]
        Bar = 1137,

        /// <summary>
        /// mbar
        /// </summary>
        [YDisplay("mbar")]
        MilliBar = 1138,

        /// <summary>
        /// Standard atmosphere 
        /// </summary>
        [YDisplay("atm")]
        StandardAtmosphere = 1140, 
    }
}
