using System.ComponentModel;


namespace Welbetor.IA.DRS.Datatypes.DataTypes
{
    /// <summary>
    /// This is the SideOrientation enum.
    /// </summary>
    public enum SideOrientation
    {
        /// <summary>
        /// None
        /// </summary>
        [Description("None")]
        None = 0,

        /// <summary>
        /// Left
        /// </summary>
        [Description("Left")]
        Left = 1 | Vertical,
        /// <summary>
        /// Right
        /// </summary>
        [Description("Right")]
        Right = 2 | Vertical,
        /// <summary>
        /// Top
        /// </summary>
        [Description("Top")]
        Top = 1 | Horizontal,
        /// <summary>
        /// Bottom
        /// </summary>
        [Description("Bottom")]
        Bottom = 2 | Horizontal,

        /// <summary>
        /// Vertical
        /// </summary>
        Vertical = 16,
        /// <summary>
        /// Horizontal
        /// </summary>
        Horizontal = 32
    }
}
