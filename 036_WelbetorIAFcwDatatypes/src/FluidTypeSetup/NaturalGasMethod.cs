/*
 * Natural gas calculation methods, each with a YDisplay label and a resource key for localized
 * display.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    public enum NaturalGasMethod
    {
        [YDisplay("None", Name = "None", ResourceType = typeof(Resources))]
        None = 0,
        /// <summary>
        /// Apart from None, codes are negative and run from -1 to -5, while SteamMethod uses -101
        /// and -102, so the two sets of codes stay distinct as plain integers.
        /// </summary>
        [YDisplay("AGA8 Detail Characterization Method", Name = "AGA8DetailCharacterization", ResourceType = typeof(Resources))]
        AGA8DetailCharacterization = -1,
        [YDisplay("AGA8 Gross Characterization Method 1", Name = "AGA8GrossCharacterization1", ResourceType = typeof(Resources))]
        AGA8GrossCharacterization1 = -2,
        [YDisplay("AGA8 Gross Characterization Method 2", Name = "AGA8GrossCharacterization2", ResourceType = typeof(Resources))]
        AGA8GrossCharacterization2 = -3,
        [YDisplay("ISO12213 molar-composition analysis", Name = "ISO12213MolarCompositionAnalysis", ResourceType = typeof(Resources))]
        ISO12213MolarCompositionAnalysis = -4,
        [YDisplay("ISO12213 physical properties", Name = "ISO12213PhysicalProperties", ResourceType = typeof(Resources))]
        ISO12213PhysicalProperties = -5,
    }
}
