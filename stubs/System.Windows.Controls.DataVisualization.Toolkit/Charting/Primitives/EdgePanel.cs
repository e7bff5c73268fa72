// Stand-in for System.Windows.Controls.DataVisualization.Charting.Primitives.EdgePanel (WPF Toolkit charting): the
// panel of a chart's area, holding the axes at its edges and the plot area in its centre. Here every child fills the
// panel.
namespace System.Windows.Controls.DataVisualization.Charting.Primitives
{
    public class EdgePanel : Panel
    {
        /// <summary>The edge a child is docked to; Center (the plot area) by default.</summary>
        public static readonly DependencyProperty EdgeProperty =
            DependencyProperty.RegisterAttached("Edge", typeof(Edge), typeof(EdgePanel), new PropertyMetadata(Edge.Center));

        public static Edge GetEdge(UIElement element)
        {
            return (Edge)element.GetValue(EdgeProperty);
        }

        public static void SetEdge(UIElement element, Edge edge)
        {
            element.SetValue(EdgeProperty, edge);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size desired = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(constraint);
                desired.Width = Math.Max(desired.Width, child.DesiredSize.Width);
                desired.Height = Math.Max(desired.Height, child.DesiredSize.Height);
            }
            return desired;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (UIElement child in InternalChildren)
                child.Arrange(new Rect(arrangeSize));
            return arrangeSize;
        }
    }
}
