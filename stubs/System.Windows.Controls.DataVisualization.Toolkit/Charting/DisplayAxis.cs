// Stand-in for System.Windows.Controls.DataVisualization.Charting.DisplayAxis (WPF Toolkit charting): an axis that is
// drawn, with a title, grid lines and tick marks. Its length is its width (X) or height (Y).
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class DisplayAxis : Axis
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(DisplayAxis), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowGridLinesProperty =
            DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(DisplayAxis), new PropertyMetadata(false));

        public static readonly DependencyProperty GridLineStyleProperty =
            DependencyProperty.Register("GridLineStyle", typeof(Style), typeof(DisplayAxis), new PropertyMetadata(null));

        public static readonly DependencyProperty MajorTickMarkStyleProperty =
            DependencyProperty.Register("MajorTickMarkStyle", typeof(Style), typeof(DisplayAxis), new PropertyMetadata(null));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }

        public Style GridLineStyle
        {
            get { return (Style)GetValue(GridLineStyleProperty); }
            set { SetValue(GridLineStyleProperty, value); }
        }

        public Style MajorTickMarkStyle
        {
            get { return (Style)GetValue(MajorTickMarkStyleProperty); }
            set { SetValue(MajorTickMarkStyleProperty, value); }
        }

        /// <summary>The length of the axis in pixels.</summary>
        protected double ActualLength
        {
            get { return Orientation == AxisOrientation.Y ? ActualHeight : ActualWidth; }
        }

        /// <summary>Prepares a tick's label: the label shows the given value through its DataContext.</summary>
        protected virtual void PrepareAxisLabel(Control label, object dataContext)
        {
            label.DataContext = dataContext;
        }

        /// <summary>The plot-area coordinates of the major grid lines.</summary>
        protected abstract System.Collections.Generic.IEnumerable<UnitValue> GetMajorGridLineCoordinates(Size availableSize);
    }
}
