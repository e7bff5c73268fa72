/*
 * Lists materials for pipes and primary devices; PipeSetupInfo and PrimaryDeviceSetupInfo both
 * default to None. Each member after None carries a YDisplay attribute with English text and a
 * Name key into Resources, and takes an implicit value one above the previous one.
 */
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    public enum Materials
    {
        /// <summary>
        /// None is the only explicit value, so StainlessSteel304 is 1 and UserDefinedMaterial is 6.
        /// Inserting an entry before Monel would move Monel from 5 to 6.
        /// </summary>
        None = 0,

        [YDisplay("304 Stainless Steel", ResourceType = typeof(Resources), Name = "StainlessSteel304")]
        StainlessSteel304,

        [YDisplay("316 Stainless Steel", ResourceType = typeof(Resources), Name = "StainlessSteel316")]
        StainlessSteel316,

        [YDisplay("Carbon Steel", ResourceType = typeof(Resources), Name = "CarbonSteel")]
        CarbonSteel,

        [YDisplay("Hastelloy C", ResourceType = typeof(Resources), Name = "HastelloyC")]
        HastelloyC,

        [YDisplay("Monel", ResourceType = typeof(Resources), Name = "Monel")]
        Monel,

        [YDisplay("User defined material", ResourceType = typeof(Resources), Name = "UserDefinedMaterial")]
        UserDefinedMaterial,
    }
}
