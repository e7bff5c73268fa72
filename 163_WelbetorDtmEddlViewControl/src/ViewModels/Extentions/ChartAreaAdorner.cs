/*
 * Overlays the adorned chart with a drag-to-select zoom box and a floating content panel, and
 * reports the dragged rectangle through ZoomRangeCompleted. The constructor builds a transparent
 * Grid and a ChartFloatingContent and registers both as visual children. Loaded attaches the mouse
 * handlers and puts the selection path into the Grid, and Unloaded detaches the handlers. A
 * left-button press raises the Grid above the floating panel and captures the mouse, each move
 * stretches the dashed rectangle, and release clears it, restores the order and raises the event
 * with both points in Grid coordinates. ZoomRangeFinished from the floating panel is raised again
 * from this adorner.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using Welbetor.Dtm.EddlViewControl.Views.Extentions;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// 图表放大缩小活动框
    /// </summary>
    public class ChartAreaAdorner : Adorner
    {
        /// <summary>
        /// 适配器的容器
        /// </summary>
        Grid adornerContol;
        /// <summary>
        /// 获取适配器的容器
        /// </summary>
        public Grid AdornerContol
        {
            get { return this.adornerContol; }
            set { this.adornerContol = value; }
        }

        /// <summary>
        /// 仅仅用来浮动显示操作类型
        /// </summary>
        ChartFloatingContent floatingContent;
        /// <summary>
        /// 仅仅用来浮动显示操作类型
        /// </summary>
        public ChartFloatingContent FloatingContent
        {
            get { return this.floatingContent; }
            set { this.floatingContent = value; }
        }

        /// <summary>
        /// Geometry whose Rect is rewritten on every drag move; the path below draws it, so
        /// changing Rect alone updates the visible box.
        /// </summary>
        RectangleGeometry selectionRectangle = new RectangleGeometry();

        Path selectionRectanglePath = new Path();

        /// <summary>
        /// ChartAreaAdorner类的构造函数
        /// </summary>
        /// <param name="adornedElement"></param>
        public ChartAreaAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // A Transparent, non-null background makes the Grid hit-testable over its whole area,
            // so presses on empty space still reach the handlers wired in Loaded.
            this.adornerContol = new Grid
            {
                Background = System.Windows.Media.Brushes.Transparent,
                Cursor = System.Windows.Input.Cursors.Cross
            };
            adornerContol.Visibility = System.Windows.Visibility.Visible;

            this.floatingContent = new Views.Extentions.ChartFloatingContent()
            {
                Background = System.Windows.Media.Brushes.Transparent,
                Cursor = System.Windows.Input.Cursors.Cross
            };

            // Registering both elements as visual children is what lets GetVisualChild and
            // VisualChildrenCount expose them for layout and rendering.
            this.AddVisualChild(adornerContol);
            this.AddVisualChild(floatingContent);

            this.Loaded += new RoutedEventHandler(ChartAreaAdorner_Loaded);
            this.Unloaded += new RoutedEventHandler(ChartAreaAdorner_Unloaded);
        }

        #region Event Action

        /// <summary>
        /// Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChartAreaAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached here and removed in Unloaded, so each load cycle holds one subscription of
            // each handler.
            this.adornerContol.MouseLeftButtonDown += new MouseButtonEventHandler(adornerContol_MouseLeftButtonDown);
            this.adornerContol.MouseMove += new MouseEventHandler(adornerContol_MouseMove);
            this.adornerContol.MouseLeftButtonUp += new MouseButtonEventHandler(adornerContol_MouseLeftButtonUp);
            this.floatingContent.ZoomRangeFinished += new EventHandler(floatingContent_ZoomRangeFinished);
            // Runs on every Loaded; the flag inside keeps the path from being added to the Grid
            // more than once.
            this.InitializeSelectionRect(this.adornerContol);
        }

        /// <summary>
        /// 放大匹配完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void floatingContent_ZoomRangeFinished(object sender, EventArgs e)
        {
            this.RaiseZoomRangeFinished();
        }

        /// <summary>
        /// Unloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChartAreaAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a new delegate instance works because delegate equality compares
            // target and method, not the instance.
            floatingContent.ZoomRangeFinished -= new EventHandler(floatingContent_ZoomRangeFinished);
            this.adornerContol.MouseLeftButtonDown -= new MouseButtonEventHandler(adornerContol_MouseLeftButtonDown);
            this.adornerContol.MouseMove -= new MouseEventHandler(adornerContol_MouseMove);
            this.adornerContol.MouseLeftButtonUp -= new MouseButtonEventHandler(adornerContol_MouseLeftButtonUp);
        }

        /// <summary>
        /// Grid的布局
        /// </summary>
        /// <param name="grid"></param>
        private void InitializeSelectionRect(Grid grid)
        {
            // Without this guard a second Loaded would add the same Path again, and WPF throws
            // when an element is already a child of a panel.
            if (!this.selectionRectInitialized)
            {
                this.selectionRectInitialized = true;
                this.selectionRectanglePath.Data = this.selectionRectangle;
                this.selectionRectanglePath.Stroke = Brushes.Navy;
                this.selectionRectanglePath.StrokeThickness = 1.0;
                this.selectionRectanglePath.Fill = new SolidColorBrush(Colors.LightGray) { Opacity = 0.2 };
                // Dash and gap lengths are multiples of StrokeThickness, so with thickness 1 this
                // draws 2-unit dashes separated by 2-unit gaps.
                this.selectionRectanglePath.StrokeDashArray = new System.Windows.Media.DoubleCollection() { 2, 2, 2, 2 };
                grid.Children.Add(this.selectionRectanglePath);
            }
        }

        private bool selectionRectInitialized;

        private bool isLeftButtonDown;

        private Point plotStartPoint;

        private Point plotEndPoint;

        private Point StartPoint;
        private Point EndPoint;

        private void adornerContol_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The flag must be set before the z-order swap, because ChangeFloatingContentZIndex
            // reads it to decide which element goes on top.
            this.isLeftButtonDown = true;
     
            ChangeFloatingContentZIndex();

            this.plotStartPoint = e.GetPosition(this.adornerContol);

            this.StartPoint.X = e.GetPosition(this.adornerContol).X;
            this.StartPoint.Y = e.GetPosition(this.adornerContol).Y;
            // EndPoint starts equal to StartPoint so a click with no movement leaves a zero-size
            // span.
            this.EndPoint = this.StartPoint;
            // Capture keeps MouseMove and MouseLeftButtonUp arriving at the Grid even when the
            // pointer leaves it mid-drag.
            this.adornerContol.CaptureMouse();
        }

        /// <summary>
        /// 当鼠标左键被按住的时候，floatingContent的Zindex应该小于AdornerContol的Zindex
        /// 反之AdornerContol的Zindex应该小于floatingContent的Zindex
        /// </summary>
        private void ChangeFloatingContentZIndex()
        {
            // While dragging the Grid gets z-index 1 and the floating panel 0, otherwise the
            // reverse; GetVisualChild uses these values as child indexes.
            if (this.isLeftButtonDown)
            {
                //否则监听器接收不到OpeatorType的改变
                Panel.SetZIndex(this.floatingContent, 0);
                Panel.SetZIndex(this.adornerContol, 1);
            }
            else
            {
                //否则ChartFloatingContent显示属性改变无法接收
                Panel.SetZIndex(this.adornerContol, 0);
                Panel.SetZIndex(this.floatingContent, 1);
            }
        }

        private void adornerContol_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isLeftButtonDown)
            {
                this.plotEndPoint = e.GetPosition(this.adornerContol);
                // Rect(Point, Point) normalizes the corners, so dragging up or left still gives
                // positive size: start (100,80) to (40,20) yields X 40, Y 20, width 60, height 60.
                this.selectionRectangle.Rect = new Rect(this.plotStartPoint, this.plotEndPoint);
            }
        }

        private void adornerContol_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared before the flag check, so the box disappears on any left release over the
            // Grid, even one without a matching press.
            this.selectionRectangle.Rect = new Rect();

            if (this.isLeftButtonDown)
            {
                // The flag is cleared before ChangeFloatingContentZIndex so the floating panel
                // goes back on top.
                this.isLeftButtonDown = false;
                this.adornerContol.ReleaseMouseCapture();
                ChangeFloatingContentZIndex();
                this.plotEndPoint = e.GetPosition(this.adornerContol);

                this.EndPoint.X = e.GetPosition(this.adornerContol).X;
                this.EndPoint.Y = e.GetPosition(this.adornerContol).Y;
                // The points are passed as dragged, not ordered: the start may lie right of or
                // below the end.
                this.RaiseZoomRangeCompleted(new ZoomRangeEventArgs(this.plotStartPoint, this.plotEndPoint));
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            // Returns the Grid for the index equal to its z-index and the floating panel for any
            // other index; once ChangeFloatingContentZIndex has run, index 0 is the lower element
            // and index 1 the upper one, matching drawing order.
            if (Panel.GetZIndex(this.adornerContol) == index)
            {
                return this.adornerContol;
            }
            else
            {
                return this.floatingContent;
            }
        }

        protected override int VisualChildrenCount
        {
            // Fixed at two, matching the two AddVisualChild calls in the constructor.
            get { return 2; }
        }

        /// <summary>
        /// Both start at 0, the default for double, which arranges the children exactly over the
        /// adorned area.
        /// </summary>
        private double offsetH;
        private double offsetV;

        protected override Size ArrangeOverride(Size finalSize)
        {
            Size result = base.ArrangeOverride(finalSize);
            if (this.adornerContol != null && this.AdornedElement != null && this.AdornedElement.Visibility == Visibility.Visible)
            {
                // The Grid covers the full adorner area, widened on each side by the offsets, so a
                // drag can start anywhere over the chart.
                this.adornerContol.Arrange(new Rect(new Point(-offsetH, -offsetV), new Point(finalSize.Width + offsetH, finalSize.Height + offsetV)));
            }
           
            if (this.floatingContent != null && this.AdornedElement != null && this.AdornedElement.Visibility == Visibility.Visible)
            {
                //首先获取floatingContent的大小
                Size fSize = this.floatingContent.DesiredSize;
                // Pinned to the bottom edge at its desired height: with a final size of 400 by
                // 300, offsets 0 and a desired height of 40, it spans (0,260) to (400,300).
                this.floatingContent.Arrange(new Rect(new Point(-offsetH, -offsetV + finalSize.Height - fSize.Height), new Point(finalSize.Width + offsetH, finalSize.Height + offsetV)));
            }

            // On each arrange both children take the adorned element's visibility, so the overlay
            // hides when the chart is hidden or collapsed.
            this.adornerContol.Visibility = this.AdornedElement.Visibility;
            this.floatingContent.Visibility = this.AdornedElement.Visibility;
            return result;
        }

        /// <summary>
        /// Raised once per completed drag, carrying the start and end points.
        /// </summary>
        public event EventHandler<ZoomRangeEventArgs> ZoomRangeCompleted;

        private void RaiseZoomRangeCompleted(ZoomRangeEventArgs args)
        {
            if (ZoomRangeCompleted != null)
            {
                ZoomRangeCompleted(this, args);
            }
        }

        /// <summary>
        /// Relays the floating panel's ZoomRangeFinished with this adorner as sender.
        /// </summary>
        public event EventHandler ZoomRangeFinished;

        private void RaiseZoomRangeFinished()
        {
            if (ZoomRangeFinished != null)
            {
                ZoomRangeFinished(this, new EventArgs());
            }
        }

        #endregion
    }
}
