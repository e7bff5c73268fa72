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
        GasCustomDataTable = 7,

        /// <summary>
        /// Same as None.
        /// </summary>
        [YDisplay("None")]
        NAN = None,

        /// <summary>
        /// Same as LiquidDippr.
        /// </summary>
        [YDisplay("Liquid (DIPPR)",
            Name = "LiquidDippr",
            ResourceType = typeof(Resource.Properties.Resources))]
        DIPPR = LiquidDippr,

        /// <summary>
        /// Same as LiquidDippr.
        /// </summary>
        [YDisplay("Liquid (DIPPR)",
            Name = "LiquidDippr",
            ResourceType = typeof(Resource.Properties.Resources))]
        Dippr_Method_API = LiquidDippr,

        /// <summary>
        /// Same as LiquidCustomDataTable.
        /// </summary>
        [YDisplay("Liquid (custom data table)",
            Name = "LiquidCustomDataTable",
            ResourceType = typeof(Resource.Properties.Resources))]
        PHYSICAL_PROPERTY_TABLE = LiquidCustomDataTable,

        /// <summary>
        /// Same as LiquidCustomDataTable.
        /// </summary>
        [YDisplay("Liquid (custom data table)",
            Name = "LiquidCustomDataTable",
            ResourceType = typeof(Resource.Properties.Resources))]
        Save_Liquid = LiquidCustomDataTable,

        /// <summary>
        /// Same as NaturalGas.
        /// </summary>
        [YDisplay("Natural Gas",
            Name = "NaturalGas",
            ResourceType = typeof(Resource.Properties.Resources))]
        AGA8_DETAILED = NaturalGas,

        /// <summary>
        /// Same as NaturalGas.
        /// </summary>
        [YDisplay("Natural Gas",
            Name = "NaturalGas",
            ResourceType = typeof(Resource.Properties.Resources))]
        NATURAL_GAS = NaturalGas,

        /// <summary>
        /// Same as GasDippr.
        /// </summary>
        [YDisplay("Gas (DIPPR)",
            Name = "GasDippr",
            ResourceType = typeof(Resource.Properties.Resources))]
        Dippr_Method_Gas_API = GasDippr,

        /// <summary>
        /// Same as GasCustomDataTable.
        /// </summary>
        [YDisplay("Gas (custom data table)",
           Name = "GasCustomDataTable",
            ResourceType = typeof(Resource.Properties.Resources))]
        Save_Gas = GasCustomDataTable
    }
}
