namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Direction in which a chart lays out its value axis.
    /// </summary>
    public enum Orientation
    {
        /// <summary>Values along the horizontal axis.</summary>
        Horizontal,
        /// <summary>Values along the vertical axis.</summary>
        Vertical,
    }
}
