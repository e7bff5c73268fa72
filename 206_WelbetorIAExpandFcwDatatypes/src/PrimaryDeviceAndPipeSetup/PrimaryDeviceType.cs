/*
 * Lists primary device kinds with fixed values 0 to 7: orifice, nozzle and venturi, pitot tube and
 * cone meter, and three user-defined modes, each covering one of those groups. Each member carries
 * a YDisplay attribute with English text and a Name key into Resources. The explicit numbers keep
 * values stable if members are reordered. DataContractSerializer writes enum values by member
 * name, so renaming a member changes what is sent.
 */
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    public enum PrimaryDeviceType
    {
        [YDisplay("Orifice", ResourceType = typeof(Resources), Name = "Orifice")]
        Orifice = 0,

        [YDisplay("Nozzle", ResourceType = typeof(Resources), Name = "Nozzle")]
        Nozzle = 1,

        [YDisplay("Venturi", ResourceType = typeof(Resources), Name = "Venturi")]
        Venturi = 2,

        [YDisplay("User Defined Mode (Orifice,Nozzle and Venturi)", ResourceType = typeof(Resources), Name = "UserDefinedMode1")]
        UserDefinedMode1 = 3,

        [YDisplay("Multiport Average Pitot", ResourceType = typeof(Resources), Name = "PitotTube")]
        PitotTube = 4,

        [YDisplay("Cone meters", ResourceType = typeof(Resources), Name = "ConeMeter")]
        ConeMeter = 5,

        [YDisplay("User Defined Mode (Multiport Average Pitot)", ResourceType = typeof(Resources), Name = "UserDefinedMode2")]
        UserDefinedMode2 = 6,

        [YDisplay("User Defined Mode (Cone Meter)", ResourceType = typeof(Resources), Name = "UserDefinedMode3")]
        UserDefinedMode3 = 7,
    }
}
