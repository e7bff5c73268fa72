using System.ComponentModel;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Side shapes
    /// </summary>
    public enum SideShapes
    {
        /// <summary> Dome side shape </summary>
        [Description("Dome")]
        Dome,
        /// <summary> Conical side shape </summary>
        [Description("Conical")]
        Conical,
        /// <summary> DIN28011 Torispherical head side shape </summary>
        [Description("DIN28011 Torispherical head")]
        DIN28011,
        /// <summary> DIN28013 Semi Ellipsoidal head side shape </summary>
        [Description("DIN28013 Semi Ellipsoidal head")]
        DIN28013,
        /// <summary> ASME 2:1 Elliptical head side shape </summary>
        [Description("ASME 2:1 Elliptical head")]
        ASMEE,
        /// <summary> ASME Torispherical head side shape </summary>
        [Description("ASME Torispherical head")]
        ASMET,
    }
}
