namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Implementation of popup panel position.
    /// </summary>
    public enum Position
    {
        Left,
        Right,
        Top,
        Bottom,
        /// <summary>
        /// Fills the whole area instead of docking to one edge.
        /// </summary>
        Stretch
    }   
}
