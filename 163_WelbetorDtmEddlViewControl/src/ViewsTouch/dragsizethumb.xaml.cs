/*
 * A resize handle hosts one Thumb on a chosen edge or corner of another element. When a drag ends,
 * it writes a new width and/or height for that element through DragSizeThumbAdorner's SetDragWidth
 * and SetDragHeight. The constructor stores the element and the position, then builds the XAML.
 * CreateThumb then picks the thumb's template, cursor and stretch by position and adds the thumb
 * to thumbcontainer. The DragDelta handler does nothing, so the size changes only when a drag
 * completes, using that drag's total offset.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;


namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
	/// <summary>
	/// The drag size thumb.
	/// </summary>
	public partial class DragSizeThumb : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Chooses the thumb's template and cursor, and whether the left/top rule (subtract the
		/// change) or the right/bottom rule (add the change) sets the new size.
		/// </summary>
		private DragSizePositions dragSizePosition;
		/// <summary>
		/// The element being resized. If it is null, ChangeSize does nothing.
		/// </summary>
		private FrameworkElement adorneredElement;

		/// <summary>
		/// Initializes a new instance of the <see cref="DragSizeThumb"/> class.
		/// </summary>
		/// <param name="adorneredElem">
		/// The adornered elem.
		/// </param>
		/// <param name="pos">
		/// The pos.
		/// </param>
		public DragSizeThumb(FrameworkElement adorneredElem, DragSizePositions pos)
			: base()
		{
			this.adorneredElement = adorneredElem;
			this.dragSizePosition = pos;
			// InitializeComponent must run before CreateThumb, because CreateThumb uses
			// thumbcontainer, an element declared in the XAML.
			this.InitializeComponent();

			this.CreateThumb();
		}

		private void CreateThumb()
		{
			Thumb dragThumb = new Thumb();
			dragThumb.DragDelta += new DragDeltaEventHandler(this.Thumb_DragDelta);
			dragThumb.DragCompleted += new DragCompletedEventHandler(this.Tb_DragCompleted);

			// Each case looks up a template by key. WPF's FindResource throws if the key is not
			// found, and the "as" cast gives a null template if the resource is not a
			// ControlTemplate.
			switch (this.dragSizePosition)
			{
				case DragSizePositions.Left:
					dragThumb.Template = this.FindResource("ThumbTemplateLeft")
						as ControlTemplate;
					dragThumb.VerticalAlignment = VerticalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeWE;
					this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
					break;
				case DragSizePositions.Right:
					dragThumb.Template = this.FindResource("ThumbTemplateRight")
						as ControlTemplate;
					dragThumb.VerticalAlignment = VerticalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeWE;
					this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
					break;
				case DragSizePositions.Top:
					dragThumb.Template = this.FindResource("ThumbTemplateTop")
						as ControlTemplate;
					dragThumb.HorizontalAlignment = HorizontalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeNS;
					this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
					break;
				case DragSizePositions.Bottom:
					dragThumb.Template = this.FindResource("ThumbTemplateBottom")
						as ControlTemplate;
					dragThumb.HorizontalAlignment = HorizontalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeNS;
					this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
					break;
				case DragSizePositions.LeftTop:
					dragThumb.Template = this.FindResource("ThumbTemplateLeftTop")
						as ControlTemplate;
					dragThumb.VerticalAlignment = VerticalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeNWSE;
					this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
					break;
				case DragSizePositions.LeftBottom:
					dragThumb.Template = this.FindResource("ThumbTemplateLeftBottom")
						as ControlTemplate;
					dragThumb.VerticalAlignment = VerticalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeNESW;
					this.thumbcontainer.VerticalAlignment = VerticalAlignment.Stretch;
					break;
				case DragSizePositions.RightTop:
					dragThumb.Template = this.FindResource("ThumbTemplateRightTop")
						as ControlTemplate;
					dragThumb.HorizontalAlignment = HorizontalAlignment.Stretch;
					dragThumb.Cursor = Cursors.SizeNESW;
					this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
					break;
				case DragSizePositions.RightBottom:
					dragThumb.Template = this.FindResource("ThumbTemplateRightBottom")
						as ControlTemplate;
					dragThumb.Cursor = Cursors.SizeNWSE;
					this.thumbcontainer.HorizontalAlignment = HorizontalAlignment.Stretch;
					break;
				default:
					// For a position not listed, no thumb is added, so the control offers nothing
					// to drag.
					dragThumb = null;
					break;
			}//end switch

			if (dragThumb != null)
			{
				this.thumbcontainer.Children.Add(dragThumb);
			}
		}

		/// <summary>
		/// DragCompletedEventArgs carries the total offset since the drag began, so the element is
		/// resized once per drag, not step by step.
		/// </summary>
		private void Tb_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			this.ChangeSize(e.HorizontalChange, e.VerticalChange);
		}

		private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
		}

		private void ChangeSize(double horizontalChange, double VerticalChange)
		{
			if (this.adorneredElement != null)
			{
				// Example: with ActualWidth 200 and a drag 30 to the left (change -30), the Left
				// rule gives 200 - (-30) = 230, widening the element. The Right rule gives 200 +
				// (-30) = 170, narrowing it. Dragging a left or top edge outward is a negative
				// change, so it must be subtracted. The computed value is passed on as is,
				// whatever its sign.
				double dragWidth = this.adorneredElement.ActualWidth - horizontalChange;
				double dragHeight = this.adorneredElement.ActualHeight - VerticalChange;
				double dragWidth2 = this.adorneredElement.ActualWidth + horizontalChange;
				double dragHeight2 = this.adorneredElement.ActualHeight + VerticalChange;

				// Corner positions combine the two edge rules. For example, LeftBottom takes its
				// width from the left rule and its height from the bottom rule.
				switch (this.dragSizePosition)
				{
					case DragSizePositions.Left:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth);
						break;
					case DragSizePositions.Right:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth2);
						break;
					case DragSizePositions.Top:
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight);
						break;
					case DragSizePositions.Bottom:
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight2);
						break;
					case DragSizePositions.LeftTop:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth);
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight);
						break;
					case DragSizePositions.LeftBottom:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth);
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight2);
						break;
					case DragSizePositions.RightTop:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth2);
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight);
						break;
					case DragSizePositions.RightBottom:
						DragSizeThumbAdorner.SetDragWidth(this.adorneredElement, dragWidth2);
						DragSizeThumbAdorner.SetDragHeight(this.adorneredElement, dragHeight2);
						break;
					default:
						break;
				}//end switch
			}//end if
		}
	}
}
