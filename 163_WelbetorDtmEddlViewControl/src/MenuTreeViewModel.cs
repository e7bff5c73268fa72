/*
 * Builds the menu navigation tree, whose nodes load their child menus only when first read, and
 * fills the menu area when a node is loaded. Reading Children on a node that still holds the
 * shared Dummy sentinel (or is flagged for refresh) asks the main window for the child menu ids.
 * The callback then swaps in real nodes and raises a change notification. Load disposes the views
 * currently shown and builds a view for each menu entry through the class factory. PAGE menus go
 * into a TabControl and everything else into the menu area, and then the tab content is replaced
 * and an upload is requested. Tab switches save the selected index on the main window, set the
 * focus to that page and start a fresh upload. IsCreateState lets the first selection event after
 * Load pass without action.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Tree node for one menu item. Children are created lazily, and Load fills the menu area for
    /// this node's menu.
    /// </summary>
    public class MenuTreeViewModel : EddlViewModelBase, IEddlBaseItem
    {
        #region Fields
        /// <summary>
        /// Shared sentinel. When it is a node's only child, that node's children have not been
        /// loaded yet.
        /// </summary>
        static MenuTreeViewModel Dummy = new MenuTreeViewModel();

        private bool _isExpanded;
        private bool _isSelected;
        private MenuTreeViewModel _parent;
        /// <summary>
        /// When set, the Children getter queries again even after children have loaded. The load
        /// callback clears it.
        /// </summary>
        private bool _isNeedToRefresh = false;

        #endregion Fields
        /// <summary>
        /// Three states: Dummy only means not loaded yet, null means the menu has no child menus,
        /// and anything else is the loaded child nodes.
        /// </summary>
        public ObservableCollection<MenuTreeViewModel> _children;
        /// <summary>
        /// Set in Load before the SelectionChanged handler is attached. The handler ignores the
        /// first event and clears the flag, so the initial tab selection does not start a second
        /// upload.
        /// </summary>
        private bool IsCreateState = false;

        #region Properties
        public string Help
        {
            get
            {
                // With no item, such as the Dummy and root nodes, the help text is empty.
                if (BaseItem != null)
                {
                    return BaseItem.help;
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion Properties


        #region Constructors
        /// <summary>
        /// Used only for the Dummy sentinel, so it has no item and null children.
        /// </summary>
        public MenuTreeViewModel()
        {
        }

        /// <summary>
        /// Child node that starts with the Dummy placeholder, so its first Children read triggers a
        /// load. MainWindow is not set here, and callers assign it afterwards.
        /// </summary>
        public MenuTreeViewModel(MenuTreeViewModel parent, IItemBaseInformation item)
        {
            this.BaseItem = item;
            this._parent = parent;
            _children = new ObservableCollection<MenuTreeViewModel>(new[] { Dummy });
        }
        
        /// <summary>
        /// Root node with no item of its own. Its single child wraps the given item, starts
        /// expanded and selected, and shares the main window.
        /// </summary>
        public MenuTreeViewModel(IItemBaseInformation item, IWpfEddlCommunicateFunction mainWindow)
        {
            _parent = null;
            this.MainWindow = mainWindow;
            List<MenuTreeViewModel> menutree = new List<MenuTreeViewModel>();
            MenuTreeViewModel vm = new MenuTreeViewModel(this, item);
            vm.IsExpanded = true;
            vm.IsSelected = true;
            vm.MainWindow = this.MainWindow;
            vm.MainFrame = mainWindow;
            menutree.Add(vm);
            _children = new ObservableCollection<MenuTreeViewModel>(menutree);
        }

        #endregion Constructors

        #region Members
        public IWpfEddlCommunicateFunction MainWindow { get; set; }
        #endregion Members

        #region Properties

        public string Name
        {
            get
            {
                // Nodes without an item show the placeholder text "loading..".
                if (BaseItem != null)
                {
                    return BaseItem.label;
                }
                else
                {
                    return ("loading..");
                }
            }
        }


        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Notifies only on a real change, which keeps bound controls from looping when
                // they write the value back.
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        private MenuTreeViewModel Parent
        {
            get { return _parent; }
        }

        public bool IsDummyChildren
        {
            get
            {
                if (_children == null) return false;
                // Checks by reference, so only the shared instance counts as the placeholder. Null
                // children give false.
                return _children.Count == 1 && _children[0] == Dummy;
            }
        }

        public bool IsNeedToRefresh
        {
            get { return _isNeedToRefresh; }
            set { _isNeedToRefresh = value; }
        }

        /// <summary>
        /// Returns the current collection immediately. A reload only starts the request, and the
        /// new children arrive later through the callback and the Children change notification.
        /// Items that are not menus, and menus of other styles, keep whatever collection they have.
        /// </summary>
        public ObservableCollection<MenuTreeViewModel> Children
        {
            get
            {
                if (IsDummyChildren || IsNeedToRefresh)
                {
                    // Check if this is menu
                    if (BaseItem is IMenu)
                    {
                        var baseItem = BaseItem as IMenu;
                        // Menu, Dialog, Window は下位の Menu を表示する
                        if (baseItem.style.Equals(MenuStyle.MENU)
                            || baseItem.style.Equals(MenuStyle.DIALOG)
                            || baseItem.style.Equals(MenuStyle.WINDOW))
                        {
                            // ItemType.MENUのみリストする
                            // まずは値配列をカウント
                            uint[] blockIds = new uint[baseItem.items.Count()];
                            int index = 0;
                            foreach (var eddlItemInfo in baseItem.items)
                            {
                                if (eddlItemInfo.type == ItemType.MENU)
                                {
                                    blockIds[index] = eddlItemInfo.id;
                                    index++;
                                }
                            }
                            // MENU Item がない -> childreを削除して終了
                            if (index == 0)
                            {
                                // Once set to null, IsDummyChildren is false, so later reads
                                // return null without querying again unless IsNeedToRefresh is
                                // set.
                                _children = null;
                                return null;
                            }
                            // 要素数を用意する
                            Array.Resize(ref blockIds, index);
                            MainWindow.ReadEddlItemInformation(blockIds, (responseItems) =>
                            {
                                List<MenuTreeViewModel> children = new List<MenuTreeViewModel>();
                                foreach (var responseItem in responseItems)
                                {
                                    if (responseItem is IMenu)
                                    {
                                        var childannel = responseItem as IMenu;
                                        // GROUP and PAGE menus are left out of the tree, and so
                                        // are items whose validity is zero.
                                        if (childannel.style != MenuStyle.GROUP && childannel.style != MenuStyle.PAGE)
                                        {
                                            if (responseItem.validity != 0)
                                            {
                                                var vm = new MenuTreeViewModel(this, responseItem);
                                                vm.MainWindow = this.MainWindow;
                                                // The new node and this node's id are passed to the
                                                // tree view's ReStoreTreeDispSetting. This is
                                                // skipped when the first child of the tree area is
                                                // not a MenuTreeView.
                                                var mainframe = MainWindow as IWpfUiBaseFunction;
                                                var tabItemInMainWindow = mainframe.MenuTreeAreaWindow.Children[0] as MenuTreeView;
                                                if (tabItemInMainWindow != null)
                                                {
                                                    tabItemInMainWindow.ReStoreTreeDispSetting(vm, this.BaseItem.id);
                                                }
                                                children.Add(vm);
                                            }
                                        }
                                    }
                                }
                                _children = new ObservableCollection<MenuTreeViewModel>(children);
                                // The notification makes bound controls read Children again. The
                                // placeholder is gone by then, so they receive these nodes without
                                // a new query.
                                this.OnPropertyChanged("Children");
                                // A refresh spreads one level per load: each new child is flagged
                                // and notified, so it queries again when its Children is next
                                // read. Then this node's flag is cleared.
                                if (IsNeedToRefresh)
                                {
                                    foreach (MenuTreeViewModel menuChild in _children)
                                    {
                                        if (menuChild != null)
                                        {
                                            menuChild._isNeedToRefresh = true;
                                            menuChild.OnPropertyChanged("Children");
                                        }
                                    }

                                    IsNeedToRefresh = false;
                                }
                            });

                        }
                    }
                }
                return _children;
            }
        }
        #endregion Properties

        #region Create
        void IEddlBaseItem.Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            throw new NotImplementedException();
        }
        #endregion Create

        #region Load
        /// <summary>
        /// Returns false when MainWindow is not set, and otherwise true, including while the item
        /// read is still pending. Communication in progress is cancelled before the views are
        /// rebuilt.
        /// </summary>
        public override bool Load()
        {
            bool bSameEddlItem = false;
            IWpfEddlCommunicateFunction mainFrame = this.MainWindow;
            if (mainFrame == null)
            {
                return false;
            }
            mainFrame.CancelCommunication();

            var MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;
            if (MenuAreaWindow != null && this.BaseItem != null)
            {
                // Reloading the item that is already shown keeps the saved tab index. Switching to
                // another item resets it to 0.
                if (MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
                {
                    var iid = ((EddlViewModelBase)MenuAreaWindow.CurrentEddlItem).BaseItem.id;
                    if (this.BaseItem.id == iid)
                    {
                        bSameEddlItem = true;
                    }
                    else
                    {
                        MenuAreaWindow.SelectedTabControlIndex = 0;
                    }
                }
            }
            // Gridを完全に破棄してから新たにメニュー表示を行う。
            foreach (var child in MenuAreaWindow.MenuAreaWindow.Children)
            {
                var disp = child as IDisposable;
                if (disp != null)
                {
                    disp.Dispose();
                }
            }
            // Every disposable child has been disposed, and now the menu area is emptied before
            // new views are added.
            MenuAreaWindow.MenuAreaWindow.Children.Clear();
            // Existing tabs keep their MenuAreaView, but each disposable ChildView is disposed and
            // detached.
            foreach (var child in MenuAreaWindow.MenuAreaTabWindow.Items)
            {
                var cld = child as MenuAreaView;
                if (cld != null)
                {
                    var disp = cld.ChildView as IDisposable;
                    if (disp != null)
                    {
                        disp.Dispose();
                        cld.ChildView = null;
                    }
                }
            }

            var classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();

            if (BaseItem is IMenu)
            {
                // TabItem にアウトラインの枠をつける
                MenuAreaView menuAreaTabItem = new MenuAreaView();
                // EDDL View
                MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainFrame);
                // Set Model
                menuAreaTabItem.DataContext = menuAreaViewModel;
                var eddlItem = BaseItem as IMenu;
                // TabControl
                TabControl tabControl = new TabControl();
                // Must be set before the handler is attached and before the first SelectedIndex
                // assignment, so that assignment's event is the one ignored.
                this.IsCreateState = true;
                tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);

                tabControl.Background = null;
                tabControl.Foreground = Brushes.Black;

                // DashBoard
                if (eddlItem.id == 1000)
                {
                    // The dashboard menu skips the item read. The view model and TabControl
                    // created above are not used on this path.
                    return CreateDashBoard();
                }


                // Menu Id を渡して、アイテムを取得
                uint[] menu_item_ids = new uint[eddlItem.items.Count()];
                // Ids are collected in entry order. The callback matches responses back to entries
                // by id.
                int i = 0;
                foreach (var menu_item in eddlItem.items)
                {
                    menu_item_ids[i] = menu_item.id;
                    i++;
                }

                mainFrame.ReadEddlItemInformation(menu_item_ids, (responseItems) =>
                {
                    List<IEddlBaseItem> eddlViewModelItems = new List<IEddlBaseItem>();

                    foreach (var responseItem in responseItems)
                    {
                        // Check response
                        if (responseItem == null)
                        {
                            continue;
                        }
                        // Validity must be DDOD_PKT_VROD_VALID
                        if (responseItem.validity == 0)
                        {
                            continue;
                        }

                        // Finds the menu entry matching the response in order to pass its
                        // qualifier. When no entry matches, the qualifier stays NONE.
                        var menu_item = new MENU_ITEM();
                        foreach (var mi in eddlItem.items)
                        {
                            if (mi.id == responseItem.id)
                            {
                                menu_item = mi;
                                break;
                            }
                            else
                            {
                                menu_item.qual = QualifierType.NONE;
                            }
                        }

                        // The factory can return null, and those items get neither a view nor a
                        // view model.
                        var eddlView = classFactoryEddlView.CreateInstance(ref mainFrame, responseItem, menu_item.qual);
                        if (eddlView != null) {
                            EddlViewModelBase vm = (EddlViewModelBase)eddlView.DataContext;

                            // Button menu views are created without calling Load.
                            if (!(eddlView is EddlButtonMenuView))
                            {
                                vm.Load();
                            }

                            //Menuは制御オブジェクトを生成しない
                            //Menuメニューのときは表示オブジェクトを入れ替えた状態で追加する
                            if (responseItem.type == ItemType.MENU &&
                                ((IMenu)responseItem).style == MenuStyle.PAGE)
                            {
                                // PAGE menus on the factory's exception list get no tab and no
                                // view model, although their Load has already run.
                                if (ClassFactoryEddlView.exceptionMenuList.Contains(responseItem.sym_name)){
                                    continue;
                                }
                                var tabPage = eddlView as EddlTabPageMenuView;
                                tabControl.Items.Add(tabPage); //TabContolItemに追加
                            }
                            else
                            {
                                menuAreaTabItem.MenuArea.Children.Add(eddlView);
                            }

                            // Both page and non-page items are added, so MenuAreaViewModel.Upload
                            // reaches every page and reads the focused one.
                            eddlViewModelItems.Add((IEddlBaseItem)vm);
                        }
                    }
                    menuAreaViewModel.ViewModels = eddlViewModelItems;
                    // Only when pages exist: the saved index is used for the same item and the
                    // first tab otherwise. The selected page gets IsFocus so that only its page is
                    // uploaded.
                    if (tabControl.Items.Count > 0)
                    {
                        // 同じ項目だったらTabControlのIndexを保存しておいたものに従う
                        if (bSameEddlItem)
                        {
                            tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                            ((IEddlBaseItem)mainFrame).Upload(true);
                        }
                        else
                        {
                            tabControl.SelectedIndex = 0;
                        }
                        // Selectされたアイテムメニューをフォーカスする
                        var tab = tabControl.SelectedItem as EddlTabPageMenuView;
                        if (tab != null)
                        {
                            var vm = (tab.DataContext as EddlMenuViewModelBase);
                            if (vm != null)
                            {
                                vm.IsFocus = true;
                            }
                        }
                        // The tab strip is inserted above the other views in the menu area.
                        menuAreaTabItem.MenuArea.Children.Insert(0, tabControl);
                    }

                    // タブ表示用のタブを View 表示
                    menuAreaTabItem.IsSelected = true;
                    //MainWindowのGUI取得
                    MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;

                    // The first existing tab is replaced by the new one rather than having a tab
                    // added next to it.
                    if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= 1)
                    {
                        MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0); //一時的な実装。Dashbord以外のDatagridが存在しないためエラーになる。
                    }
                    MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);
                    ((IEddlBaseItem)mainFrame).Upload(true);
                });
            }

            return true;
        }

        /// <summary>
        /// Reads the device information and shows a DeviceStatusView as the only tab. Only the
        /// device type, sdevice_revision and EDDL revision are passed to it. Any exception on the
        /// way returns false.
        /// </summary>
        public bool CreateDashBoard()
        {
            string device_type = "";
            string device_revision = "";
            string sdevice_revision = "";
            string eddl_revision = "";
            string fm_major = "";
            string fm_minor = "";
            var currentMainWindow = this.MainWindow;
            try
            {
                currentMainWindow.ReadDeviceInformation(out device_type, out device_revision, out sdevice_revision, out eddl_revision, out fm_major, out fm_minor);
                DeviceStatusView deviceStatusview = new DeviceStatusView(ref currentMainWindow, device_type, sdevice_revision, eddl_revision);
                deviceStatusview.UseDragonX = false;

                MenuAreaView menuAreaTabItem = new MenuAreaView();
                // EDDL View
                MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref currentMainWindow);
                // Set Model
                menuAreaTabItem.DataContext = menuAreaViewModel;
                menuAreaTabItem.MenuArea.Children.Add(deviceStatusview);
                menuAreaTabItem.IsSelected = true;

                var dashBoardMainWindow = this.MainWindow as IWpfUiBaseFunction;
                dashBoardMainWindow.MenuAreaTabWindow.Items.Clear();
                dashBoardMainWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #endregion Load


        bool IEddlBaseItem.Download()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ignores all_parameter and asks the main window for a full upload.
        /// </summary>
        bool IEddlBaseItem.Upload(bool all_parameter)
        {
            // MenuTreeView -> 下位Variable の表示 -> Variable(EDD Item)が表示されときのみ読み込む
            // したがって Global の制御構文は必要ない
            var mainframe = this.MainWindow as IEddlBaseItem;
            return mainframe.Upload(true);
        }

        Dictionary<string, byte[]> IEddlBaseItem.DownloadItem
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Flags and notifies each loaded child, so that child queries again on its next Children
        /// read. Nothing happens while children are unloaded or null. Always returns true.
        /// </summary>
        public override bool Refresh()
        {
            if (!IsDummyChildren && _children != null)
            {
                foreach (MenuTreeViewModel child in _children)
                {
                    if (child != null)
                    {
                        child._isNeedToRefresh = true;
                        child.OnPropertyChanged("Children");
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// EDDL Menu の TabControl のタブが切り替わったときのアクション
        /// </summary>
        /// <param name="sender">TabControl オブジェクト</param>
        /// <param name="e"></param>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors, so only events raised by a
            // TabControl itself are handled.
            if (sender is TabControl && e.Source is TabControl)
            {

                // Ignores the selection made while Load was building the tabs.
                if (IsCreateState == true)
                {
                    this.IsCreateState = false;
                    return;
                }

                //選択されたタブからViewModelを探して読込みを実施する
                var tabControl = sender as TabControl;


                //GUIのReference取得
                var MenuAreaWindow = this.MainWindow as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    // 一旦読込みを行う前に選択されたIndexを保存する。
                    MenuAreaWindow.SelectedTabControlIndex = tabControl.SelectedIndex;
                    if (tabControl.SelectedIndex < 0)
                    {
                        return;
                    }
                    // 全ての Menu Item の IsFocus を Reset
                    foreach (EddlTabPageMenuView tabPage in ((TabControl)sender).Items)
                    {
                        if (tabPage != null)
                        {
                            var vm = tabPage.DataContext as EddlMenuViewModelBase;
                            if (vm != null)
                            {
                                vm.IsFocus = false;
                            }
                        }
                    }
                    // Errors while the page is looked up or the task is started are swallowed, and
                    // the tab switch then does nothing more.
                    try
                    {// 選択表示された DataGrid を読込む
                        var tabPage = ((TabControl)sender).Items[tabControl.SelectedIndex] as EddlTabPageMenuView;
                        var view = tabPage.DataContext as EddlMenuViewModelBase;
                        view.IsFocus = true;
                        // この送信は先に行わないといけない。その後 DevForm -> Upload
                        // ClearStoreListでdetach情報に基づきClearをしているため、
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            this.MainWindow.ClearStoredList(() =>
                            {
                                try
                                {
                                    ((IEddlBaseItem)this.MainWindow).Upload(true);
                                }
                                catch (Exception)
                                {
                                }
                            });
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
