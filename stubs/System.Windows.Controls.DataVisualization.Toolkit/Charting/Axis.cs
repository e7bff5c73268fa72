// Stand-in for System.Windows.Controls.DataVisualization.Charting.Axis (WPF Toolkit charting): base of the axes, a
// control with an orientation, a location, a title and grid line and tick mark styles.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class Axis : Control, IAxis
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(AxisOrientation), typeof(Axis), new PropertyMetadata(AxisOrientation.None));

        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(AxisLocation), typeof(Axis), new PropertyMetadata(AxisLocation.Auto));

        public AxisOrientation Orientation
        {
            get { return (AxisOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public AxisLocation Location
        {
            get { return (AxisLocation)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        public abstract UnitValue GetPlotAreaCoordinate(object value);

        /// <summary>Raised when the axis' mapping of values to coordinates changed.</summary>
        public event EventHandler Invalidated;

        /// <summary>Tells the series using the axis that its mapping changed.</summary>
        protected void Invalidate()
        {
            EventHandler handler = Invalidated;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
