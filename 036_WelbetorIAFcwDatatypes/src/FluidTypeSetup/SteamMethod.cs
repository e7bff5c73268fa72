/*
 * Steam calculation methods with localized YDisplay labels; None is 0 and the other two use
 * negative codes -101 and -102, apart from the natural gas method codes.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.FluidTypeSetup
{
    public enum SteamMethod
    {
        [YDisplay("None", Name = "None", ResourceType = typeof(Resources))]
        None = 0,
        [YDisplay("Superheated and Saturated Steam", Name = "SuperheatedAndSaturatedSteam", ResourceType = typeof(Resources))]
        SuperheatedAndSaturatedSteam = -101,
        [YDisplay("Saturated steam", Name = "SaturatedSteam", ResourceType = typeof(Resources))]
        SaturatedSteam = -102
    }
}
