using System.ComponentModel;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// Tank body shape
    /// </summary>
    public enum BodyShapes
    {
        /// <summary> Sphere tank </summary>
        [Description("Sphere")]
        Sphere,
        /// <summary> Vertical Static tank </summary>
        [Description("Vertical Capsule")]
        VerticalCapsule,
        /// <summary> Horizontal Static tank </summary>
        [Description("Horizontal Cylinder")]
        HorizontalCylinder,
        /// <summary> Horizontal Capsule tank </summary>
        [Description("Horizontal Capsule")]
        HorizontalCapsule,
    }
}
