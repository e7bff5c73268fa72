/*
 * Shows resize thumbs around a WPF element through an adorner, turned on by attached properties
 * set on that element. When EnableDragSize becomes true, the element's Loaded handler reads the
 * DragSizeDirecition flags and builds a DragSizeThumbAdorner with one DragSizeThumb per selected
 * side or corner. It stores that adorner in the DragSizeAdorner attached property. That property's
 * change callback removes the previous adorner from the element's AdornerLayer and adds the new
 * one, so the property is the single place that tracks which adorner is shown. Unloading the
 * element or clearing EnableDragSize sets the property to null, which takes the adorner off the
 * layer.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.Generic;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Adorner whose visual children are the thumbs chosen at construction; it measures and
    /// arranges them just outside the adorned element's bounds.
    /// </summary>
    public class DragSizeThumbAdorner : Adorner, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Each thumb field stays null when its flag was not requested, and ArrangeOverride skips
        /// null fields.
        /// </summary>
        private DragSizeThumb adornerContolLeft;
        private DragSizeThumb adornerContolRight;
        private DragSizeThumb adornerContolTop;       
        private DragSizeThumb adornerContolBottom;        
        private DragSizeThumb adornerContolLeftTop;
        private DragSizeThumb adornerContolLeftBottom;
        private DragSizeThumb adornerContolRightTop;
        private DragSizeThumb adornerContolRightBottom;

        /// <summary>
        /// Holds the thumbs in the order the constructor creates them: Left, Right, Top, Bottom,
        /// LeftTop, LeftBottom, RightTop, RightBottom, leaving out any whose flag was not set. A
        /// thumb's index here is its visual child index, so later thumbs are drawn over earlier
        /// ones where they overlap.
        /// </summary>
        private List<DragSizeThumb> childDragSizeThumb = new List<DragSizeThumb>();

        /// <summary>
        /// Corner thumbs are moved this many units inward from the outside corner on each axis, so
        /// they overlap the element's corner instead of sitting fully outside it.
        /// </summary>
        private double cornerWidthOffset = 15;
        private double cornerHeightOffset = 15;

        #endregion

        /// <summary>
        /// A thumb is built for each flag that shares a bit with dragSizeDirecition. AddVisualChild
        /// and the list entry must go together, because WPF reaches the thumbs only through
        /// VisualChildrenCount and GetVisualChild, which both read the list. With None no thumbs
        /// are added and the adorner has no children.
        /// </summary>
        public DragSizeThumbAdorner(FrameworkElement adornedElement, DragSizeDirecitions dragSizeDirecition)
            : base(adornedElement)
        {      
             if ((dragSizeDirecition &       DragSizeDirecitions.Left) != 0)
             {
                adornerContolLeft = new DragSizeThumb(adornedElement, DragSizePositions.Left);
                this.AddVisualChild(adornerContolLeft);
                childDragSizeThumb.Add(adornerContolLeft);
            }
            if ((dragSizeDirecition &       DragSizeDirecitions.Right) != 0 )
            {
                adornerContolRight = new DragSizeThumb(adornedElement, DragSizePositions.Right);
                this.AddVisualChild(adornerContolRight);
                childDragSizeThumb.Add(adornerContolRight);
            }
            if ((dragSizeDirecition &       DragSizeDirecitions.Top) != 0 ) {
                adornerContolTop = new DragSizeThumb(adornedElement, DragSizePositions.Top);
                this.AddVisualChild(adornerContolTop);
                childDragSizeThumb.Add(adornerContolTop);
            }
            if ((dragSizeDirecition &       DragSizeDirecitions.Bottom) != 0 ) {
                adornerContolBottom = new DragSizeThumb(adornedElement, DragSizePositions.Bottom);
                this.AddVisualChild(adornerContolBottom);
                childDragSizeThumb.Add(adornerContolBottom);
            }
             if ((dragSizeDirecition &       DragSizeDirecitions.LeftTop) != 0 ) {
                adornerContolLeftTop = new DragSizeThumb(adornedElement, DragSizePositions.LeftTop);
                this.AddVisualChild(adornerContolLeftTop);
                childDragSizeThumb.Add(adornerContolLeftTop);
            }
             if ((dragSizeDirecition &      DragSizeDirecitions.LeftBottom) != 0 ) {
                adornerContolLeftBottom = new DragSizeThumb(adornedElement, DragSizePositions.LeftBottom);
                this.AddVisualChild(adornerContolLeftBottom);
                childDragSizeThumb.Add(adornerContolLeftBottom);
            }
             if ((dragSizeDirecition &      DragSizeDirecitions.RightTop) != 0 ) {
                adornerContolRightTop = new DragSizeThumb(adornedElement, DragSizePositions.RightTop);
                this.AddVisualChild(adornerContolRightTop);
                childDragSizeThumb.Add(adornerContolRightTop);
            }
             if ((dragSizeDirecition &      DragSizeDirecitions.RightBottom) != 0 ) {
                adornerContolRightBottom = new DragSizeThumb(adornedElement, DragSizePositions.RightBottom);
                this.AddVisualChild(adornerContolRightBottom);
                childDragSizeThumb.Add(adornerContolRightBottom);
            }

            // Both handlers have empty bodies.
            this.Loaded += new RoutedEventHandler(ChartAreaAdorner_Loaded);
            this.Unloaded += new RoutedEventHandler(ChartAreaAdorner_Unloaded);
        }

        private void ChartAreaAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            //NOP
        }

        private void ChartAreaAdorner_Unloaded(object sender, RoutedEventArgs e)
        {
            //NOP
        }

        /// <summary>
        /// An index inside the list returns that thumb. Any other index returns the first thumb.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index >= 0 && index < childDragSizeThumb.Count())
            {
                return childDragSizeThumb[index];
            }
            return childDragSizeThumb.First();
        }

        /// <summary>
        /// Matches the list, so it counts only the thumbs whose flags were set.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return childDragSizeThumb.Count();
            }
        }

        /// <summary>
        /// Each thumb is measured with unbounded space so it reports its own natural size. The loop
        /// overwrites size on every pass, so the result is the desired size of the last thumb in
        /// the list. With no thumbs the base measurement is used.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if ((childDragSizeThumb != null) && (childDragSizeThumb.Count > 0))
            {
                Size size = new Size();
                foreach (DragSizeThumb thumb in childDragSizeThumb)
                {
                    thumb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    size = thumb.DesiredSize;
                }

                return size;
            }
            else
            {
                return base.MeasureOverride(constraint);
            }
        }


        /// <summary>
        /// Positions are relative to the adorned element's top-left corner and use its RenderSize,
        /// so the thumbs follow the element's current size on each arrange. Side thumbs are placed
        /// one unit beyond the edge and stretched to the length of that edge. Corner thumbs keep
        /// their desired size and are pulled inward by the corner offsets.
        /// </summary>
        protected override Size ArrangeOverride(Size size)
        {
            var finalSize = base.ArrangeOverride(size);
            var adornedElementRenderSize = this.AdornedElement.RenderSize;

            if (adornerContolLeft != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolLeft.DesiredSize;
                // For a thumb 10 wide on a 200 by 100 element, the rect starts at x = -11, so the
                // thumb covers -11 to -1 and leaves a one-unit gap before the element's left edge.
                adornerContolLeft.Arrange(new Rect(new Point(-desiredWidth.Width - 1, 0), new Size(desiredWidth.Width, adornedElementRenderSize.Height)));
            }

            if (adornerContolRight != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolRight.DesiredSize;
                adornerContolRight.Arrange(new Rect(new Point((adornedElementRenderSize.Width + 1),  0), new Size(desiredWidth.Width, adornedElementRenderSize.Height)));
            }

            if (adornerContolTop != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolTop.DesiredSize;                    
                adornerContolTop.Arrange(new Rect(new Point(0, -desiredWidth.Height - 1 ), new Size(adornedElementRenderSize.Width, desiredWidth.Height)));
            }

            if (adornerContolBottom != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolBottom.DesiredSize;
                adornerContolBottom.Arrange(new Rect(new Point(0, adornedElementRenderSize.Height + 1), new Size(adornedElementRenderSize.Width, desiredWidth.Height)));
            }

            if (adornerContolLeftTop != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolLeftTop.DesiredSize;
                // For a 20 by 20 thumb the origin is (-20 - 1 + 15, -20 - 1 + 15) = (-6, -6). The
                // thumb therefore spans -6 to 14 on each axis and straddles the element's top-left
                // corner.
                adornerContolLeftTop.Arrange(new Rect(new Point(-desiredWidth.Width -1 + cornerWidthOffset, -desiredWidth.Height - 1 + cornerHeightOffset), new Size(desiredWidth.Width, desiredWidth.Height)));
            }

            if (adornerContolLeftBottom != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolLeftBottom.DesiredSize;
                adornerContolLeftBottom.Arrange(new Rect(new Point(-desiredWidth.Width -1 + cornerWidthOffset, adornedElementRenderSize.Height + 1 - cornerHeightOffset), new Size(desiredWidth.Width, desiredWidth.Height)));
            }

            if (adornerContolRightTop != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolRightTop.DesiredSize;
                adornerContolRightTop.Arrange(new Rect(new Point(adornedElementRenderSize.Width + 1 - cornerWidthOffset, -desiredWidth.Height - 1 + cornerHeightOffset), new Size(desiredWidth.Width, desiredWidth.Height)));
            }

            if (adornerContolRightBottom != null && AdornedElement != null)
            {
                var desiredWidth = adornerContolRightBottom.DesiredSize;
                // On a 200 by 100 element the origin is (200 + 1 - 15, 100 + 1 - 15) = (186, 86),
                // so a 20 by 20 thumb spans 186 to 206 and 86 to 106.
                adornerContolRightBottom.Arrange(new Rect(new Point(adornedElementRenderSize.Width + 1 - cornerWidthOffset, adornedElementRenderSize.Height + 1 - cornerHeightOffset), new Size(desiredWidth.Width, desiredWidth.Height)));
            }

            return finalSize;
        }

                /// <summary>
                /// Attached switch that defaults to false. Only a change of value reaches
                /// OnEnableDragSizeChanged, so setting true twice in a row does not subscribe the
                /// handlers twice.
                /// </summary>
                public static readonly DependencyProperty EnableDragSizeProperty =
    DependencyProperty.RegisterAttached("EnableDragSize", typeof(bool), typeof(DragSizeThumbAdorner),
        new FrameworkPropertyMetadata(false, OnEnableDragSizeChanged));

        public static bool GetEnableDragSize(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableDragSizeProperty);
        }

        public static void SetEnableDragSize(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableDragSizeProperty, value);
        }

        /// <summary>
        /// Elements that are not a FrameworkElement are ignored. True subscribes to Loaded and
        /// Unloaded. False unsubscribes them and clears the stored adorner, which removes it from
        /// the layer.
        /// </summary>
        private static void OnEnableDragSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement adorneredElement = d as FrameworkElement;
            if (adorneredElement == null)
                return;
            var newValue = (bool)e.NewValue;
            if (newValue == true)
            {

                // The adorner is built on Loaded, or here at once if the element is already
                // loaded, because the AdornerLayer and the direction flags are read at that point.
                adorneredElement.Loaded += AdorneredElement_Loaded;
                adorneredElement.Unloaded += AdorneredElement_Unloaded;
                // An element that is already loaded will not raise Loaded again until it is
                // reloaded, so the handler is called directly. The event args are passed as null,
                // and the handler does not use them.
                if (adorneredElement.IsLoaded)
                    AdorneredElement_Loaded(adorneredElement, null);
                return;
            }
            adorneredElement.Loaded -= AdorneredElement_Loaded;
            adorneredElement.Unloaded -= AdorneredElement_Unloaded;
            // Clearing the attached property runs OnDragSizeAdornerChanged with the old adorner,
            // and that callback removes it from the layer.
            SetDragSizeAdorner(adorneredElement, null);
        }

        /// <summary>
        /// A new adorner is built on every load. Storing it replaces any adorner left from an
        /// earlier load, because the property callback removes the old one before adding the new
        /// one.
        /// </summary>
        private static void AdorneredElement_Loaded(object sender, RoutedEventArgs e)
        {
            var adorneredElement = sender as FrameworkElement;
            var dragSizeDirecition = GetDragSizeDirecition(adorneredElement);
            SetDragSizeAdorner(adorneredElement, new DragSizeThumbAdorner(adorneredElement, dragSizeDirecition));
        }

        /// <summary>
        /// Setting the property to null removes the adorner. The next Loaded then builds a new one.
        /// </summary>
        private static void AdorneredElement_Unloaded(object sender, RoutedEventArgs e)
        {
            var adorneredElement = sender as FrameworkElement;           
            SetDragSizeAdorner(adorneredElement, null);
        }


        #region DragSizeDirecition(Dependency Property)

        /// <summary>
        /// Flags naming the sides and corners that get thumbs; the default None gives no thumbs.
        /// The value is read only when the adorner is built on Loaded, and the change callback does
        /// nothing, so a change made while the element is loaded shows up only after the next load
        /// or after EnableDragSize is toggled.
        /// </summary>
        public static readonly DependencyProperty DragSizeDirecitionProperty =
            DependencyProperty.RegisterAttached("DragSizeDirecition", typeof(DragSizeDirecitions), typeof(DragSizeThumbAdorner),
                new FrameworkPropertyMetadata(DragSizeDirecitions.None, OnDragSizeDirecitionChanged));

        public static DragSizeDirecitions GetDragSizeDirecition(DependencyObject obj)
        {
            return (DragSizeDirecitions)obj.GetValue(DragSizeDirecitionProperty);
        }

        public static void SetDragSizeDirecition(DependencyObject obj, DragSizeDirecitions value)
        {
            obj.SetValue(DragSizeDirecitionProperty, value);
        }

        private static void OnDragSizeDirecitionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        #region DragWidth(Dependency Property)

        /// <summary>
        /// Nullable double attached property that defaults to null. Its accessors are typed as
        /// object, and its change callback does nothing.
        /// </summary>
        public static readonly DependencyProperty DragWidthProperty =
    DependencyProperty.RegisterAttached("DragWidth", typeof(double?), typeof(DragSizeThumbAdorner),
        new FrameworkPropertyMetadata(null, OnDragWidthChanged));

        public static object GetDragWidth(DependencyObject obj)
        {
            return obj.GetValue(DragWidthProperty);
        }

        public static void SetDragWidth(DependencyObject obj, object value)
        {
            obj.SetValue(DragWidthProperty, value);
        }

        private static void OnDragWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { 

        }
        #endregion

        #region DragHeight(Dependency Property)

        /// <summary>
        /// Same shape as DragWidth: a nullable double that defaults to null, object-typed accessors
        /// and an empty change callback.
        /// </summary>
        public static readonly DependencyProperty DragHeightProperty =
    DependencyProperty.RegisterAttached("DragHeight", typeof(double?), typeof(DragSizeThumbAdorner),
        new FrameworkPropertyMetadata(null, OnDragHeightChanged));

        public static object GetDragHeight(DependencyObject obj)
        {
            return obj.GetValue(DragHeightProperty);
        }

        public static void SetDragHeight(DependencyObject obj, object value)
        {
            obj.SetValue(DragHeightProperty, value);
        }

        private static void OnDragHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Raised only through RaisePropertyChanged, which sends nothing when no handler is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region DragSizeAdorner(Dependency Property)
        // we are creating the adorner in the attached dp to attach it to the element
        public static readonly DependencyProperty DragSizeAdornerProperty =
            DependencyProperty.RegisterAttached("DragSizeAdorner", typeof(DragSizeThumbAdorner), typeof(DragSizeThumbAdorner),
            new FrameworkPropertyMetadata(null, OnDragSizeAdornerChanged));

        /// <summary>
        /// Returns the adorner stored for the element, or null when none is stored. The type is
        /// object, so callers cast it to DragSizeThumbAdorner.
        /// </summary>
        public static object GetDragSizeAdorner(DependencyObject obj)
        {
            return obj.GetValue(DragSizeAdornerProperty);
        }

        /// <summary>
        /// Storing a value here attaches it to the element's adorner layer through the change
        /// callback. Storing null detaches the adorner held before.
        /// </summary>
        public static void SetDragSizeAdorner(DependencyObject obj, object value)
        {
            obj.SetValue(DragSizeAdornerProperty, value);
        }

        /// <summary>
        /// The old adorner is removed before the new one is added, so at most one adorner stored
        /// through this property is on the layer at a time. Values that are not a
        /// DragSizeThumbAdorner become null and are skipped.
        /// </summary>
        private static void OnDragSizeAdornerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement adorneredElement = d as UIElement;
            if (adorneredElement == null)
                return;

            var oldDragSizeAdorner = e.OldValue as DragSizeThumbAdorner;
            RemoveAdorner(adorneredElement, oldDragSizeAdorner);

            var newDragSizeAdorner = e.NewValue as DragSizeThumbAdorner;
            AddAdorner(adorneredElement, newDragSizeAdorner);
        }

        private static void AddAdorner(UIElement adorneredElem, DragSizeThumbAdorner dragAdorner)
        {
            if (dragAdorner != null)
            {
                // An element with no adorner layer among its ancestors gets a null layer. The
                // adorner then stays stored in the property but is never shown.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(adorneredElem);
                if (layer != null)
                    layer.Add(dragAdorner);
            }
        }

        private static void RemoveAdorner(UIElement adorneredElem, DragSizeThumbAdorner dragAdorner)
        {
            if (dragAdorner != null)
            {
                // The layer is looked up again at removal time. If the element is no longer under
                // that layer, the lookup can return null and nothing is removed.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(adorneredElem);
                if (layer != null)
                    layer.Remove(dragAdorner);
            }
        }
        #endregion



    }

}
