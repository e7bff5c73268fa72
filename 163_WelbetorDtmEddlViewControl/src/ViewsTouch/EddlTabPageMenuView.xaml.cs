/*
 * Presents an EDDL menu as a touch-pad style tab page whose child views stack in the ChildContents
 * panel. Instances come only from CreateInstance, because the constructor is private. The view
 * model's Create receives the new control and can add children to it through AddChildView.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;

    public partial class EddlTabPageMenuView : TabItem, IEddlViewBase
    {
        private List<ContentControl> chilidViewItems;

        private EddlTabPageMenuView()
        {
            this.InitializeComponent();
            chilidViewItems = new List<ContentControl>();

            ////リストボックス上でマウスホイールを操作した場合は、親要素のスクロールバーに伝播させる。
            this.ChildContents.PreviewMouseWheel += new MouseWheelEventHandler(Scroller_PreviewMouseWheel);
        }

        /// <summary>
        /// If mouse-wheel operated on the list-box, the operation will be propagated to the scrollbar of the tabview.
        /// </summary>
        /// <param name="sender">the event owner.</param>
        /// <param name="e">event information of mouse wheel.</param>
        private void Scroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A fresh bubbling MouseWheel event with the same device, timestamp and delta is
            // raised from the sender, so it travels up to an enclosing scroll viewer. Marking the
            // original as handled stops the inner list from scrolling as well.
            MouseWheelEventArgs wheelArgs = new MouseWheelEventArgs(
                e.MouseDevice, e.Timestamp, e.Delta);
            wheelArgs.RoutedEvent = UIElement.MouseWheelEvent;
            wheelArgs.Source = sender;

            var UI = (UIElement)sender;
            UI.RaiseEvent(wheelArgs);
            e.Handled = true;
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl result = new EddlTabPageMenuView();
            EddlMenuViewModelBase ebvm = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);
            ebvm.CurrentEddlUIStyle = EddlUIStyle.TouchPadStyle;
            // Create takes result by ref, so the DataContext goes on whatever control it leaves
            // there.
            ebvm.Create(ref mainFrame, ref result);
            result.DataContext = ebvm;

            return result;
        }

        /// <summary>
        /// Keeps the list and the ChildContents panel in the same order.
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            chilidViewItems.Add(viewItem);
            ChildContents.Children.Add((UIElement)viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
