namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Vnh_Enum Sensor type
    /// </summary>
    [System.Serializable]
    public enum EnumFlowSensorType
    {
        /// <summary>
        /// NA
        /// </summary>
        NAN,

        /// <summary>
        /// Remote Type
        /// </summary>
        Remote,

        /// <summary>
        /// Integral Type
        /// </summary>
        Integral,

        /// <summary>
        /// Coriolis flowmeter.
        /// </summary>
        CoriolisFlowmeter,

        /// <summary>
        /// Second names the verification UI uses.
        /// </summary>
        HART_Remote = Remote,
        HART_Integral = Integral,
    }
}
