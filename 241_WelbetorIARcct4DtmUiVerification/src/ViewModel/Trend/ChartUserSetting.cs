namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Holds the user's manual axis overrides; both axes exist from construction and are never
    /// null.
    /// </summary>
    public class ChartUserSetting
    {
        private AxisSetting xAxis = new AxisSetting();
        public AxisSetting XAxis
        {
            get { return xAxis; }
        }

        private AxisSetting yAxis = new AxisSetting();
        public AxisSetting YAxis
        {
            get { return yAxis; }
        }
    }

    public class AxisSetting
    {
        /// <summary>
        /// Minimum and Maximum stay null until the user sets a range.
        /// </summary>
        public bool IsSetted { get; set; }

        public double? Maximum { get; set; }

        public double? Minimum { get; set; }
    }
}
