/*
 * Fluid categories for setup, each tagged with a YDisplay label and a resource key that lets the
 * label be localized from Resources.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    public enum CategoryType
    {
        [YDisplay("None", Name = "None", ResourceType = typeof(Resources))]
        None = 0,
        [YDisplay("Liquid (DIPPR)", Name = "LiquidDippr", ResourceType = typeof(Resources))]
        LiquidDippr = 1,
        /// <summary>
        /// Codes are explicit and skip 2, so stored or exchanged values must be matched by number,
        /// not by position in the list.
        /// </summary>
        [YDisplay("Liquid (custom data table)", Name = "LiquidCustomDataTable", ResourceType = typeof(Resources))]
        LiquidCustomDataTable = 3,
        [YDisplay("Natural Gas", Name = "NaturalGas", ResourceType = typeof(Resources))]
        NaturalGas = 4,
        [YDisplay("Steam", Name = "Steam", ResourceType = typeof(Resources))]
        Steam = 5,
        [YDisplay("Gas (DIPPR)", Name = "GasDippr", ResourceType = typeof(Resources))]
        GasDippr = 6,
        [YDisplay("Gas (custom data table)", Name = "GasCustomDataTable", ResourceType = typeof(Resources))]
        GasCustomDataTable = 7,
    }
}
