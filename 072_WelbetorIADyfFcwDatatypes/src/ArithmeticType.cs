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
        LiquidTemperatureCompensationDetail = 38,

        // Names the wizard pages use for the same arithmetic types: which inputs a type enables
        // (base temperature, pressure, density, deviation, temperature coefficients, fluid
        // category) follows the value.

        /// <summary>
        /// No arithmetic type in use (None).
        /// </summary>
        UNTILIZE_NONE_ARITHMATICAL = None,

        /// <summary>
        /// Calculation type of the volumetric flow alone (None).
        /// </summary>
        CalculationTypeOfVc = None,

        /// <summary>
        /// Saturated steam (Temperature): temperature and density units.
        /// </summary>
        LPiping = SaturatedSteamTemperature,

        /// <summary>
        /// Saturated steam (Pressure): pressure and density units.
        /// </summary>
        LSqrt = SaturatedSteamPressure,

        /// <summary>
        /// Superheat steam: temperature, pressure and density units.
        /// </summary>
        SPiping = SuperheatSteam,

        /// <summary>
        /// Gas temperature pressure compensation: base temperature, pressure, deviation and density.
        /// </summary>
        SSqrt = GasTemperaturePressureCompensation,

        /// <summary>
        /// Gas flow with base conditions (gas temperature pressure compensation).
        /// </summary>
        GasFlow = GasTemperaturePressureCompensation,

        /// <summary>
        /// Liquid temperature compensation: base temperature, density and temperature coefficients.
        /// </summary>
        HCorrected = LiquidTemperatureCompensation,

        /// <summary>
        /// Gas temperature pressure compensation (Detail): gas fluid category and name.
        /// </summary>
        HSqrt = GasTemperaturePressureCompensationDetail,

        /// <summary>
        /// Liquid temperature compensation (Detail): liquid fluid category and name.
        /// </summary>
        Square = LiquidTemperatureCompensationDetail
    }
}
