namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// verification Type
    /// 
    /// RS4 Standard Version
    /// 
    /// </summary>
    [System.Serializable]
    public enum StandardVerificationResultType : int
    {
        /// <summary>
        /// NA
        /// </summary>
        NAN,

        /// <summary>
        /// Magnetic circuit 
        /// </summary>
        MagneticCircuit,

        /// <summary>
        /// Excitation circuit 
        /// </summary>
        ExcitationCircuit,

        /// <summary>
        /// Calculation circuit 
        /// </summary>
        CalculationCircuit,

        /// <summary>
        /// Total circuit 
        /// </summary>
        TotalCircuit,


        /// <summary>
        /// Alarm Check
        /// </summary>
        AlarmCheck=4,

        /// <summary>
        /// Alarm History Status 
        /// </summary>
        AlarmHistory,

        /// <summary>
        /// Device Status
        /// </summary>
        TotalDeviceStatus,

        /// <summary>
        /// Cable Connection Status 
        /// </summary>
        CableConnectionStatus,

        /// <summary>
        /// Total Connection  Status 
        /// </summary>
        TotalConnectionStatus,

        /// <summary>
        /// Indicator Status 
        /// </summary>
        IndicatorStatus,

        /// <summary>
        /// LCD Display
        /// </summary>
        LCDDisplay,

        /// <summary>
        /// Total  Indicator Status
        /// </summary>
        TotalIndicatorStatus,

        /// <summary>
        /// Flow Sensor
        /// </summary>
        FlowSensor,

        /// <summary>
        /// Transmitter
        /// </summary>
        Transmitter,

        /// <summary>
        /// Toatal Physical Appearance
        /// </summary>
        ToatalPhysicalAppearance,
    }
}
