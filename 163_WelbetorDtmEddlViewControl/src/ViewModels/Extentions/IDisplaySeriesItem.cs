namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    using System.Windows;
    using System.Windows.Media;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl.Charting;

    /// <summary>
    /// The interface for Chart DataSeries Model;
    /// </summary>
    public interface IDisplaySeriesItem
    {
        /// <summary>
        /// Gets the data series.
        /// </summary>
        DataSeries Series { get; }

        /// <summary>
        /// Gets or sets a value indicating whether is show graph.
        /// </summary>
        bool IsShowGraph { get; set; }

        /// <summary>
        /// Gets or sets series pen.
        /// </summary>
        Pen SeriesPen { get; set; }

        /// <summary>
        /// Gets or sets series name.
        /// </summary>
        string SeriesName { get; set; }

        /// <summary>
        /// The function for Activate SeriesItem;
        /// </summary>
        /// <param name="activedItem">Active Item</param>
        /// <param name="alwaysShowGridLineX">AlwaysShowGridLineX</param>
        /// <param name="alwaysShowGridLineY">AlwaysShowGridLineY</param>
        void ActiveSeriesItem(IDisplaySeriesItem activedItem, bool alwaysShowGridLineX, bool alwaysShowGridLineY);
    }
}
