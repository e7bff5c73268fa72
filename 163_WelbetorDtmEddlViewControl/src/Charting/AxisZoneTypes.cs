namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// The part of a chart that the user has picked for zoom and scroll. None is the released
    /// state; the names are parsed from command parameters, so they must stay as they are.
    /// </summary>
    public enum AxisZoneTypes
    {
        /// <summary>No zone picked.</summary>
        None,
        /// <summary>The whole plot area.</summary>
        Screen,
        /// <summary>The selected Y axis only.</summary>
        YAxis,
        /// <summary>Every axis moves freely; all visible Y axes show their grid lines.</summary>
        Free,
    }
}
