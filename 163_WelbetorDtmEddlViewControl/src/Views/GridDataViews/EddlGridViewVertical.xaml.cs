/*
 * Builds and hosts a grid view the same way as the horizontal one: CreateInstance constructs the
 * control, has EddlGridViewMode build a view model from the grid item, lets its Create work on the
 * frame and control by reference, and sets the view model as DataContext. Dispose passes disposal
 * on to that DataContext when it is disposable. The wheel handler hands wheel input on to the
 * ScrollViewer's visual parent.
 */
using System;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.EddlViewControl.ViewModels.ViewModelGridData;
using Hart = Welbetor.Dds.Hart;


namespace Welbetor.Dtm.EddlViewControl.Views.GridDataViews
{
	/// <summary>
	/// EddlGridViewVertical.xaml の相互作用ロジック
	/// </summary>

    public partial class EddlGridViewVertical : UserControl, IDisposable
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EddlGridViewVertical()
        {
            InitializeComponent();
        }

        /// <summary>
        /// インスタンス生成
        /// </summary>
        public static System.Windows.Controls.ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, Hart.IGrid _gridItem, Hart.QualifierType qual)
        {

            ContentControl editctrl = new EddlGridViewVertical();

			var viewmodel = (EddlGridViewMode)EddlGridViewMode.CreateInstance(_gridItem);
            // editctrl is passed by ref, so the control that gets the DataContext and is returned
            // is the one it holds after Create.
            viewmodel.Create(ref mainFrame, ref editctrl);
            editctrl.DataContext = viewmodel;
            
			return editctrl;
        }

        public virtual void Dispose()
        {
            // A DataContext that is null or not IDisposable is left alone.
            IDisposable disposable = this.DataContext as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // A new MouseWheel event with the same device, timestamp and delta is raised from the
            // ScrollViewer's parent and bubbles upward from it, so enclosing elements receive the wheel
            // input.
            e.Handled = true;
            var eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = System.Windows.UIElement.MouseWheelEvent;
            eventArg.Source = sender;

            ScrollViewer scrollViewer = (ScrollViewer)sender;
            // The visual parent is used, so the event still travels up when the ScrollViewer has
            // no logical parent, such as inside a template; if there is no visual parent, the
            // already handled input stops here.
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(scrollViewer) as System.Windows.UIElement;
            if (parent != null)
            {
                parent.RaiseEvent(eventArg);
            }
        }
    }
}
