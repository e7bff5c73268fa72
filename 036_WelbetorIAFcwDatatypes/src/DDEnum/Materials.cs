/*
 * Lists six materials numbered 0 to 5, each with a YDisplay label. UserDefinedMaterial (5) is the
 * one member that names no specific alloy or steel.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    public enum Materials
    {
        [YDisplay("304 Stainless Steel")]
        StainlessSteel304 = 0,
        [YDisplay("316 Stainless Steel")]
        StainlessSteel316 = 1,
        [YDisplay("Carbon Steel")]
        CarbonSteel = 2,
        [YDisplay("Hastelloy C")]
        HastelloyC = 3,
        [YDisplay("Monel")]
        Monel = 4,
        [YDisplay("User defined material")]
        UserDefinedMaterial = 5
    }
}
