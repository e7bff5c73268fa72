using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    /// Adorner that lets the user drag a selection rectangle over the adorned element (the chart
    /// area). While the left button is held the rectangle is drawn; on release the start and end
    /// points (in the adorned element's coordinates) are passed to <see cref="OnTracker"/>.
    /// </summary>
    public class RubberBandAdorner : Adorner
    {
        private Point startPoint;
        private Point endPoint;
        private bool isDragging;
        private readonly Pen rubberbandPen = new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dash };

        /// <summary>
        /// Raised when a drag ends, with its start and end points.
        /// </summary>
        public event Tracker OnTracker;

        public RubberBandAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // A drag anywhere over the element starts a selection.
            adornedElement.PreviewMouseLeftButtonDown += AdornedElement_PreviewMouseLeftButtonDown;
            adornedElement.PreviewMouseMove += AdornedElement_PreviewMouseMove;
            adornedElement.PreviewMouseLeftButtonUp += AdornedElement_PreviewMouseLeftButtonUp;
            IsHitTestVisible = false;
        }

        private void AdornedElement_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(AdornedElement);
            endPoint = startPoint;
            isDragging = true;
            AdornedElement.CaptureMouse();
            InvalidateVisual();
        }

        private void AdornedElement_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                endPoint = e.GetPosition(AdornedElement);
                InvalidateVisual();
            }
        }

        private void AdornedElement_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isDragging)
            {
                return;
            }
            isDragging = false;
            endPoint = e.GetPosition(AdornedElement);
            AdornedElement.ReleaseMouseCapture();
            InvalidateVisual();
            // A plain click (no movement) selects nothing.
            if (startPoint != endPoint && OnTracker != null)
            {
                OnTracker(startPoint, endPoint);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Transparent background so the adorner covers the element; the rectangle only while
            // dragging.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(AdornedElement.RenderSize));
            if (isDragging)
            {
                drawingContext.DrawRectangle(null, rubberbandPen, new Rect(startPoint, endPoint));
            }
        }
    }
}
