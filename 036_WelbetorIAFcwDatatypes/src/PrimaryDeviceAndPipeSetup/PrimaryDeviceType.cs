/*
 * Device kinds with localized YDisplay labels, implicitly numbered 0 to 3; Fix is the kind
 * FixPrimaryDeviceTypeInfo passes to its base constructor.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    public enum PrimaryDeviceType
    {
        [YDisplay("Orifice", Name = "Orifice", ResourceType = typeof(Resources))]
        Orifice,
        [YDisplay("Nozzle", Name = "Nozzle", ResourceType = typeof(Resources))]
        Nozzle,
        [YDisplay("Venturi", Name = "Venturi", ResourceType = typeof(Resources))]
        Venturi,
        [YDisplay("Fix", Name = "Fix", ResourceType = typeof(Resources))]
        Fix,

    }
}
