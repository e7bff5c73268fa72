namespace Welbetor.IA.Dyf.Fcw.Datatypes.Units.SI
{
    /// <summary>
    /// Defines the OutputRange units.
    /// </summary>
    public enum OutputRangeUnits
    {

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
        /// NormalCubicMeterPerSecond
        /// </summary>
        [YDisplay("Nm3/s")]
        NormalCubicMeterPerSecond = 1522, 

        /// <summary>
        /// NormalCubicMeterPerMinute
        /// </summary>
        [YDisplay("Nm3/m")]
        NormalCubicMeterPerMinute = 1523,

        /// <summary>
        /// NormalCubicMeterPerHour
        /// </summary>
        [YDisplay("Nm3/h")]
        NormalCubicMeterPerHour = 1524, 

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
    }
}
