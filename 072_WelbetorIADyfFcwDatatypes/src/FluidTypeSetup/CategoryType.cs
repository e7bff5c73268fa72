namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup
{
    /// <summary>
    /// Defines the Category.
    /// </summary>
    public enum CategoryType
    {
        /// <summary>
        /// None
        /// </summary>
        [YDisplay("None")]
        None = 0,

        /// <summary>
        /// LiquidDippr
        /// </summary>
        [YDisplay("Liquid (DIPPR)",
            Name = "LiquidDippr",
            ResourceType = typeof(Resource.Properties.Resources))]
        LiquidDippr = 1,

        /// <summary>
        /// LiquidCustomDataTable
        /// </summary>
        [YDisplay("Liquid (custom data table)",
            Name = "LiquidCustomDataTable",
            ResourceType = typeof(Resource.Properties.Resources))]
        LiquidCustomDataTable = 3,

        /// <summary>
        /// NaturalGas
        /// </summary>
        [YDisplay("Natural Gas",
            Name = "NaturalGas",
            ResourceType = typeof(Resource.Properties.Resources))]
        NaturalGas  = 4,

        /// <summary>
        /// Steam
        /// </summary>
        [YDisplay("Steam",
            Name = "Steam",
            ResourceType = typeof(Resource.Properties.Resources))]
        Steam = 5,

        /// <summary>
        /// GasDippr
        /// </summary>
        [YDisplay("Gas (DIPPR)",
            Name = "GasDippr",
            ResourceType = typeof(Resource.Properties.Resources))]
        GasDippr = 6,

        /// <summary>
        /// GasCustomDataTable
        /// </summary>
        [YDisplay("Gas (custom data table)",
           Name = "GasCustomDataTable",
            ResourceType = typeof(Resource.Properties.Resources))]
        GasCustomDataTable = 7
    }
}
