/*
 * Backs a touch-screen menu tree for EDDL device menus. Each node wraps one item read through the
 * main window's communication interface and loads its submenu nodes only when they are first
 * needed. A hidden wrapper node holds the real root as its only child. Children start as a shared
 * placeholder and are replaced by the asynchronous read in the Children getter, while
 * GetSyncChildren and GetChildrenNode read items one id at a time. Selecting a node walks up the
 * parent chain so the root can mark which of its direct children leads to the selection. Load
 * disposes the previous content area and rebuilds it from every item of the menu inside a read
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.Utility;
using Welbetor.Dtm.QualeNor;
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class MenuTreeViewModel : EddlViewModelBase, IEddlBaseItem, IMenuTreeNode
    {
        /// <summary>
        /// Marks the real top node. NotifySelectedMenuChanged stops climbing here even though this
        /// node still has the hidden wrapper as its Parent.
        /// </summary>
        private bool isRoot = false;
        private bool _isExpanded;
        private bool _isSelected;
        /// <summary>
        /// True on a direct child of the root when the selected node is that child or lies below
        /// it. NotifySelectedMenuChanged sets it.
        /// </summary>
        private bool _isSubchildSelected;
        private MenuTreeViewModel currentMenu;
        private MenuTreeViewModel _parent;
        /// <summary>
        /// While true, the Children getter and GetSyncChildren reload even if children were already
        /// loaded, and they pass the flag one level down after the reload.
        /// </summary>
        private bool _isNeedToRefresh;

        public string Help
        {
            get
            {
                if (this.BaseItem != null)
                {
                    return BaseItem.help;
                }
                return "";
            }
        }
        public MenuTreeViewModel()
            : base()
        {
        }

        /// <summary>
        /// Holds the shared Dummy placeholder until loaded. It becomes null when the menu has no
        /// MENU-type items, and it is replaced by the loaded nodes after a read.
        /// </summary>
        public ObservableCollection<MenuTreeViewModel> _children;
        /// <summary>
        /// Set just before Load builds its tab control, so the first SelectionChanged raised while
        /// tabs are added and selected is ignored rather than treated as a user tab switch.
        /// </summary>
        private bool IsCreateState = false;
        /// <summary>
        /// Uses the same object as both the view-model parent (for selection notification) and the
        /// tree-node parent (for breadcrumbs).
        /// </summary>
        public MenuTreeViewModel(MenuTreeViewModel parent, IItemBaseInformation item)
            : this(parent, (IMenuTreeNode)parent, item)
        {
        }
        /// <summary>
        /// Kept apart from _parent because other view models, such as button or tab menus built in
        /// Load and GetChildrenNode, can act as the breadcrumb parent while _parent only links tree
        /// nodes.
        /// </summary>
        private IMenuTreeNode _parentNode;
        private bool showArrow;
        private List<IItemBaseInformation> _breadCrumbsTreeNodes;

        /// <summary>
        /// Children start as the single Dummy placeholder. A bound tree view therefore shows the
        /// node as expandable, and the first read of Children triggers the real load.
        /// </summary>
        public MenuTreeViewModel(MenuTreeViewModel parent, IMenuTreeNode parentNode, IItemBaseInformation item)
        {
            this.BaseItem = item;
            this._parent = parent;
            this._parentNode = parentNode;
            // The placeholder is one static instance. IsDummyChildren recognises it by reference,
            // not by content.
            this._children = new ObservableCollection<MenuTreeViewModel>(new[] { Dummy });
        }

        /// <summary>
        /// Builds the hidden wrapper. Its children list holds one real root node for the same item,
        /// and this wrapper is the root's parent.
        /// </summary>
        public MenuTreeViewModel(IItemBaseInformation item, IWpfEddlCommunicateFunction mainWindow) : base()
        {
            _parent = null;
            this.MainWindow = mainWindow;
            List<MenuTreeViewModel> childlenList = new List<MenuTreeViewModel>();
            MenuTreeViewModel child = null;
            // The object initializer runs after the constructor, so isRoot is already true when
            // IsSelected is set below. That makes the selection notification stop at this child
            // instead of climbing to the wrapper.
            child = new MenuTreeViewModel(this, null, item)
            {

                isRoot = true
            };
            this.BaseItem = item;

            // The root starts expanded and selected. Selecting it only clears IsSubchildSelected
            // on its placeholder child, because the root has no loaded children yet.
            child.IsExpanded = true;

            child.IsSelected = true;

            child.MainWindow = this.MainWindow;

            // Only the root node gets MainFrame here. Nodes created by the loaders receive only
            // MainWindow.
            child.MainFrame = mainWindow;

            childlenList.Add(child);
            this._children = new ObservableCollection<MenuTreeViewModel>(childlenList);
        }

        public IWpfEddlCommunicateFunction MainWindow { get; set; }

        public string Name
        {
            get
            {
                if (this.BaseItem != null)
                {
                    return BaseItem.label;
                }
                // Shown while no item is attached, which is the case for the Dummy placeholder
                // node.
                return "loading..";
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The equality guard avoids raising a change notification when a binding writes
                // back the same value.
                if (this._isExpanded == value)
                {
                    return;
                }

                this._isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Returning early on an unchanged value also prevents a second walk up the tree
                // when the view re-asserts a selection.
                if (this._isSelected == value)
                {
                    return;
                }

                this._isSelected = value;
                this.OnPropertyChanged("IsSelected");

                // Only a new selection is reported. Deselection leaves the IsSubchildSelected
                // marks until another node is selected.
                if ( _isSelected)
                {
                    NotifySelectedMenuChanged(this);
                }
            }
        }

        public bool IsSubchildSelected
        {
            get
            {

                return _isSubchildSelected;
            }
            set
            {

                // Unlike the other flags, this raises PropertyChanged even when the value is
                // unchanged.
                _isSubchildSelected = value;
                this.OnPropertyChanged("IsSubchildSelected");
            }
        }

        /// <summary>
        /// Each level passes itself, not the original node, so the root receives the child on the
        /// selected branch. Example: root R, child A, grandchild B. Selecting B calls A with B, A
        /// calls R with A, and R sets IsSubchildSelected true on A and false on its other children.
        /// </summary>
        private void NotifySelectedMenuChanged(MenuTreeViewModel menu)
        {
            // The node that stops the climb is either the root or a node with no parent. That node
            // then updates its own direct children.
            if (Parent != null && isRoot == false)
            {
                Parent.NotifySelectedMenuChanged(this);
            }
            else if (_children != null && _children.Count > 0)
            {
                foreach (var child in _children)
                {
                    child.IsSubchildSelected = (child == menu);
                    if (child.IsSubchildSelected && child.IsSelected)
                    {
                        child.IsSelected = true;
                    }
                }
            }
        }
        public MenuTreeViewModel CurrentMenu
        {
            get
            {
                return currentMenu;
            }

            set
            {
                currentMenu = value;
                this.OnPropertyChanged("CurrentMenu");
            }
        }

        private MenuTreeViewModel Parent
        {
            get { return this._parent; }
        }


        /// <summary>
        /// True only while the children are still the unloaded placeholder. A null list, meaning a
        /// menu without submenus, counts as not dummy, so it is not reloaded unless a refresh is
        /// requested.
        /// </summary>
        public bool IsDummyChildren
        {
            get
            {
                if (_children == null)
                    return false;
                return _children.Count == 1 && _children[0] == Dummy;
            }
        }
        /// <summary>
        /// This is a plain flag with no change notification. Callers that want a reload raise
        /// PropertyChanged for Children themselves.
        /// </summary>
        public bool IsNeedToRefresh
        {
            get { return _isNeedToRefresh; }
            set
            {
                _isNeedToRefresh = value;
            }
        }

        /// <summary>
        /// This shared instance has no BaseItem, so its Name reads "loading..". Every unloaded node
        /// points at this same object.
        /// </summary>
        private static MenuTreeViewModel Dummy = new MenuTreeViewModel();

        /// <summary>
        /// The getter returns the current list at once and starts an asynchronous read when loading
        /// is needed. The new list arrives later through a Children change notification, so the
        /// first call normally returns the placeholder.
        /// </summary>
        public ObservableCollection<MenuTreeViewModel> Children

        {
            get
            {
                if (IsDummyChildren || IsNeedToRefresh)
                {
                    if (BaseItem is IMenu)
                    {
                        IMenu parentMenu = BaseItem as IMenu;
                        // Only WINDOW, METHOD, MENU and BLOCK menus expand in the tree. Any other
                        // style keeps whatever list it has, usually the placeholder.
                        if (parentMenu.style != MenuStyle.WINDOW &&
                            parentMenu.style != MenuStyle.METHOD && parentMenu.style != MenuStyle.MENU &&
                            parentMenu.style != MenuStyle.BLOCK)
                        {
                            return _children;
                        }
                        // The array is sized for all items and then trimmed to the submenus.
                        // Example: items MENU 10, VARIABLE 11, MENU 12 fill ids with 10, 12, 0;
                        // index ends at 2, and the resize leaves 10 and 12.
                        var ids = new uint[parentMenu.items.Count()];
                        int index = 0;
                        foreach (var item in parentMenu.items)
                        {

                            if (item.type == ItemType.MENU)
                            {
                                ids[index] = item.id;
                                index++;
                            }
                        }
                        if (index == 0)
                        {
                            // With no submenu items the list becomes null. IsDummyChildren is then
                            // false, so later reads return null without another request.
                            _children = null;
                            return _children;
                        }
                        Array.Resize<uint>(ref ids, index);
                        MainWindow.ReadEddlItemInformation(ids, responseItems =>
                        {
                            List<MenuTreeViewModel> createChild = new List<MenuTreeViewModel>();
                            foreach (var item in responseItems)
                            {
                                if (item is IMenu)
                                {
                                    IMenu menu = item as IMenu;
                                    // GROUP and TABLE menus are shown inside the content area
                                    // rather than as tree nodes. Items whose validity is 0 are
                                    // left out.
                                    if ((menu.style != MenuStyle.GROUP) &&
                                        (menu.style != MenuStyle.TABLE) &&
                                        (menu.validity != 0))
                                    {
                                        MenuTreeViewModel menuTree = new MenuTreeViewModel(this, item);
                                        menuTree.MainWindow = this.MainWindow;
                                        IWpfUiBaseFunction ui = this.MainWindow as IWpfUiBaseFunction;
                                        // The node's display settings, such as its expanded state,
                                        // are restored from the tree view shown as the first child
                                        // of the menu tree area, keyed by this parent's id.
                                        ViewsTouch.MenuTreeView tree = ui.MenuTreeAreaWindow.Children[0] as ViewsTouch.MenuTreeView;
                                        if (tree != null)
                                        {
                                            tree.ReStoreTreeDispSetting(menuTree, this.BaseItem.id);
                                 
                                        }
                                        createChild.Add(menuTree);
                                    }
                                }
                            }
                            _children = new ObservableCollection<MenuTreeViewModel>(createChild);
                            // IsNeedToRefresh is cleared during the notification so a binding that
                            // re-reads Children in response gets the new list instead of starting
                            // another read. The flag is then put back for the propagation below.
                            bool _isRefresh = this.IsNeedToRefresh;
                            this.IsNeedToRefresh = false;
                            this.OnPropertyChanged("Children");
                            this.IsNeedToRefresh = _isRefresh;
                            // On a refresh, each new child is flagged and announced as changed.
                            // The view then re-reads each child's Children, which repeats the
                            // reload one level down.
                            if (this.IsNeedToRefresh == true)
                            {
                                foreach (MenuTreeViewModel menu in _children)
                                {
                                    if (menu != null)
                                    {
                                        menu._isNeedToRefresh = true;
                                        menu.OnPropertyChanged("Children");
                                    }
                                }
                                this.IsNeedToRefresh = false;
                            }
                        });
                    }
                }
                return _children;

            }

        }

        /// <summary>
        /// Loads children the same way as the Children getter but reads each submenu id with a
        /// blocking call. It returns the finished list.
        /// </summary>
        public ObservableCollection<MenuTreeViewModel> GetSyncChildren()
        {
            if (IsDummyChildren || IsNeedToRefresh)
            {
                if (BaseItem is IMenu)
                {
                    IMenu parentMenu = BaseItem as IMenu;
                    // BLOCK is not among the accepted styles here, so a BLOCK menu returns its
                    // current list unchanged, unlike in the Children getter.
                    if (parentMenu.style != MenuStyle.WINDOW &&
                        parentMenu.style != MenuStyle.METHOD && parentMenu.style != MenuStyle.MENU)

                    {
                        return _children;
                    }
                    var ids = new uint[parentMenu.items.Count()];
                    int index = 0;
                    foreach (var item in parentMenu.items)
                    {

                        if (item.type == ItemType.MENU)
                        {
                            ids[index] = item.id;
                            index++;
                        }
                    }
                    if (index == 0)
                    {
                        _children = null;
                        return _children;
                    }
                    Array.Resize<uint>(ref ids, index);
                    List<MenuTreeViewModel> createChild = new List<MenuTreeViewModel>();
                    foreach (var id in ids)
                    {
                        IItemBaseInformation item;
                        // One request per submenu id. The order of children follows the order of
                        // ids in the menu.
                        MainWindow.ReadEddlItemInformation(id, out item);
                        if (item is IMenu)
                        {
                            IMenu menu = item as IMenu;
                            if ((menu.style != MenuStyle.GROUP) &&
                                (menu.style != MenuStyle.TABLE) &&
                                (menu.validity != 0))
                            {
                                MenuTreeViewModel menuTree = new MenuTreeViewModel(this, item);
                                menuTree.MainWindow = this.MainWindow;
                                createChild.Add(menuTree);
                            }

                        }
                    }
                    _children = new ObservableCollection<MenuTreeViewModel>(createChild);

                    // IsNeedToRefresh is still set while this notification is raised. It is
                    // cleared only after the children have been flagged.
                    this.OnPropertyChanged("Children");
                    if (this.IsNeedToRefresh == true)
                    {
                        foreach (MenuTreeViewModel menu in _children)
                        {
                            if (menu != null)
                            {
                                menu._isNeedToRefresh = true;
                                menu.OnPropertyChanged("Children");
                            }
                        }
                        this.IsNeedToRefresh = false;
                    }

                }

            }
            return _children;
        }




        #region IEddlBaseItem インターフェース メンバ

        void IEddlBaseItem.Create(ref IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            throw new NotImplementedException();
        }

        #endregion
        /// <summary>
        /// Every node shares the single adaptor instance, so Load on any node resets the same
        /// executor.
        /// </summary>
        public EddlCommunicateFunctionAdaptor MainWindowAdaptor
        {
            get
            {
                return EddlCommunicateFunctionAdaptor.Instance;
            }
        }

        public override bool Load()
        {
            // An empty tab name selects no tab by label, so the stored tab index or the first tab
            // is used.
            return Load("");
        }

        /// <summary>
        /// Rebuilds the content area for this node's item. It returns true once the item read has
        /// been requested, before the views exist; it returns false only when MainWindow is not
        /// set.
        /// </summary>
        public bool Load(string tabMenuName)
        {
            bool bSameEddlItem = false;
            IWpfEddlCommunicateFunction mainWindow = MainWindow as IWpfEddlCommunicateFunction;

            if (mainWindow == null)
            {
                return false;
            }
            // Pending work is stopped and communication is cancelled before the executor restarts.
            // Reads still queued for the previous content then do not run against the new views.
            MainWindowAdaptor.Communication = mainWindow;
            MainWindowAdaptor.StopExecutor();
            mainWindow.CancelCommunication();
            MainWindowAdaptor.StartExcuter();

            IWpfUiBaseFunction MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;

            if (MenuAreaWindow != null && BaseItem != null && MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
            {
                uint currentId = ((EddlViewModelBase)MenuAreaWindow.CurrentEddlItem).BaseItem.id;
                // Re-selecting the item already shown, or loading when the tree area was not the
                // source of the change, counts as the same item. Its stored values and tab index
                // are then kept for restoring.
                if (BaseItem.id == currentId || !MenuAreaWindow.IsMenuTreeAreaWindowOperated)
                {
                    bSameEddlItem = true;
                }
                else
                {
                    // A different item starts on the first tab with no stored values.
                    MenuAreaWindow.SelectedTabControlIndex = 0;
                    MenuAreaWindow.ClearStoredItems();
                }
            }

            // Old views are disposed before they are removed, and so are the child views of
            // existing tabs, so they release their resources before the area is rebuilt.
            foreach (var child in MenuAreaWindow.MenuAreaWindow.Children)
            {
                IDisposable dis = child as IDisposable;
                if (dis != null)
                {
                    dis.Dispose();
                }
            }
            MenuAreaWindow.MenuAreaWindow.Children.Clear();
            foreach (var item in MenuAreaWindow.MenuAreaTabWindow.Items)
            {
                ViewsTouch.MenuAreaView view = item as ViewsTouch.MenuAreaView;
                if (view != null)
                {
                    IDisposable dis = view.ChildView as IDisposable;
                    if (dis != null)
                    {
                        dis.Dispose();
                        view.ChildView = null;
                    }
                }
            }

            Views.Factory.IEddlViewFactory classFactoryEddlView = ViewsTouch.ClassFactoryEddlView.CreateClassFactoryEddlView();

            if (BaseItem is IMenu)
            {
                ViewModelTouch.MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
                StackPanel MenuArea = null;
                TabItem menuAreaTabItem = null;

                ViewsTouch.MenuAreaView view = new ViewsTouch.MenuAreaView();
                view.DataContext = menuAreaViewModel;
                MenuArea = view.MenuArea;
                menuAreaTabItem = view;

                IMenu eddlItem = BaseItem as IMenu;

                TabControl tabControl = new TabControl();
                tabControl.IsManipulationEnabled = true;
                TabControlUtility.AddTouchChangeBehavior(tabControl);

                // Adding tabs and setting SelectedIndex below raise SelectionChanged. This flag
                // makes the handler skip the first such event.
                IsCreateState = true;
                tabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(tabControl_SelectionChanged);
                tabControl.Foreground = System.Windows.Media.Brushes.Black;
                // All items are read, not only submenus, because the content area shows variables,
                // methods and other items too.
                var ids = new uint[eddlItem.items.Count()];
                int index = 0;
                foreach (var item in eddlItem.items)
                {
                    ids[index] = item.id;
                    index++;
                }
                // responseItems is indexed in parallel with eddlItem.items, so position i in the
                // response belongs to menu entry i.
                mainWindow.ReadEddlItemInformation(ids, responseItems =>
                {
                    List<IEddlBaseItem> childrenLst = new List<IEddlBaseItem>();
                    int selectedIndex = -1;
                    // A menu with layout keywords is built as one layout view from all the items.
                    // The per-item handling below is then skipped.
                    if (eddlItem.HasLayoutKeywords())
                    {
                        ContentControl result = classFactoryEddlView.CreateLayoutViewInstance(ref mainWindow, eddlItem, responseItems);
                        if (result != null)
                        {
                            IEddlBaseItem model = result.DataContext as IEddlBaseItem;
                            model.Load();
                            MenuArea.Children.Add(result);
                            childrenLst.Add(model);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < responseItems.Count(); i++)
                        {
                            IItemBaseInformation item = responseItems[i];
                            if (item != null)
                            {
                                // A qualifier of 128 marks an entry whose label and help come from
                                // the menu entry's own strings. The item is then forced valid so
                                // it is never skipped.
                                if ((int)eddlItem.items[i].qual == 128)
                                {

                                    item.label = eddlItem.items[i].user_string.Trim();
                                    item.help = eddlItem.items[i].user_help;
                                    item.validity = 1;
                                }
                                else
                                {
                                    if (item.validity == 0)
                                    {
                                        continue;
                                    }
                                    // A matching id means the response belongs to this entry. A
                                    // mismatch resets the entry's qualifier to 0, so the view
                                    // factory builds it without qualifier options.
                                    if (eddlItem.items[i].id == item.id)
                                    {
                                        if (item.type == ItemType.VARIABLE )
                                        {
                                            if (eddlItem.items[i].user_string != "")
                                            {
                                                // A user string with a bracketed index keeps the
                                                // item's own label. Example: "PV" replaces the
                                                // label, while "Value[2]" does not match and leaves
                                                // it unchanged.
                                                if (System.Text.RegularExpressions.Regex.IsMatch(eddlItem.items[i].user_string, ".*\\[[0-9]+\\].*") == false)
                                                {
                                                    item.label = eddlItem.items[i].user_string.Trim();
                                                    item.help = eddlItem.items[i].user_help;
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        eddlItem.items[i].qual = 0;

                                    }
                                }
                                // The qualifier steers how the factory builds the view. The
                                // factory can return null, and such entries are left out entirely.
                                ContentControl result = classFactoryEddlView.CreateInstance(ref mainWindow, item, eddlItem.items[i].qual);
                                if (result != null)
                                {

                                    EddlViewModelBase model = result.DataContext as EddlViewModelBase;
                                    // Models that take part in breadcrumbs get this node as their
                                    // parent, so the breadcrumb path continues up into the tree.
                                    if (model is IMenuTreeNode)
                                    {
                                        (model as IMenuTreeNode).ParentNode = this;
                                    }
                                    // Button menus are not loaded here, so their content is read
                                    // only when they are opened.
                                    if (!(result is ViewsTouch.EddlButtonMenuView))
                                    {
                                        model.Load();
                                    }
                                    if (item.type == ItemType.MENU && ((IMenu)item).style == MenuStyle.TABLE)
                                    {
                                        // Listed symbol names are skipped after loading. Their
                                        // view is neither shown nor added to the view-model list.
                                        if (ClassFactoryEddlView.exceptionMenuList.Contains(item.sym_name))
                                        {
                                            continue;
                                        }
                                        if (item.label == tabMenuName)
                                        {
                                            // The tab's position is the count before it is added.
                                            // The first tab whose label equals tabMenuName is the
                                            // one selected later.
                                            selectedIndex = tabControl.Items.Count;
                                        }

                                        ViewsTouch.EddlTabPageMenuView tabItem = result as ViewsTouch.EddlTabPageMenuView;

                                        tabControl.Items.Add(tabItem);

                                    }
                                    else
                                    {
                                        MenuArea.Children.Add(result);
                                    }
                                    childrenLst.Add(model);
                                }
                            }

                        }
                    }
                    // Stored values can be restored only once the view models are assigned.
                    menuAreaViewModel.ViewModels = childrenLst;
                    if (bSameEddlItem)
                    {
                        menuAreaViewModel.StoreItems(MenuAreaWindow.StoredItems);
                    }
                    if (tabControl.Items.Count > 0)
                    {
                        if (bSameEddlItem)
                        {
                            // For the same item, the requested tab wins. Otherwise the remembered
                            // tab index is used, and the data is uploaded again for the tab now
                            // shown.
                            tabControl.SelectedIndex = selectedIndex != -1 ? selectedIndex : MenuAreaWindow.SelectedTabControlIndex;
                            ((IEddlBaseItem)mainWindow).Upload(true);
                        }
                        else
                        {
                            tabControl.SelectedIndex = selectedIndex != -1 ? selectedIndex : 0;
                        }
                        TabItem TabItemFocused = tabControl.SelectedItem as ViewsTouch.EddlTabPageMenuView;
                        if (TabItemFocused != null)
                        {

                            EddlMenuViewModelBase menuViewModel = TabItemFocused.DataContext as EddlMenuViewModelBase;
                            if (menuViewModel != null)
                            {
                                menuViewModel.IsFocus = true;
                            }
                        }
                        // The tab control is placed above any stack-panel views that were added
                        // while the items were processed.
                        MenuArea.Children.Insert(0, tabControl);
                    }

                    menuAreaTabItem.IsSelected = true;
                    MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;
                    // The tab window holds a single content tab. The old one is removed before the
                    // new one is added.
                    if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= 1)
                    {
                        MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
                    }
                    MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);
                    MenuAreaWindow.LocatedKeyWordParameter(false);
                    ((IEddlBaseItem)mainWindow).Upload(true);
                });
            }

            return true;

        }





        /// <summary>
        /// Replaces the content tab window with a device status panel built from the device
        /// information. It returns false if any step throws.
        /// </summary>
        public bool CreateDashBoard()
        {


            string devRev = "";
            string flgDev = "";
            string DeviceVariable = "";
            string cmdNum = "";
            string productName = "";
            string runMode = "";

            IWpfEddlCommunicateFunction mainWindow = MainWindow as IWpfEddlCommunicateFunction;
            try
            {
                mainWindow.ReadDeviceInformation(out devRev, out flgDev, out DeviceVariable, out cmdNum, out productName, out runMode);
                QualeNor.DeviceStatusView device = new DeviceStatusView(ref mainWindow, devRev, DeviceVariable, cmdNum);
                // UseDragonX is switched off before the panel is shown.
                device.UseDragonX = false;
                ViewsTouch.MenuAreaView menuTabItem = null;
                ViewModelTouch.MenuAreaViewModel menuAreaViewModel = null;


                menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
                menuTabItem = new ViewsTouch.MenuAreaView();

                menuTabItem.DataContext = menuAreaViewModel;
                menuTabItem.MenuArea.Children.Add(device);
                menuTabItem.IsSelected = true;

                IWpfUiBaseFunction MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;

                // All content tabs are cleared, unlike Load, which replaces only the first one.
                MenuAreaWindow.MenuAreaTabWindow.Items.Clear();
                MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuTabItem);



                (device.DataContext as DeviceStatusViewModel).IsFocus = true;

            }
            catch (Exception e)
            {
                return false;
            }
            return true;

        }


        #region IEddlBaseItem インターフェース メンバ

        bool IEddlBaseItem.Download()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Forwards to the main window's upload and always asks for all parameters, whatever value
        /// all_parameter has.
        /// </summary>
        bool IEddlBaseItem.Upload(bool all_parameter)
        {
            IEddlBaseItem comm = this.MainWindow as IEddlBaseItem;
            return comm.Upload(true);
        }

        Dictionary<string, byte[]> IEddlBaseItem.DownloadItem
        {
            get { throw new NotImplementedException(); }
        }

        #endregion


        #region IEddlBaseItem Member
        /// <summary>
        /// Reloads the submenus of every loaded child. Unloaded children and a null list are left
        /// alone.
        /// </summary>
        public override bool Refresh()
        {
            if (!IsDummyChildren && this._children != null)
            {
                foreach (MenuTreeViewModel menu in this._children)
                {
                    if (menu != null)
                    {
                        menu._isNeedToRefresh = true;
                        menu.OnPropertyChanged("Children");
                        // Reading the getter starts the reload even when no view is bound to that
                        // child's Children.
                        var dummy = menu.Children;
                    }
                }
            }
            return true;
        }

        #endregion

        private void tabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that also bubbles up from nested selectors such
            // as list boxes inside tab pages. Only events raised by this tab control itself are
            // handled.
            if (sender is TabControl && e.Source is TabControl)
            {
                if (IsCreateState)
                {
                    IsCreateState = false;
                    return;
                }
                TabControl tabControl = sender as TabControl;
                IWpfUiBaseFunction ui = this.MainWindow as IWpfUiBaseFunction;
                if (ui != null)
                {
                    // The index is stored before the negative check, so clearing the selection is
                    // remembered as well.
                    ui.SelectedTabControlIndex = tabControl.SelectedIndex;

                    if (tabControl.SelectedIndex < 0)
                    {
                        return;
                    }
                    ui.ClearStoredItems();
                    // Focus moves from every tab page to the newly selected one, so only that
                    // page's view model is active.
                    foreach (ViewsTouch.EddlTabPageMenuView item in (sender as TabControl).Items)
                    {
                        if (item != null)
                        {
                            EddlMenuViewModelBase childmenuViewModel = item.DataContext as EddlMenuViewModelBase;
                            if (childmenuViewModel != null)
                            {
                                childmenuViewModel.IsFocus = false;
                            }
                        }

                    }

                    try
                    {

                        EddlMenuViewModelBase menuViewModel = (((TabControl)sender).Items[tabControl.SelectedIndex] as ViewsTouch.EddlTabPageMenuView).DataContext as EddlMenuViewModelBase;
                        menuViewModel.IsFocus = true;
                        // The stored list is cleared off the UI thread. The upload runs in the
                        // completion callback, so it starts after the clearing finishes.
                        Task.Factory.StartNew(() =>
                        {
                            this.MainWindow.ClearStoredList(() =>
                            {
                                try
                                {
                                    ((IEddlBaseItem)this.MainWindow).Upload(true);
                                }
                                catch (Exception ex)
                                {

                                }
                            });
                        });
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Searches depth-first through the children that are already loaded, matching on
        /// BaseItem.id, and never triggers a load. The item passed in is expected to be an
        /// EddlViewModelBase with a BaseItem.
        /// </summary>
        public bool IsExist(IEddlBaseItem item)
        {
            bool result = false;

            if (item == null)
            {
                return result;
            }

            if (this._children != null)
            {
                foreach (var child in this._children)
                {
                    if (child.BaseItem != null)
                    {
                        EddlViewModelBase eddlItem = item as EddlViewModelBase;

                        if (child.BaseItem.id == eddlItem.BaseItem.id)
                        {
                            result = true;
                            break;
                        }
                    }
                    // When the id does not match, the search goes into that child's subtree, and
                    // the result of that search replaces the current one.
                    result = child.IsExist(item);
                    if (result)
                    {
                        break;
                    }
                }

            }
            return result;
        }

        public string BreadCrumbsLabel
        {
            get { return Name; }
        }

        public IMenuTreeNode ParentNode
        {
            get
            {
                return this._parentNode;
            }
            set
            {
                this._parentNode = value;
            }
        }

        public string NodeName
        {
            get { return Name; }
        }

        public IItemBaseInformation NodeItem
        {
            get { return BaseItem; }
        }

        public bool ShowArrow
        {
            get
            {
                return this.showArrow;
            }
            set
            {
                this.showArrow = value;
            }
        }


        /// <summary>
        /// Returns the path from the top ancestor down to this node, built by following ParentNode.
        /// Example: R, then A, then this node B gives R, A, B. Ancestors are marked to show an
        /// arrow and this last node is not.
        /// </summary>
        public List<IItemBaseInformation> GetBreadCrumbsTreeNodes()
        {
            if (this._breadCrumbsTreeNodes == null)
            {
                this._breadCrumbsTreeNodes = new List<IItemBaseInformation>();
            }


            // The same list instance is reused and cleared on each call, so a list returned
            // earlier changes as well.
            this._breadCrumbsTreeNodes.Clear();

            this.ShowArrow = false;
            this._breadCrumbsTreeNodes.Add(this.NodeItem);

            IMenuTreeNode current = this.ParentNode;
            while (current != null)
            {
                current.ShowArrow = true;

                this._breadCrumbsTreeNodes.Insert(0, current.NodeItem);

                current = current.ParentNode;
            }
            return this._breadCrumbsTreeNodes;
        }

        /// <summary>
        /// Marks this node selected and makes it the current item of the main frame, then refreshes
        /// the frame. The frame is taken from MainFrame, which is set only on the root node in this
        /// class.
        /// </summary>
        public bool SelectNode(string tabMenu = "")
        {
            IsSelected = true;

            IWpfUiBaseFunction ui = this.MainFrame as IWpfUiBaseFunction;
            if (ui != null)
            {
                ui.CurrentEddlItem = this;
                (ui as IEddlBaseItem).Refresh();

            }
            return true;
        }

        /// <summary>
        /// Holds the result of the last GetChildrenNode call. Paths that build nothing return this
        /// previous list, or null on the first call.
        /// </summary>
        private IList<IMenuTreeNode> childrenNode;

        /// <summary>
        /// Builds breadcrumb child nodes by reading each submenu id with a blocking call. GROUP and
        /// TABLE menus are accepted here too, and each child gets a view model that matches its
        /// style.
        /// </summary>
        public IList<IMenuTreeNode> GetChildrenNode()
        {
            if (BaseItem is IMenu)
            {
                IMenu parentMenu = BaseItem as IMenu;
                if (parentMenu.style != MenuStyle.WINDOW &&
                    parentMenu.style != MenuStyle.METHOD && parentMenu.style != MenuStyle.MENU &&
                    parentMenu.style != MenuStyle.GROUP && parentMenu.style != MenuStyle.TABLE &&
                    parentMenu.style != MenuStyle.BLOCK)

                {
                    // Menus of other styles, and menus with no submenu items, return null without
                    // changing the stored list.
                    return null;
                }
                var ids = new uint[parentMenu.items.Count()];
                int index = 0;
                foreach (var item in parentMenu.items)
                {

                    if (item.type == ItemType.MENU)
                    {
                        ids[index] = item.id;
                        index++;
                    }
                }
                if (index == 0)
                {
                    return null;
                }
                Array.Resize<uint>(ref ids, index);
                List<IMenuTreeNode> childrenLocal = new List<IMenuTreeNode>();
                foreach (var id in ids)
                {
                    IItemBaseInformation item;
                    MainWindow.ReadEddlItemInformation(id, out item);
                    if (item is IMenu)
                    {
                        IMenu menu = item as IMenu;
                        // Only the validity flag filters here. GROUP and TABLE menus become
                        // group-box and tab-page nodes, and every other style becomes a button
                        // node.
                        if (menu.validity != 0)
                        {
                            IMenuTreeNode node = null;
                            if (menu.style == MenuStyle.GROUP)
                            {
                                node = ViewsTouch.EddlGroupBoxMenuView.CreateInstance(this.MainFrame, item).DataContext as IMenuTreeNode;
                            }
                            else if (menu.style == MenuStyle.TABLE)
                            {
                                node = ViewsTouch.EddlTabPageMenuView.CreateInstance(this.MainFrame, item).DataContext as IMenuTreeNode;
                            }
                            else
                            {
                                node = ViewsTouch.EddlButtonMenuView.CreateInstance(this.MainFrame, item).DataContext as IMenuTreeNode;
                            }
                            node.ParentNode = this;
                            childrenLocal.Add(node);
                        }

                    }

                }
                this.childrenNode = childrenLocal;

            }
            else if (BaseItem is IEditDisplay)
            {
                IEditDisplay edit = BaseItem as IEditDisplay;
                IItemBaseInformation item;
                // An edit display gets one button node. That node is built from the freshly read
                // item, while the validity test uses the node's own BaseItem.
                MainWindow.ReadEddlItemInformation(edit.id, out item);
                if (edit.validity != 0)
                {
                    IMenuTreeNode node = ViewsTouch.EddlButtonEditDisplayView.CreateInstance(this.MainFrame, item).DataContext as EddlButtonEditDisplayViewModel;
                    node.ParentNode = this;
                    this.childrenNode = new List<IMenuTreeNode>() { node };
                }
            }
            return childrenNode;
        }



    }

}
