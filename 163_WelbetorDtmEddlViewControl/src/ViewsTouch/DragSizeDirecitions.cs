namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using System;

    /// <summary>
    /// The Enum of drag size direction
    /// </summary>
    [Flags]
    public enum DragSizeDirecitions : uint
    {
        /// <summary>
        /// No direction (no bit set)
        /// </summary>
        None = 0,
        /// <summary>
        /// left
        /// </summary>
        Left = 1,

        /// <summary>
        /// Right
        /// </summary>
        Right = 2,

        /// <summary>
        /// Top
        /// </summary>
        Top = 4, 

        /// <summary>
        /// Bottom
        /// </summary>
        Bottom = 8,

        /// <summary>
        /// LeftTop
        /// </summary>
        LeftTop = 16,

        /// <summary>
        /// LeftBottom
        /// </summary>
        LeftBottom = 32,

        /// <summary>
        /// RightTop
        /// </summary>
        RightTop = 64,

        /// <summary>
        /// RightBottom
        /// </summary>
        RightBottom = 128
    }
}
