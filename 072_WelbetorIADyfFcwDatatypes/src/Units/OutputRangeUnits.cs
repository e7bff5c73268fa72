namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units
{
    /// <summary>
    /// Defines the OutputRange units.
    /// </summary>
    public enum OutputRangeUnits
    {
        /// <summary>
        /// None 
        /// </summary>
        [YDisplay("None")]
        None = 0,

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
