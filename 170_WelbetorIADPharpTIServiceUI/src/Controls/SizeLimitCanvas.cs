/*
 * Lays out children like a normal Canvas, but lets each child carry attached LayoutWidth and
 * LayoutHeight values that act as minimum arrange sizes. The inherited Canvas measure pass sets
 * each child's DesiredSize. ArrangeOverride then takes the larger of that size and the attached
 * value, places the child from Left or else Right and from Top or else Bottom, and arranges it at
 * that rectangle.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.Controls {
    using System.Windows;
    using System.Windows.Controls;

    public class SizeLimitCanvas : Canvas {
        /// <summary>
        /// Both attached properties default to NaN, which ArrangeOverride treats as unset and
        /// replaces with the child's desired size.
        /// </summary>
        public static readonly DependencyProperty LayoutWidthProperty = DependencyProperty.RegisterAttached("LayoutWidth", typeof(double), typeof(SizeLimitCanvas), new PropertyMetadata(double.NaN, OnLayoutWidthChanged));
        public static readonly DependencyProperty LayoutHeightProperty = DependencyProperty.RegisterAttached("LayoutHeight", typeof(double), typeof(SizeLimitCanvas), new PropertyMetadata(double.NaN, OnLayoutHeightChanged));
    
        private static void OnLayoutWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }
        public static double GetLayoutWidth(DependencyObject dp) { return (double)dp.GetValue(LayoutWidthProperty); }
        public static void SetLayoutWidth(DependencyObject dp, double value) { dp.SetValue(LayoutWidthProperty, value); }
        
        private static void OnLayoutHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }
        public static double GetLayoutHeight(DependencyObject dp) { return (double)dp.GetValue(LayoutHeightProperty); }
        public static void SetLayoutHeight(DependencyObject dp, double value) { dp.SetValue(LayoutHeightProperty, value); }

        protected override Size ArrangeOverride(Size arrangeSize) {
            foreach (UIElement child in this.InternalChildren) {
                if (child != null) {
                    double x = 0;
                    double y = 0;

                    double elementWidth = GetLayoutWidth(child);
                    // A set value below DesiredSize is ignored, so a child is never arranged
                    // smaller than it asked for; with desired width 30, LayoutWidth 50 gives 50
                    // and LayoutWidth 20 gives 30.
                    if (double.IsNaN(elementWidth) || elementWidth < child.DesiredSize.Width) {
                        elementWidth = child.DesiredSize.Width;
                    }

                    double elementHeight = GetLayoutHeight(child);
                    if (double.IsNaN(elementHeight) || elementHeight < child.DesiredSize.Height) {
                        elementHeight = child.DesiredSize.Height;
                    }

                    // Left takes precedence over Right when both are set; with neither set, x
                    // stays 0.
                    double left = GetLeft(child);
                    if (!double.IsNaN(left)) {
                        x = left;
                    }
                    else {
                        double right = GetRight(child);
                        if (!double.IsNaN(right)) {
                            // Right is measured from the canvas edge using the enlarged width:
                            // arrange width 200, elementWidth 50 and Right 10 give x = 140, and x
                            // goes negative if the child is wider than the canvas.
                            x = arrangeSize.Width - elementWidth - right;
                        }
                    }

                    // The same rule holds vertically: Top takes precedence over Bottom, and with
                    // neither set y stays 0.
                    double top2 = GetTop(child);
                    if (!double.IsNaN(top2)) {
                        y = top2;
                    }
                    else {
                        double bottom = GetBottom(child);
                        if (!double.IsNaN(bottom)) {
                            y = arrangeSize.Height - elementHeight - bottom;
                        }
                    }

                    child.Arrange(new Rect(new Point(x, y), new Size(elementWidth, elementHeight)));
                }
            }
            // The canvas claims the whole offered size, wherever its children end up.
            return arrangeSize;
        }
    }
}
