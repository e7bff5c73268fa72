namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the BasePressureUnits.
    /// </summary>
    public enum BasePressureUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,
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
        /// torr
        /// </summary>
        [YDisplay("torr")]
        Torr = 1139,
        /// <summary>
        /// Standard atmosphere 
        /// </summary>
        [YDisplay("atm")]
        StandardAtmosphere = 1140, 
        /// <summary>
        /// psi
        /// </summary>
        [YDisplay("psi")]
        PoundsPerSquareInch = 1141,
        /// <summary>
        /// g/cm2
        /// </summary>
        [YDisplay("g/cm2")]
        GramPerSquareCentimeter = 1144,
        /// <summary>
        /// kg/cm2
        /// </summary>
        [YDisplay("kg/cm2")]
        KilogramPerSquareCentimeter = 1145,
        /// <summary>
        /// inH2O
        /// </summary>
        [YDisplay("inH2O")]
        InchesOfWater = 1146,
        /// <summary>
        /// inH2O @ 4degC
        /// </summary>
        [YDisplay("inH2O @ 4degC")]
        InchesOfWaterAt4DegC = 1147,
        /// <summary>
        /// InchesOfWaterAt68DegF
        /// </summary>
        [YDisplay("inH2O  @ 68degF")]
        InchesOfWaterAt68DegF = 1148, 
        /// <summary>
        /// MillimetersOfWater
        /// </summary>
        [YDisplay("mmH2O")]
        MillimetersOfWater = 1149, 
        /// <summary>
        /// MillimetersOfWaterAt4DegC
        /// </summary>
        [YDisplay("mmH2O @ 4degC")]
        MillimetersOfWaterAt4DegC = 1150, 
        /// <summary>
        /// MillimetersOfWaterAt68DegF
        /// </summary>
        [YDisplay("mmH2O @ 68degF")]
        MillimetersOfWaterAt68DegF = 1151, 
        /// <summary>
        /// FeetOfWater
        /// </summary>
        [YDisplay("ftH2O")]
        FeetOfWater = 1152, 
        /// <summary>
        /// FeetOfWaterAt4DegC
        /// </summary>
        [YDisplay("ftH2O @ 4degC")]
        FeetOfWaterAt4DegC = 1153, 
        /// <summary>
        /// FeetOfWaterAt68DegF
        /// </summary>
        [YDisplay("ftH2O  @ 68degF")]
        FeetOfWaterAt68DegF = 1154, 
        /// <summary>
        /// InchesOfMercury
        /// </summary>
        [YDisplay("inHg")]
        InchesOfMercury = 1155, 
        /// <summary>
        /// InchesOfMercuryAt0DegC
        /// </summary>
        [YDisplay("inHg  @ 0degC")]
        InchesOfMercuryAt0DegC = 1156, 
        /// <summary>
        /// MillimetersOfMercury
        /// </summary>
        [YDisplay("mmHg")]
        MillimetersOfMercury = 1157, 
        /// <summary>
        /// MillimetersOfMercuryAt0DegC
        /// </summary>
        [YDisplay("mmHg @ 0degC")]
        MillimetersOfMercuryAt0DegC = 1158, 
        /// <summary>
        /// KilogramPerSecond
        /// </summary>
        [YDisplay("kg/s")]
        KilogramPerSecond = 1322, 
        /// <summary>
        /// KilogramPerMinute
        /// </summary>
        [YDisplay("kg/min")]
        KilogramPerMinute = 1323, 
        /// <summary>
        /// KilogramPerHour
        /// </summary>
        [YDisplay("kg/h")]
        KilogramPerHour = 1324, 
        /// <summary>
        /// KilogramPerDay
        /// </summary>
        [YDisplay("kg/d")]
        KilogramPerDay = 1325, 
        /// <summary>
        /// TonPerSecond
        /// </summary>
        [YDisplay("t/s")]
        TonPerSecond = 1326, 
        /// <summary>
        /// TonPerMinute
        /// </summary>
        [YDisplay("t/min")]
        TonPerMinute = 1327, 
        /// <summary>
        /// TonPerHour
        /// </summary>
        [YDisplay("t/h")]
        TonPerHour = 1328, 
        /// <summary>
        /// TonPerDay
        /// </summary>
        [YDisplay("t/d")]
        TonPerDay = 1329, 
        /// <summary>
        /// PoundPerSecond
        /// </summary>
        [YDisplay("lb/s")]
        PoundPerSecond = 1330, 
        /// <summary>
        /// PoundPerMinute
        /// </summary>
        [YDisplay("lb/min")]
        PoundPerMinute = 1331, 
        /// <summary>
        /// PoundPerHour
        /// </summary>
        [YDisplay("lb/h")]
        PoundPerHour = 1332, 
        /// <summary>
        /// PoundPerDay
        /// </summary>
        [YDisplay("lb/d")]
        PoundPerDay = 1333, 
        /// <summary>
        /// StandardCubicFeetPerMinute
        /// </summary>
        [YDisplay("SCFM")]
        StandardCubicFeetPerMinute = 1360, 
        /// <summary>
        /// StandardCubicFeetPerHour
        /// </summary>
        [YDisplay("SCFH")]
        StandardCubicFeetPerHour = 1361,
        /// <summary>
        /// NormalCubicMeterPerSecond
        /// </summary>
        [YDisplay("Nm3/s")]
        NormalCubicMeterPerSecond = 1522,
        /// <summary>
        /// NormalCubicMeterPerMinute
        /// </summary>
        [YDisplay("Nm3/min")]
        NormalCubicMeterPerMinute = 1523,
        /// <summary>
        /// NormalCubicMeterPerHour
        /// </summary>
        [YDisplay("Nm3/h")]
        NormalCubicMeterPerHour = 1524, 
        /// <summary>
        /// NormalCubicMeterPerDay
        /// </summary>
        [YDisplay("Nm3/d")]
        NormalCubicMeterPerDay = 1525,
        /// <summary>
        /// StandardCubicMeterPerSecond
        /// </summary>
        [YDisplay("Sm3/s")]
        StandardCubicMeterPerSecond = 1527,
        /// <summary>
        /// StandardCubicMeterPerMinute
        /// </summary>
        [YDisplay("Sm3/min")]
        StandardCubicMeterPerMinute = 1528,
        /// <summary>
        /// StandardCubicMeterPerHour
        /// </summary>
        [YDisplay("Sm3/h")]
        StandardCubicMeterPerHour = 1529,
        /// <summary>
        /// StandardCubicMeterPerDay
        /// </summary>
        [YDisplay("Sm3/d")]
        StandardCubicMeterPerDay = 1530,
        /// <summary>
        /// NormalLiterPerSecond
        /// </summary>
        [YDisplay("NL/s")]
        NormalLiterPerSecond = 1532,
        /// <summary>
        /// NormalLiterPerMinute
        /// </summary>
        [YDisplay("NL/min")]
        NormalLiterPerMinute = 1533,
        /// <summary>
        /// NormalLiterPerHour
        /// </summary>
        [YDisplay("NL/h")]
        NormalLiterPerHour = 1534,
        /// <summary>
        /// NormalLiterPerDay
        /// </summary>
        [YDisplay("NL/d")]
        NormalLiterPerDay = 1535,
        /// <summary>
        /// StandardLiterPerSecond
        /// </summary>
        [YDisplay("SL/s")]
        StandardLiterPerSecond = 1537,
        /// <summary>
        /// StandardLiterPerMinute
        /// </summary>
        [YDisplay("SL/min")]
        StandardLiterPerMinute = 1538,
        /// <summary>
        /// StandardLiterPerHour
        /// </summary>
        [YDisplay("SL/h")]
        StandardLiterPerHour = 1539,
        /// <summary>
        /// StandardLiterPerDay
        /// </summary>
        [YDisplay("SL/d")]
        StandardLiterPerDay = 1540
    }
}
