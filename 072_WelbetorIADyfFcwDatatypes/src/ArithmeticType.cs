namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defines the ArithmeticType.
    /// </summary>
    public enum ArithmeticType
    {
        /// <summary>
        /// None
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// SaturatedSteamTemperature
        /// </summary>
        [YDisplay("Saturated steam (Temperature)",
            Name = "SaturatedSteamTemperature",
            ResourceType = typeof(Resource.Properties.Resources))]
        SaturatedSteamTemperature = 32,

        /// <summary>
        /// SaturatedSteamPressure
        /// </summary>
        [YDisplay("Saturated steam (Pressure)",
            Name = "SaturatedSteamPressure",
            ResourceType = typeof(Resource.Properties.Resources))]
        SaturatedSteamPressure = 33,

        /// <summary>
        /// SuperheatSteam
        /// </summary>
        [YDisplay("Superheat steam",
            Name = "SuperheatSteam",
            ResourceType = typeof(Resource.Properties.Resources))]
        SuperheatSteam = 34,

        /// <summary>
        /// GasTemperaturePressureCompensation
        /// </summary>
        [YDisplay("Gas temperature pressure compensation",
            Name = "GasTempPresCompensation",
            ResourceType = typeof(Resource.Properties.Resources))]
        GasTemperaturePressureCompensation = 35,

        /// <summary>
        /// LiquidTemperatureCompensation
        /// </summary>
        [YDisplay("Liquid temperature compensation",
            Name = "LiquidTempCompensation",
            ResourceType = typeof(Resource.Properties.Resources))]
        LiquidTemperatureCompensation = 36,

        /// <summary>
        /// GasTemperaturePressureCompensationDetail
        /// </summary>
        [YDisplay("Gas temperature pressure compensation (Detail)",
            Name = "GasTempPresCompensationDetail",
            ResourceType = typeof(Resource.Properties.Resources))]
        GasTemperaturePressureCompensationDetail = 37,

        /// <summary>
        /// LiquidTemperatureCompensationDetail
        /// </summary>
        [YDisplay("Liquid temperature compensation (Detail)",
            Name = "LiquidTempCompensationDetail",
            ResourceType = typeof(Resource.Properties.Resources))]
        LiquidTemperatureCompensationDetail = 38
    }
}
