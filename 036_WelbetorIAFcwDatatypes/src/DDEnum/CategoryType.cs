/*
 * Enumerates six fluid categories: natural gas, steam, and gas or liquid, each of the last two
 * sourced either from DIPPR data or from a custom data table. Every member carries a YDisplay
 * label, a Name equal to its own identifier, and the Resources type.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    public enum CategoryType
    {

        [YDisplay("Natural Gas", Name = "NaturalGas", ResourceType = typeof(Resources))]
        NaturalGas = 0,
        [YDisplay("Steam", Name = "Steam", ResourceType = typeof(Resources))]
        Steam = 1,
        [YDisplay("Gas (DIPPR)", Name = "GasDippr", ResourceType = typeof(Resources))]
        GasDippr = 2,
        [YDisplay("Gas (custom data table)", Name = "GasCustomDataTable", ResourceType = typeof(Resources))]
        GasCustomDataTable = 3,
        [YDisplay("Liquid (DIPPR)", Name = "LiquidDippr", ResourceType = typeof(Resources))]
        LiquidDippr = 4,
        [YDisplay("Liquid (custom data table)", Name = "LiquidCustomDataTable", ResourceType = typeof(Resources))]
        LiquidCustomDataTable = 5
    }
}
