namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Enumeration of DragSizePositions
    /// </summary>
    public enum DragSizePositions : uint
    {
        /// <summary>
        /// Unknown
        /// </summary>
        None = 0,

        /// <summary>
        /// Left
        /// </summary>
        Left = 1,

        /// <summary>
        /// Right
        /// </summary>
        Right,

        /// <summary>
        /// Top
        /// </summary>
        Top,

        /// <summary>
        /// Bottom
        /// </summary>
        Bottom,

        /// <summary>
        /// LeftTop
        /// </summary>
        LeftTop,

        /// <summary>
        /// LeftBottom
        /// </summary>
        LeftBottom,

        /// <summary>
        /// RightTop
        /// </summary>
        RightTop,

        /// <summary>
        /// RightBottom
        /// </summary>
        RightBottom
    }
}
