/*
 * Drag-and-drop adorners. DragAdorner fixes the SetPosition contract, and DefaultDragAdorner draws
 * a whitish, semi-transparent box painted with a live VisualBrush of the dragged element.
 * SetPosition stores offsets that centre the box on the given point and asks the AdornerLayer to
 * update, which makes WPF call GetDesiredTransform and apply the new translation. The adorner has
 * a single visual child, the box, measured and arranged at its own size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPF.MVVM.Componets.DragDrop
{
    /// <summary>
    /// Adorner for drag-and-drop
    /// </summary>
    public abstract class DragAdorner : Adorner
    {
        public abstract void SetPosition(Point point);

        public DragAdorner( UIElement owner ) : base(owner)
        {

        }
    }

    /// <summary>
    /// Default Implementaion for DragAdorner
    /// </summary>
    public class DefaultDragAdorner : DragAdorner
    {
        public double Scale = 1;

        protected UIElement child;
        protected VisualBrush brush;
        protected UIElement owner;
        protected double XCenter;
        protected double YCenter;

        private double leftOffset;

        public DefaultDragAdorner(UIElement owner)
            : base(owner)
        {
        }

        private double topOffset;

        /// <summary>
        /// Sizes the box from adornElement.RenderSize, so that element must already be laid out; a
        /// zero size yields an empty box.
        /// </summary>
        public DefaultDragAdorner(UIElement owner, UIElement adornElement, double opacity)
            : base(owner)
        {
            this.owner = owner;

            VisualBrush vb = new VisualBrush(adornElement);
            vb.Opacity = opacity;

            Border b = new Border();
            b.Background = System.Windows.Media.Brushes.WhiteSmoke;
            b.Width = adornElement.RenderSize.Width;
            b.Height = adornElement.RenderSize.Height;
            b.Opacity = 0.8;

            Rectangle rect = new Rectangle();
            rect.Fill = new VisualBrush(adornElement);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Stretch;


            b.Child = rect;

            // Half the size, used to centre the box on the pointer: a 100×40 element gives XCenter
            // 50 and YCenter 20.
            XCenter = adornElement.RenderSize.Width / 2;
            YCenter = adornElement.RenderSize.Height / 2;

            this.child = b;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        private void UpdatePosition()
        {
            // Update makes the layer ask again for GetDesiredTransform, which applies the new
            // offsets; with no parent nothing happens.
            AdornerLayer adornerLayer = (AdornerLayer)this.Parent;
            if( adornerLayer != null )
                adornerLayer.Update(this.AdornedElement);
        }

        protected override Visual GetVisualChild(int index)
        {
            return child;
        }

        protected override Size MeasureOverride(Size finalSize)
        {
            this.child.Measure(finalSize);
            return child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The box is placed at the adorner's origin; its on-screen position comes only from
            // GetDesiredTransform.
            this.child.Arrange(new Rect(child.DesiredSize));
            return finalSize;
        }

        /// <summary>
        /// The translation is applied after the layer's own transform, so the offsets are in the
        /// adorned element's coordinates.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(leftOffset, topOffset));

            return result;
        }

        /// <summary>
        /// Used to set the position of the Adorner
        /// </summary>
        /// <param name="point">where to position the Adorner</param>
        public override void SetPosition(Point point)
        {
            // In the 100×40 example, point (200,120) gives offsets (150,100), which puts the box
            // centre on the point.
            leftOffset = point.X - XCenter;
            topOffset = point.Y - YCenter;

            UpdatePosition();
        }
    }
}
