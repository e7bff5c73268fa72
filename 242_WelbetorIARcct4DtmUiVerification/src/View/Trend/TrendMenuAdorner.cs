/*
 * Shows a TrendMenuContorl inside an adorner, placed just to the right of the adorned element. The
 * constructor creates the control and adds it as the adorner's only visual child. WPF then finds
 * it through VisualChildrenCount and GetVisualChild, sizes it in MeasureOverride and places it in
 * ArrangeOverride. The Loaded and Unloaded handlers are attached but contain no statements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Diagnostics;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend
{   
    /// <summary>
    /// Adorner for select measurement.
    /// </summary>
    public class TrendMenuAdorner : Adorner
    {
        /// <summary>
        /// Adorner UserControl
        /// </summary>
        private TrendMenuContorl adornerContol;

        /// <summary>
        /// Adorner UserControl property
        /// </summary>
        public TrendMenuContorl AdornerContol
        {
            get { return this.adornerContol; }
            set { this.adornerContol = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adornedElement">UI element that add adorner layer </param>
        public TrendMenuAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            this.adornerContol = new TrendMenuContorl();
            this.adornerContol.Visibility = Visibility.Visible;

            // Registers the control as a visual child of this adorner, so it joins the visual tree
            // that GetVisualChild and VisualChildrenCount report to WPF.
            this.AddVisualChild(this.adornerContol);

            this.Loaded += new RoutedEventHandler(ChartAreaAdorner_Loaded);
            this.Unloaded += new RoutedEventHandler(ChartAreaAdorner_Unloaded);                        
        }

        /// <summary>
        /// Function that invoked at Loaded event
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void ChartAreaAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Function that invoked at Unloaded event
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void ChartAreaAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
         
        }

        protected override Visual GetVisualChild(int index)
        {      
                // Returns the menu control for every index, which fits the fixed count of one
                // child below.
                return this.adornerContol;            
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            if (this.adornerContol != null)
            {
                // Measures with unbounded space so the control reports its natural size, and that
                // size becomes the adorner's desired size whatever the constraint is.
                this.adornerContol.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                return this.adornerContol.DesiredSize;
            }
            else
            {
                // Uses base sizing only when no control is present.
                return base.MeasureOverride(constraint);
            }         
        }

        protected override Size ArrangeOverride(Size size)
        {
            Size finalSize = base.ArrangeOverride(size);

            if (this.adornerContol != null
                && this.AdornedElement != null)
            {
                // Get Adorned UIElement size
                Size elementSize = this.AdornedElement.RenderSize;
                Debug.WriteLine(string.Format("AdornedElement.RenderSize={0}, {1}", this.AdornedElement.GetType().ToString(), this.AdornedElement.DesiredSize.Width));

                // Places the control 2 units past the adorned element's right edge, at the top,
                // using the size from the base arrangement; an element 300 wide puts the control
                // at x = 302.
                System.Windows.Rect r = new System.Windows.Rect(new System.Windows.Point(elementSize.Width + 2, 0), finalSize);

                this.adornerContol.Arrange(r);
            }

            return finalSize;
        }
    }
}
