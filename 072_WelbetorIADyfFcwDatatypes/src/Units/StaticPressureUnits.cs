namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// The Sttatic pressure units.
    /// </summary>
    public enum StaticPressureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// InH2OAt68DegF
        /// </summary>
        [YDisplay("inH2O @ 68degF")]
        InH2OAt68DegF = 1,

        /// <summary>
        /// InHg
        /// </summary>
        [YDisplay("inHg")]
        InHg = 2,

        /// <summary>
        /// FtH2OAt68DegF
        /// </summary>
        [YDisplay("ftH2O @ 68degF")]
        FtH2OAt68DegF = 3,

        /// <summary>
        /// MmH2OAt68DegF
        /// </summary>
        [YDisplay("mmH2O @ 68degF")]
        MmH2OAt68DegF = 4,

        /// <summary>
        /// MmHg
        /// </summary>
        [YDisplay("mmHg")]
        MmHg = 5,

        /// <summary>
        /// Psi
        /// </summary>
        [YDisplay("psi")]
        Psi = 6,

        /// <summary>
        /// Bar
        /// </summary>
        [YDisplay("bar")]
        Bar = 7,

        /// <summary>
        /// MilliBar
        /// </summary>
        [YDisplay("mbar")]
        MilliBar = 8,

        /// <summary>
        /// GramsPerSquareCentimeter
        /// </summary>
        [YDisplay("g/cm2")]
        GramsPerSquareCentimeter = 9,

        /// <summary>
        /// KilogramsPerSquareCentimeter
        /// </summary>
        [YDisplay("kg/cm2")]
        KilogramsPerSquareCentimeter = 10,

        /// <summary>
        /// Pascal
        /// </summary>
        [YDisplay("Pa")]
        Pascal = 11,

        /// <summary>
        /// KiloPascal
        /// </summary>
        [YDisplay("kPa")]
        KiloPascal = 12,

        /// <summary>
        /// Torr
        /// </summary>
        [YDisplay("torr")]
        Torr = 13,

        /// <summary>
        /// Atmosphere
        /// </summary>
        [YDisplay("atm")]
        Atmosphere = 14,

        /// <summary>
        /// MegaPascal
        /// </summary>
        [YDisplay("MPa")]
        MegaPascal = 237,

        /// <summary>
        /// InH2O
        /// </summary>
        [YDisplay("inH2O")]
        InH2O = 238, 
      
        /// <summary>
        /// MmH2O
        /// </summary>
        [YDisplay("mmH2O")]
        MmH2O = 239, 

        /// <summary>
        /// FtH2O
        /// </summary>
        [YDisplay("ftH2O")]
        FtH2O = 240,

        /// <summary>
        /// HectoPascal
        /// </summary>
        [YDisplay("hPa")]
        HectoPascal = 241, 

        /// <summary>
        /// GigaPascal
        /// </summary>
        [YDisplay("GPa")]
        GigaPascal = 242, 

        /// <summary>
        /// milliPascal
        /// </summary>
        [YDisplay("mPa")]
        milliPascal = 243, 
       
        /// <summary>
        /// microPascal
        /// </summary>
        [YDisplay("uPa")]
        microPascal = 244, 
       
        /// <summary>
        /// InH20At4DegC
        /// </summary>
        [YDisplay("inH20 @ 4degC")]
        InH20At4DegC = 245, 

        /// <summary>
        /// MmH20At4DegC
        /// </summary>
        [YDisplay("mmH20 @ 4degC")]
        MmH20At4DegC = 246, 

        /// <summary>
        /// FtH20At4DegC
        /// </summary>
        [YDisplay("ftH20 @ 4degC")]
        FtH20At4DegC = 247, 

        /// <summary>
        /// InHgAt0DegC
        /// </summary>
        [YDisplay("inHg @ 0degC")]
        InHgAt0DegC = 248, 

        /// <summary>
        /// MmHgAt0DegC
        /// </summary>
        [YDisplay("mmHg @ 0degC")]
        MmHgAt0DegC = 249
    }
}
