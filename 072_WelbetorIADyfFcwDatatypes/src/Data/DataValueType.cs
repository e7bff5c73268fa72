namespace Welbetor.IA.Dyf.Fcw.Datatypes.Data
{
    /// <summary>
    /// Defines the DataValueType.
    /// </summary>
    public enum DataValueType
    {
        /// <summary>
        /// Atmosphere
        /// </summary>
        Atmosphere, 
        /// <summary>
        /// BaseDensity
        /// </summary>
        BaseDensity, 
        /// <summary>
        /// BasePressure
        /// </summary>
        BasePressure, 
        /// <summary>
        /// BaseTemperature
        /// </summary>
        BaseTemperature, 
        /// <summary>
        /// Density
        /// </summary>
        Density, 
        /// <summary>
        /// Diameter
        /// </summary>
        Diameter, 
        /// <summary>
        /// FluidStasticPressure
        /// </summary>
        FluidStasticPressure, 
        /// <summary>
        /// OutputRange
        /// </summary>
        OutputRange, 
        /// <summary>
        /// StaticPressure
        /// </summary>
        StaticPressure, 
        /// <summary>
        /// Temperature
        /// </summary>
        Temperature, 
        /// <summary>
        /// Viscosity
        /// </summary>
        Viscosity, 
        /// <summary>
        /// VolumetricFlow
        /// </summary>
        VolumetricFlow, 
        /// <summary>
        /// VolumetricGrossHeatingValue
        /// </summary>
        VolumetricGrossHeatingValue
    }
}
