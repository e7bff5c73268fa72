/*
 * Hosts a single TrendMenuContorl as the adorner's only visual child, sized to its natural size
 * and placed just past the right edge of the adorned element, aligned to its top. The constructor
 * creates the control and registers it with AddVisualChild, which the overridden visual-child
 * members below rely on.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Trend
{
    public class TrendMenuAdorner : Adorner
    {
        private TrendMenuContorl adornerContol;

        public TrendMenuContorl AdornerContol
        {
            get { return adornerContol; }
            set { adornerContol = value; }
        }

        //コンストラクタ
        public TrendMenuAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            adornerContol = new TrendMenuContorl();
            this.adornerContol.Visibility = Visibility.Visible;
            this.AddVisualChild(adornerContol);
            this.Loaded += new RoutedEventHandler(ChartAreaAdorner_Loaded);
            this.Unloaded += new RoutedEventHandler(ChartAreaAdorner_Unloaded);
        }

        //AdornerがLoadedされた時に実行されるメソッド
        void ChartAreaAdorner_Loaded(object sender, RoutedEventArgs e)
        {
        }

        //AdornerがUnLoadedされた時に実行されるメソッド
        void ChartAreaAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Returns the hosted control whatever the index; the count below reports exactly one
        /// child, so WPF asks only for index 0.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return adornerContol;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (adornerContol != null)
            {
                // Measuring with unlimited space lets the control take its natural size, which the
                // adorner then reports as its own desired size.
                adornerContol.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return adornerContol.DesiredSize;
            }
            else
            {
                return base.MeasureOverride(constraint);
            }
        }

        protected override Size ArrangeOverride(Size size)
        {
            Size finalSize = base.ArrangeOverride(size);
            if (((adornerContol != null) && (AdornedElement != null)))
            {
                Size finalSizeElement = this.AdornedElement.RenderSize;
                // The control starts 2 units past the adorned element's width, so a 300-wide
                // element puts it at x = 302, y = 0.
                adornerContol.Arrange(new Rect(new Point(finalSizeElement.Width + 2, 0), finalSize));
            }
            return finalSize;
        }
    }
}
