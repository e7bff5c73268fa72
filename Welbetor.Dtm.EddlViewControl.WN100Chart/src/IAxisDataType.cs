namespace Welbetor.Dtm.EddlViewControl.Charting
{
    /// <summary>
    /// Converts between the data values of one axis (time, number, band slot...) and the doubles
    /// the chart lays out along that axis.
    /// </summary>
    public interface IAxisDataType
    {
        /// <summary>
        /// Orders two data values of this axis: negative, zero or positive.
        /// </summary>
        int Compare(object valueOne, object valueTwo);

        /// <summary>
        /// True when the value can be placed on this axis.
        /// </summary>
        bool ValidData(object value);

        /// <summary>
        /// Converts a data length (for example a TimeSpan window) to a length in axis doubles.
        /// </summary>
        double DataLengthToDoubleAxisLength(object value);

        /// <summary>
        /// Converts a data value to its position in axis doubles.
        /// </summary>
        double ToAxisDouble(object value);

        /// <summary>
        /// Converts a position in axis doubles back to a data value, used for tick labels.
        /// </summary>
        object ToDataValue(double value);
    }
}
