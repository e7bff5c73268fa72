/*
 * Shows resize thumbs around a WPF element, driven by attached properties. Setting EnableDragSize
 * to true hooks the element's Loaded and Unloaded events. On load, a new adorner is built with
 * thumbs for the flags in DragSizeDirecition and stored in the DragSizeAdorner attached property.
 * That property's change callback removes the previous adorner from the element's adorner layer
 * and adds the new one, while storing null only removes. Inside the adorner, the created thumbs
 * are kept in one list that doubles as the visual child collection, and ArrangeOverride places
 * each thumb relative to the adorned element's render size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Hosts up to eight thumbs, each in its own field that stays null when its direction flag is
    /// not set; ArrangeOverride's null checks skip the absent ones.
    /// </summary>
    public class DragSizeThumbAdorner : Adorner, INotifyPropertyChanged
    {
        DragSizeThumb adornerContolLeft;
        DragSizeThumb adornerContolRight;
        DragSizeThumb adornerContolTop;
        DragSizeThumb adornerContolBottom;

        DragSizeThumb adornerContolLeftTop;
        DragSizeThumb adornerContolLeftBottom;
        DragSizeThumb adornerContolRightTop;
        DragSizeThumb adornerContolRightBottom;

        /// <summary>
        /// Visual children in creation order: edges Left, Right, Top, Bottom, then corners LeftTop,
        /// LeftBottom, RightTop, RightBottom. The list index is the visual child index, so a thumb
        /// must be added here and through AddVisualChild together.
        /// </summary>
        List<DragSizeThumb> childDragSizeThumb = new List<DragSizeThumb>();

        /// <summary>
        /// Inset applied only to corner thumbs; it moves them 15 units from the outside-corner
        /// position towards the element's interior, both horizontally and vertically.
        /// </summary>
        double cornerWidthOffset = 15;
        double cornerHeightOffset = 15;

        /// <summary>
        /// Creates one thumb for each flag found in dragSizeDirecition, bound to the adorned
        /// element and its position. Each flag is tested on its own with bitwise AND, so a combined
        /// value yields several thumbs, and a value with none of the tested bits yields an empty
        /// list and no visual children.
        /// </summary>
        public DragSizeThumbAdorner(FrameworkElement adornedElement, DragSizeDirecitions dragSizeDirecition)
            : base(adornedElement)
        {

            if ((dragSizeDirecition & DragSizeDirecitions.Left) != 0)
            {
                adornerContolLeft = new DragSizeThumb(adornedElement, DragSizePositions.Left);
                this.AddVisualChild(adornerContolLeft);
                childDragSizeThumb.Add(adornerContolLeft);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.Right) != 0)
            {
                adornerContolRight = new DragSizeThumb(adornedElement, DragSizePositions.Right);
                this.AddVisualChild(adornerContolRight);
                childDragSizeThumb.Add(adornerContolRight);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.Top) != 0)
            {
                adornerContolTop = new DragSizeThumb(adornedElement, DragSizePositions.Top);
                this.AddVisualChild(adornerContolTop);
                childDragSizeThumb.Add(adornerContolTop);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.Bottom) != 0)
            {
                adornerContolBottom = new DragSizeThumb(adornedElement, DragSizePositions.Bottom);
                this.AddVisualChild(adornerContolBottom);
                childDragSizeThumb.Add(adornerContolBottom);
            }





            if ((dragSizeDirecition & DragSizeDirecitions.LeftTop) != 0)
            {
                adornerContolLeftTop = new DragSizeThumb(adornedElement, DragSizePositions.LeftTop);
                this.AddVisualChild(adornerContolLeftTop);
                childDragSizeThumb.Add(adornerContolLeftTop);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.LeftBottom) != 0)
            {
                adornerContolLeftBottom = new DragSizeThumb(adornedElement, DragSizePositions.LeftBottom);
                this.AddVisualChild(adornerContolLeftBottom);
                childDragSizeThumb.Add(adornerContolLeftBottom);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.RightTop) != 0)
            {
                adornerContolRightTop = new DragSizeThumb(adornedElement, DragSizePositions.RightTop);
                this.AddVisualChild(adornerContolRightTop);
                childDragSizeThumb.Add(adornerContolRightTop);
            }

            if ((dragSizeDirecition & DragSizeDirecitions.RightBottom) != 0)
            {
                adornerContolRightBottom = new DragSizeThumb(adornedElement, DragSizePositions.RightBottom);
                this.AddVisualChild(adornerContolRightBottom);
                childDragSizeThumb.Add(adornerContolRightBottom);
            }

            this.Loaded += new RoutedEventHandler(ChartAreaAdorner_Loaded);
            this.Unloaded += new RoutedEventHandler(ChartAreaAdorner_Unloaded);


        }

        private void ChartAreaAdorner_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ChartAreaAdorner_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Valid indexes 0 to Count - 1 map directly onto the thumb list, in the same order that
        /// VisualChildrenCount reports.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if ((index >= 0) && (index < childDragSizeThumb.Count()))
            {
                return childDragSizeThumb[index];
            }
            else
            {
                return childDragSizeThumb.First();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return childDragSizeThumb.Count(); }
        }

        /// <summary>
        /// Measures every thumb with unbounded space, so its DesiredSize is its natural size, which
        /// ArrangeOverride reads as thumb thickness. The size returned is the DesiredSize of the
        /// last thumb in the list; with no thumbs, the base measurement is used.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if ((childDragSizeThumb != null) && (childDragSizeThumb.Count > 0))
            {
                Size resultSize = new Size();
                foreach (var item in childDragSizeThumb)
                {
                    item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    resultSize = item.DesiredSize;
                }
                return resultSize;
            }
            else
            {
                return base.MeasureOverride(constraint);
            }
        }
        /// <summary>
        /// Positions thumbs in the adorned element's coordinate space, with 0,0 at its top-left
        /// corner and a 1-unit gap outside each edge. Edge thumbs keep their desired thickness and
        /// span the element's full height or width. For a 100x50 element and a 6-wide thumb, Left
        /// gets Rect(-7, 0, 6, 50) and Right gets Rect(101, 0, 6, 50).
        /// </summary>
        protected override Size ArrangeOverride(Size size)
        {
            Size resultSize = base.ArrangeOverride(size);

            // Read on every arrange pass, so the thumbs follow the element's current size after it
            // is resized.
            Size renderSize = AdornedElement.RenderSize;

            if ((adornerContolLeft != null) && (AdornedElement != null))
            {
                Size ds = adornerContolLeft.DesiredSize;
                adornerContolLeft.Arrange(new Rect(new Point(-ds.Width - 1, 0), new Size(ds.Width, renderSize.Height)));
            }

            if ((adornerContolRight != null) && (AdornedElement != null))
            {
                Size ds = adornerContolRight.DesiredSize;
                adornerContolRight.Arrange(new Rect(new Point(renderSize.Width + 1, 0), new Size(ds.Width, renderSize.Height)));
            }

            if ((adornerContolTop != null) && (AdornedElement != null))
            {
                Size ds = adornerContolTop.DesiredSize;
                adornerContolTop.Arrange(new Rect(new Point(0, -ds.Height - 1), new Size(renderSize.Width, ds.Height)));
            }

            if ((adornerContolBottom != null) && (AdornedElement != null))
            {
                Size ds = adornerContolBottom.DesiredSize;
                adornerContolBottom.Arrange(new Rect(new Point(0, renderSize.Height + 1), new Size(renderSize.Width, ds.Height)));
            }

            // Corner thumbs keep their desired size and are shifted inward by the corner offsets.
            // A 6x6 LeftTop thumb lands at (-6 - 1 + 15, -6 - 1 + 15) = (8, 8). For the 100x50
            // element, RightBottom lands at (100 + 1 - 15, 50 + 1 - 15) = (86, 36).
            if ((adornerContolLeftTop != null) && (AdornedElement != null))
            {
                Size ds = adornerContolLeftTop.DesiredSize;
                adornerContolLeftTop.Arrange(new Rect(
                    new Point(-ds.Width - 1 + cornerWidthOffset, -ds.Height - 1 + cornerHeightOffset),
                    new Size(ds.Width, ds.Height)));
            }

            if ((adornerContolLeftBottom != null) && (AdornedElement != null))
            {
                Size ds = adornerContolLeftBottom.DesiredSize;
                adornerContolLeftBottom.Arrange(new Rect(
                    new Point(-ds.Width - 1 + cornerWidthOffset, renderSize.Height + 1 - cornerHeightOffset),
                    new Size(ds.Width, ds.Height)));
            }

            if ((adornerContolRightTop != null) && (AdornedElement != null))
            {
                Size ds = adornerContolRightTop.DesiredSize;
                adornerContolRightTop.Arrange(new Rect(
                    new Point(renderSize.Width + 1 - cornerWidthOffset, -ds.Height - 1 + cornerHeightOffset),
                    new Size(ds.Width, ds.Height)));
            }

            if ((adornerContolRightBottom != null) && (AdornedElement != null))
            {
                Size ds = adornerContolRightBottom.DesiredSize;
                adornerContolRightBottom.Arrange(new Rect(
                    new Point(renderSize.Width + 1 - cornerWidthOffset, renderSize.Height + 1 - cornerHeightOffset),
                    new Size(ds.Width, ds.Height)));
            }

            return resultSize;
        }

        /// <summary>
        /// Switch attached to the element to be adorned, default false. The callback only runs on
        /// an actual change, so setting true twice does not subscribe the load handlers twice.
        /// </summary>
        public static readonly
            DependencyProperty EnableDragSizeProperty =
                    DependencyProperty.RegisterAttached("EnableDragSize", typeof(bool), typeof(DragSizeThumbAdorner),
                    new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnEnableDragSizeChanged)));
        public static bool GetEnableDragSize(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableDragSizeProperty);
        }
        public static void SetEnableDragSize(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableDragSizeProperty, value);
        }
        /// <summary>
        /// On true, subscribes the load handlers and, if the element has already raised Loaded,
        /// builds the adorner at once. On false, unsubscribes and stores null in DragSizeAdorner,
        /// which takes the current adorner out of the layer. Elements that are not a
        /// FrameworkElement are ignored.
        /// </summary>
        private static void OnEnableDragSizeChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement adorneredElem = d as FrameworkElement;
            if (adorneredElem == null)
            {
                return;
            }

            bool isEnabled = (bool)e.NewValue;
            if (isEnabled)
            {
                adorneredElem.Loaded += new RoutedEventHandler(AdorneredElement_Loaded);
                adorneredElem.Unloaded +=
                    new RoutedEventHandler(AdorneredElement_Unloaded);
                if (adorneredElem.IsLoaded)
                {
                    AdorneredElement_Loaded(adorneredElem, null);
                }

            }
            else
            {
                // Unsubscribing with new delegate instances works because delegates to the same
                // static method compare equal.
                adorneredElem.Loaded -= new RoutedEventHandler(AdorneredElement_Loaded);
                adorneredElem.Unloaded -= new RoutedEventHandler(AdorneredElement_Unloaded);
                SetDragSizeAdorner(adorneredElem, null);
            }
        }

        /// <summary>
        /// Reads DragSizeDirecition at load time, so a direction set afterwards takes effect only
        /// at the next load or re-enable. Each load builds a new adorner, and storing it replaces,
        /// and so removes, any adorner stored before.
        /// </summary>
        private static void AdorneredElement_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement adorneredElem = sender as FrameworkElement;

            DragSizeDirecitions dragSizeDirecition = EddlViewControl.DragSizeThumbAdorner.GetDragSizeDirecition(adorneredElem);
            SetDragSizeAdorner(adorneredElem, new DragSizeThumbAdorner(adorneredElem, dragSizeDirecition));

        }

        /// <summary>
        /// Storing null removes the adorner from the layer. The event subscriptions remain, so the
        /// next Loaded builds a fresh adorner.
        /// </summary>
        private static void AdorneredElement_Unloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement adorneredElem = sender as FrameworkElement;
            SetDragSizeAdorner(adorneredElem, null);
        }

        /// <summary>
        /// Flags that decide which thumbs a new adorner gets; read only when the element loads.
        /// </summary>
        public static readonly
            DependencyProperty DragSizeDirecitionProperty =
                    DependencyProperty.RegisterAttached("DragSizeDirecition", typeof(DragSizeDirecitions), typeof(DragSizeThumbAdorner),
                    new FrameworkPropertyMetadata(default(DragSizeDirecitions), new PropertyChangedCallback(OnDragSizeDirecitionChanged)));
        public static DragSizeDirecitions GetDragSizeDirecition(DependencyObject obj)
        {
            return (DragSizeDirecitions)obj.GetValue(DragSizeDirecitionProperty);
        }
        public static void SetDragSizeDirecition(DependencyObject obj, DragSizeDirecitions value)
        {
            obj.SetValue(DragSizeDirecitionProperty, value);
        }
        private static void OnDragSizeDirecitionChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Nullable width, default null. The accessors are typed object, but the property accepts
        /// only a double or null.
        /// </summary>
        public static readonly
            DependencyProperty DragWidthProperty =
                    DependencyProperty.RegisterAttached("DragWidth", typeof(double?), typeof(DragSizeThumbAdorner),
                        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDragWidthChanged)));
        public static object GetDragWidth(DependencyObject obj)
        {
            return obj.GetValue(DragWidthProperty);
        }
        public static void SetDragWidth(DependencyObject obj, object value)
        {
            obj.SetValue(DragWidthProperty, value);
        }
        private static void OnDragWidthChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {

        }

        public static readonly
            DependencyProperty DragHeightProperty =
                    DependencyProperty.RegisterAttached("DragHeight", typeof(double?), typeof(DragSizeThumbAdorner),
                        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDragHeightChanged)));
        public static object GetDragHeight(DependencyObject obj)
        {
            return obj.GetValue(DragHeightProperty);
        }
        public static void SetDragHeight(DependencyObject obj, object value)
        {
            obj.SetValue(DragHeightProperty, value);
        }
        private static void OnDragHeightChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Holds the adorner currently shown for the element; its change callback keeps the adorner
        /// layer in step with this value. The accessors take object, but SetValue rejects anything
        /// that is not a DragSizeThumbAdorner or null.
        /// </summary>
        public static readonly
            DependencyProperty DragSizeAdornerProperty =
                    DependencyProperty.RegisterAttached("DragSizeAdorner", typeof(DragSizeThumbAdorner), typeof(DragSizeThumbAdorner),
                        new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDragSizeAdornerChanged)));
        public static object GetDragSizeAdorner(DependencyObject obj)
        {
            return obj.GetValue(DragSizeAdornerProperty);
        }
        public static void SetDragSizeAdorner(DependencyObject obj, object value)
        {
            obj.SetValue(DragSizeAdornerProperty, value);
        }
        /// <summary>
        /// Removes the old value before adding the new one, so at most one adorner set through this
        /// property sits in the layer for the element. The helpers skip null on either side.
        /// </summary>
        private static void OnDragSizeAdornerChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            UIElement adorneredElem = d as UIElement;
            if (adorneredElem == null)
            {
                return;
            }

            DragSizeThumbAdorner dragAdorner = e.OldValue as DragSizeThumbAdorner;
            RemoveAdorner(adorneredElem, dragAdorner);

            dragAdorner = e.NewValue as DragSizeThumbAdorner;
            AddAdorner(adorneredElem, dragAdorner);


        }

        /// <summary>
        /// GetAdornerLayer returns null when no adorner layer exists above the element. The adorner
        /// is then not shown, and it is not added later unless the property changes again.
        /// </summary>
        private static void AddAdorner(UIElement adorneredElem, DragSizeThumbAdorner dragAdorner)
        {
            if (dragAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(adorneredElem);
                if (layer != null)
                {
                    layer.Add(dragAdorner);
                }
            }
        }

        /// <summary>
        /// Uses the same layer lookup as AddAdorner; if no layer is found, nothing is removed.
        /// </summary>
        private static void RemoveAdorner(UIElement adorneredElem, DragSizeThumbAdorner dragAdorner)
        {
            if (dragAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(adorneredElem);
                if (layer != null)
                {
                    layer.Remove(dragAdorner);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
