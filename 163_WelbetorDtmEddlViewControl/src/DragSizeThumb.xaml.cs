/*
 * Provides a resize handle for one side or corner of an element. The constructor stores the target
 * element and the position, then builds a WPF Thumb whose template and cursor match that position
 * and places it in thumbcontainer. The new size is applied once, when the drag completes, from the
 * total horizontal and vertical change; DragDelta does nothing. ChangeSize turns that change into
 * a width, a height or both, and passes them to DragSizeThumbAdorner.SetDragWidth and
 * SetDragHeight.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Windows.Controls.Primitives;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// ドラッグサイズを行えるTHUMBコンポーネント
    /// </summary>
    public partial class DragSizeThumb : UserControl
    {
        /// <summary>
        /// Selects the template and cursor in CreateThumb and the sizing formula in ChangeSize, so
        /// the two switches must stay in step.
        /// </summary>
        private DragSizePositions dragSizePosition;
        /// <summary>
        /// The element whose size is changed; when it is null, ChangeSize does nothing.
        /// </summary>
        private FrameworkElement adorneredElement;

        public DragSizeThumb(FrameworkElement adorneredElem, DragSizePositions pos)
        {
            adorneredElement = adorneredElem;
            this.dragSizePosition = pos;

            // InitializeComponent must run before CreateThumb, because CreateThumb looks up XAML
            // resources and adds to thumbcontainer, and both are created here.
            this.InitializeComponent();

            this.CreateThumb();
        }

        /// <summary>
        /// 指定の方向のサムネイルを作成する
        /// </summary>
        private void CreateThumb()
        {
            Thumb tb = new Thumb();

            // The handlers are attached before the thumb is added, so every completed drag reaches
            // ChangeSize.
            tb.DragDelta +=new DragDeltaEventHandler(Thumb_DragDelta);
            tb.DragCompleted += new DragCompletedEventHandler(Tb_DragCompleted);
            
            switch (this.dragSizePosition)
            {
                case DragSizePositions.Left:
                    // FindResource throws if the key is not found; the as cast leaves Template
                    // null if the resource is not a ControlTemplate.
                    tb.Template = this.FindResource("ThumbTemplateLeft") as ControlTemplate;
                        tb.VerticalAlignment = VerticalAlignment.Stretch;
                        // Left and right edges stretch vertically and use the east-west cursor;
                        // top and bottom edges stretch horizontally and use the north-south
                        // cursor.
                        tb.Cursor = System.Windows.Input.Cursors.SizeWE;
                        this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                case DragSizePositions.Right:
                    tb.Template = this.FindResource("ThumbTemplateRight") as ControlTemplate;
                        tb.VerticalAlignment = VerticalAlignment.Stretch;
                        tb.Cursor = System.Windows.Input.Cursors.SizeWE;
                        this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                case DragSizePositions.Top:
                    tb.Template = this.FindResource("ThumbTemplateTop") as ControlTemplate;
                        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb.Cursor = System.Windows.Input.Cursors.SizeNS;
                        this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                case DragSizePositions.Bottom:
                    tb.Template = this.FindResource("ThumbTemplateBottom") as ControlTemplate;
                        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb.Cursor = System.Windows.Input.Cursors.SizeNS;
                        this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                case DragSizePositions.LeftTop:
                    tb.Template = this.FindResource("ThumbTemplateLeftTop") as ControlTemplate;
                        tb.VerticalAlignment = VerticalAlignment.Stretch;
                        // Corner cursors follow the diagonal: LeftTop and RightBottom use
                        // SizeNWSE, while LeftBottom and RightTop use SizeNESW.
                        tb.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                case DragSizePositions.LeftBottom:
                    tb.Template = this.FindResource("ThumbTemplateLeftBottom") as ControlTemplate;
                        tb.VerticalAlignment = VerticalAlignment.Stretch;
                        tb.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
                        break;
                case DragSizePositions.RightTop:
                    tb.Template = this.FindResource("ThumbTemplateRightTop") as ControlTemplate;
                        tb.HorizontalAlignment = HorizontalAlignment.Stretch;
                        tb.Cursor = System.Windows.Input.Cursors.SizeNESW;
                        this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                case DragSizePositions.RightBottom:
                    tb.Template = this.FindResource("ThumbTemplateRightBottom") as ControlTemplate;
                        tb.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                        this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
                        break;
                default:
                        // An unknown position leaves the control with no thumb at all.
                        tb = null;
                        break;
            }

            

            if (tb != null)
            {
                thumbcontainer.Children.Add(tb);
            }
        }

        void Tb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // DragCompletedEventArgs holds the offset from where the drag began, so the whole drag
            // is applied in a single step.
            this.ChangeSize(e.HorizontalChange, e.VerticalChange);
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            
        }

        private void ChangeSize(double horizontalChange, double VerticalChange)
        {
            //Note いまのところ、Left,Top位置は固定である

            if (adorneredElement == null)
            {
                return;
            }

            // Used for left and top handles, where dragging outward gives a negative change, so
            // subtracting it grows the element; for example, width 200 dragged 30 to the left
            // gives 200 - (-30) = 230.
            double rigthVal = adorneredElement.ActualWidth - horizontalChange;
            double bottomVal = adorneredElement.ActualHeight - VerticalChange;

            // Used for right and bottom handles, where the change is added directly; for example,
            // height 100 dragged 20 down gives 120, and dragged 20 up gives 80.
            double rigthValInverse = adorneredElement.ActualWidth + horizontalChange;
            double bottomValInverse = adorneredElement.ActualHeight + VerticalChange;


            // Corner positions set both dimensions, each one with the formula of its own edge.
            switch (this.dragSizePosition)
            {
                case DragSizePositions.Left:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthVal);
                    break;
                case DragSizePositions.Right:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthValInverse);
                    break;
                case DragSizePositions.Top:
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomVal);
                    break;
                case DragSizePositions.Bottom:
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomValInverse);
                    break;
                case DragSizePositions.LeftTop:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthVal);
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomVal);

                    break;
                case DragSizePositions.LeftBottom:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthVal);
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomValInverse);

                    break;
                case DragSizePositions.RightTop:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthValInverse);
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomVal);

                    break;
                case DragSizePositions.RightBottom:
                    DragSizeThumbAdorner.SetDragWidth(adorneredElement, rigthValInverse);
                    DragSizeThumbAdorner.SetDragHeight(adorneredElement, bottomValInverse);
                    break;
                default:
                    //それ以外はなし
                    break;
            }
        }
    }
}
