/*
 * Lays out a menu's items in a grid of stacked panels, splitting at column-break and row-break
 * items. CreateInstance builds the view and runs Create to fill the grid and collect the child
 * view models. It hands that list, plus the Create method itself, to the layout view model, so the
 * view model can rebuild the layout later. Child views come from the EDDL view factory, and each
 * view's DataContext is collected as its view model.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;

    public partial class MenuItemLayoutView : UserControl, IEddlViewBase
    {
        private List<ContentControl> chilidViewItems;

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        private MenuItemLayoutView()
        {
            this.InitializeComponent();
            this.chilidViewItems = new List<ContentControl>();
        }

        public static ContentControl CreateInstance(
            IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation _menuItem, IItemBaseInformation[] _menu_item_Items)
        {
            var menuIem = new MenuItemLayoutView();
            var list = menuIem.Create(mainFrame, _menuItem, _menu_item_Items);

            ContentControl contentContol = menuIem;
            var viewModel = (MenuItemLayoutViewModel)MenuItemLayoutViewModel.CreateInstance(_menuItem);
            viewModel.Create(ref mainFrame, ref contentContol);
            viewModel.ChildItems = list;
            viewModel.CreateChildViewItems = menuIem.Create;
            contentContol.DataContext = viewModel;
            return contentContol;
        }

        /// <summary>
        /// Rebuilds the grid from scratch on every call, starting with one row and one column, and
        /// returns the view models of the children it created. Returns null when baseItem is not a
        /// menu. m is the current column and n the current row. For example, items A, column break,
        /// B, row break, C put A at row 0 column 0, B at row 0 column 1, and C at row 1 column 0.
        /// </summary>
        private List<IEddlBaseItem> Create(IWpfEddlCommunicateFunction mainWindow,
            IItemBaseInformation baseItem, IItemBaseInformation[] _menu_item_Items)
        {
            IMenu menu = baseItem as IMenu;
            if (menu == null)
            {
                return null;
            }
            var list = new List<IEddlBaseItem>();

            GridForMenuItemLayout.ColumnDefinitions.Clear();
            GridForMenuItemLayout.RowDefinitions.Clear();
            GridForMenuItemLayout.Children.Clear();
            GridForMenuItemLayout.ColumnDefinitions.Add(new ColumnDefinition());
            GridForMenuItemLayout.RowDefinitions.Add(new RowDefinition());

            var stackPanel = new StackPanel();

            var m = 0;
            var n = 0;
            var isAddPanel = false;
            var ViewFactory = ClassFactoryEddlView.CreateClassFactoryEddlView();
            foreach (var item in menu.items)
            {
                bool isCreateNewPanel;
                switch (item.qual)
                {
                    // Column qualifier: moves to the next column in the same row, adding it when
                    // the grid has none there yet; items that follow go into a new panel there.
                    case QualifierType.COLUMNBREAK_ITEM:
                        m ++;
                        if (m >= GridForMenuItemLayout.ColumnDefinitions.Count)
                        {
                            GridForMenuItemLayout.ColumnDefinitions.Add(new ColumnDefinition());
                        }
                        isCreateNewPanel = true;
                        break;
                    // A row break always adds a row and returns to column 0. Columns are shared
                    // across rows, so a later row reuses columns already added above it.
                    case QualifierType.ROWBREAK_ITEM:
                        GridForMenuItemLayout.RowDefinitions.Add(new RowDefinition());
                        n ++;
                        m = 0;
                        isCreateNewPanel = true;
                        break;
                    default:
                        isCreateNewPanel = false;
                        break;
                }
                // Break items open a fresh panel for the next cell and create no view themselves.
                if (isCreateNewPanel)
                {
                    stackPanel = new StackPanel();
                    isAddPanel = false;
                }
                else
                {
                    // Looks the item up by id in the supplied items, taking the first match. Items
                    // that are not found or have validity 0 are skipped and get no view.
                    var baseItem1 = _menu_item_Items.FirstOrDefault(i => i.id == item.id);
                    if ( baseItem1 != null && baseItem1.validity != 0)
                    {
                        var contentControl = ViewFactory.CreateInstance(ref mainWindow, baseItem1, item.qual);
                        // The cast throws unless the factory's view carries an EddlViewModelBase
                        // as DataContext; that view model is what goes into the returned list.
                        var eddlViewModelBase = (EddlViewModelBase)contentControl.DataContext;
                        list.Add(eddlViewModelBase);

                        stackPanel.Children.Add(contentControl);
                        // A panel enters the grid only with its first child, so a cell left empty
                        // by consecutive breaks or skipped items gets no panel.
                        if (!isAddPanel)
                        {
                            GridForMenuItemLayout.AddChild(stackPanel, n, m, 1, 1);
                            isAddPanel = true;
                        }
                    }
                }
            }
            return list;
        }
        public void AddChildView(ContentControl viewItem)
        {
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }

    }
}
