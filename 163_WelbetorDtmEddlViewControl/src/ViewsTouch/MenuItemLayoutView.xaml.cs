/*
 * Builds a touch view that lays out a HART menu's child items in a grid of vertical stack panels,
 * using the row-break and column-break qualifiers in the menu's item list. CreateInstance
 * constructs the view and runs Create to fill the grid and collect the child view models. It then
 * builds a MenuItemLayoutViewModel, gives it those children and the Create method for later
 * rebuilds, and sets it as the data context. Child views come from ClassFactoryEddlView. The inner
 * scroller hands mouse-wheel input to its parent so that an enclosing scroll area scrolls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Interaction logic for MenuItemLayoutView.xaml
    /// </summary>
    public partial class MenuItemLayoutView : System.Windows.Controls.UserControl, IEddlViewBase
    {
        private List<System.Windows.Controls.ContentControl> chilidViewItems;

        /// <summary>
        /// The constructor is private, so instances are made only through CreateInstance, which
        /// also attaches the view model.
        /// </summary>
        private MenuItemLayoutView()
        {
            InitializeComponent();
            chilidViewItems = new List<ContentControl>();
            scroller.PreviewMouseWheel += new MouseWheelEventHandler(Scroller_PreviewMouseWheel);
        }
        
        /// <summary>
        /// Re-raises the wheel event as a bubbling MouseWheel from the scroller's parent and marks the
        /// preview handled, so the scroller itself does not consume the wheel and an enclosing
        /// scroll area receives it.
        /// </summary>
        private void Scroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            UIElement source = ((FrameworkElement)sender).Parent as UIElement;
            source?.RaiseEvent(eventArg);
            e.Handled = true;
        }

        /// <summary>
        /// The view model's Create receives control by ref and may replace it, so the data context
        /// is set on whatever control holds afterwards, and that control is returned. childItems is
        /// null when _menuItem is not a menu.
        /// </summary>
        public static System.Windows.Controls.ContentControl CreateInstance(
            Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame,
            Welbetor.Dds.Hart.IItemBaseInformation _menuItem,
            Welbetor.Dds.Hart.IItemBaseInformation[] _menu_item_Items)
        {
            MenuItemLayoutView view = new MenuItemLayoutView();
            var childItems = view.Create(mainFrame, _menuItem, _menu_item_Items);

            ContentControl control = view;
            ViewModelTouch.MenuItemLayoutViewModel viewModel = (Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuItemLayoutViewModel)ViewModelTouch.MenuItemLayoutViewModel.CreateInstance(_menuItem);
            viewModel.Create(ref mainFrame, ref control);
            viewModel.ChildItems = childItems;
            // Handing over Create lets the view model rebuild the grid later; every call clears
            // the grid before filling it.
            viewModel.CreateChildViewItems = view.Create;

            control.DataContext = viewModel;
            return control;
        }

        /// <summary>
        /// Returns null and leaves the grid untouched when baseItem is not an IMenu. Otherwise it
        /// clears the grid and starts from one auto-width column, one row and an empty panel, so a
        /// repeated call rebuilds from scratch.
        /// </summary>
        private List<Fdt.Dtm.Infrastructure.IEddlBaseItem> Create(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainWindow,
            Welbetor.Dds.Hart.IItemBaseInformation baseItem,
            Welbetor.Dds.Hart.IItemBaseInformation[] _menu_item_Items
            )
        {
            Welbetor.Dds.Hart.IMenu menu = baseItem as Welbetor.Dds.Hart.IMenu;
            if (menu == null)
            {
                return null;
            }

            List<Fdt.Dtm.Infrastructure.IEddlBaseItem> childViewModels = new List<Fdt.Dtm.Infrastructure.IEddlBaseItem>();

            this.GridForMenuItemLayout.ColumnDefinitions.Clear();
            this.GridForMenuItemLayout.RowDefinitions.Clear();
            this.GridForMenuItemLayout.Children.Clear();
            this.GridForMenuItemLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            this.GridForMenuItemLayout.RowDefinitions.Add(new RowDefinition());
            var targetChild = new StackPanel(); //StackPanel(Vertical)

            int columnCounter = 0;
            int rowCounter = 0; //start = 0

            // isLayoutEntry marks a layout qualifier for the current entry; isPanelPlaced records whether the
            // current StackPanel has already been placed in the grid.
            bool isLayoutEntry;
            bool isPanelPlaced = false;
            ClassFactoryEddlView factory = ClassFactoryEddlView.CreateClassFactoryEddlView();

            // Trace for the items A, B, COLUMNBREAK, C, ROWBREAK, D: A and B share a panel at row
            // 0 column 0, C goes into a new panel at row 0 column 1, and D goes to row 1 column 0.
            // A row break resets the column but removes no column definitions, so columns
            // accumulate across rows.
            foreach (var item in menu.items)
            {
                switch (item.qual)
                {
                    case Welbetor.Dds.Hart.QualifierType.ROWBREAK_ITEM:
                        GridForMenuItemLayout.RowDefinitions.Add(new RowDefinition());
                        rowCounter++;
                        columnCounter = 0;
                        isLayoutEntry = true;
                        break;

                    case Welbetor.Dds.Hart.QualifierType.COLUMNBREAK_ITEM:
                        GridForMenuItemLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                        columnCounter++;
                        isLayoutEntry = true;
                        break;

                    default:
                        isLayoutEntry = false;
                        break;
                }

                if (isLayoutEntry)
                {
                    // The new panel is put into the grid only when its first visible child
                    // arrives. Consecutive breaks, or a break followed only by skipped items,
                    // therefore leave no empty panel.
                    targetChild = new StackPanel();
                    isPanelPlaced = false;
                    continue;
                }

                //検索
                var baseItem2 = _menu_item_Items.FirstOrDefault(i => i.id == item.id);
                // Items missing from _menu_item_Items, or with validity 0, are skipped and yield
                // neither a view nor a view model. With duplicate ids, the first match is used.
                if (baseItem2 == null || baseItem2.validity == 0)
                {
                    continue;
                }
                var childView = factory.CreateInstance(ref mainWindow, baseItem2, item.qual);
                // The factory's view must carry an EddlViewModelBase data context. These view
                // models are collected in menu order and returned to the caller.
                var childViewModel = (EddlViewModelBase)childView.DataContext;
                childViewModels.Add(childViewModel);

                targetChild.Children.Add(childView);
                if (!isPanelPlaced)
                {
                    GridForMenuItemLayout.AddChild(targetChild, rowCounter, columnCounter, 1, 1);
                    isPanelPlaced = true;
                }
            }

            return childViewModels;
        }

        /// <summary>
        /// The grid is laid out by Create; an added child view is only tracked.
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            chilidViewItems.Add(viewItem);
        }

        /// <summary>
        /// The layout keeps its view models; new ones are ignored.
        /// </summary>
        public void UpdateData(List<Fdt.Dtm.Infrastructure.IEddlBaseItem> viewModels)
        {
        }
    }
}
