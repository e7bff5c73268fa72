/*
 * Code-behind for a menu tree and list of MenuTreeViewModel items that turns a user's choice into
 * the host's current EDDL item. Selection changes, and clicks or touches on an item's text, call
 * Upload or ChangeSelectedItem. These load the chosen view model and, when loading succeeds, set
 * it as CurrentEddlItem on the main window if that window implements IWpfUiBaseFunction.
 * StoreTreeDispSetting first syncs IsSelected and IsExpanded with the current EDDL item, then
 * snapshots every node into _dispSetting. ReStoreTreeDispSetting copies a node's saved state back,
 * and finds nothing until a store has filled the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using System.Diagnostics.CodeAnalysis;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using MenuTreeViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel;
    /// <summary>
    /// Interaction logic for MenuTreeView.xaml
    /// </summary>
    public partial class MenuTreeView
    {
        /// <summary>
        /// Flat snapshot of node states, filled by StoreTreeDispSetting and read by
        /// ReStoreTreeDispSetting; while it is empty, restoring does nothing.
        /// </summary>
        private List<MenuTreeDispSetting> _dispSetting = new List<MenuTreeDispSetting>();

        /// <summary>
        /// This constructor leaves _mainWindow unset, so Upload and SetSelectedItem return false on
        /// such an instance.
        /// </summary>
        public MenuTreeView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item"></param>
        /// <param name="mainWindow"></param>
        public MenuTreeView(
            ref Welbetor.Dds.Hart.IItemBaseInformation item
            , ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainWindow)
        {
            InitializeComponent();
            this._mainWindow = mainWindow;
            // The main window may be null and is checked only when used; only a null item throws.
            if (item == null)
            {
                throw new ArgumentNullException("IItemBaseInformation");
            }

            this._item = item;
            _childViewItem = new List<ContentControl>();
        }

        /// <summary>
        /// EDD ツリーアイテム            
        /// </summary>
        private Welbetor.Dds.Hart.IItemBaseInformation _item;

        /// <summary>
        /// This is the last item chosen through SelectedItemChanged or ChangeSelectedItem. It can
        /// differ from the host's CurrentEddlItem, which changes only when a load succeeds.
        /// </summary>
        public Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel CurrentSelectedItem
        {
            get
            {
                return this.currentSelectedItem;
            }
            set
            {
                this.currentSelectedItem = value;
            }
        }

        /// <summary>
        /// 子ビューリスト
        /// </summary>
        private List<ContentControl> _childViewItem;

        /// <summary>
        /// メイン画面
        /// </summary>
        private Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainWindow;


        private MenuTreeViewModel currentSelectedItem;


        #region パブリックメソッド
        /// <summary>
        /// アイテム更新
        /// </summary>
        /// <param name="all_parameter"></param>
        /// <returns></returns>
        public bool Upload(bool all_parameter = true)
        {
            // Returns false only when nothing is selected or the main window lacks
            // IWpfUiBaseFunction; otherwise it returns true, even when Load fails.
            var selectedItem = this.CurrentSelectedItem;
            if (selectedItem == null)
            {
                return false;
            }

            var main = _mainWindow as Fdt.Dtm.Infrastructure.UserInterface.IWpfUiBaseFunction;
            if (main == null)
            {
                return false;
            }

            var current = main.CurrentEddlItem;

            // This is a reference comparison, so the view model that is already current is not
            // loaded again.
            if (selectedItem == current)
            {
                return true;
            }

            // CurrentEddlItem changes only after a successful load; a failed load leaves the
            // previous item current.
            if (selectedItem.Load())
            {
                main.CurrentEddlItem = selectedItem;
            }

            return true;
        }
        #endregion

        #region ツリー表示状態保持

        /// <summary>
        /// ツリー表示設定
        /// </summary>
        public void StoreTreeDispSetting()
        {
            // Any exception ends the store early; entries already added stay in the list.
            try
            {
                this._dispSetting.Clear();
                var currentSelected 
                    = this.CurrentSelectedItem;
                // Selection and expansion flags are aligned with the host's current item before
                // they are read, so the snapshot matches what is current.
                if (currentSelected != null)
                {
                    this.UpdateTreeViewState(currentSelected);
                }
                // The tree's root is the data context; a null root leaves _dispSetting empty.
                var viewModel = (MenuTreeViewModel)this.DataContext; //元データが入っているはず
                if (viewModel == null)
                {
                    return;
                }

                // When the root still shows placeholder children, nothing is stored, neither the
                // root nor its descendants.
                if (viewModel.IsDummyChildren) //+が表示されている（子が存在しない時も表示される
                {
                    return;
                }

                // The root entry uses parent id 0, and a node without BaseItem is stored with id
                // 0. Example: root 5 with child 7, whose child is 9, gives (5,0), (7,5), (9,7) in
                // that order.
                var id = viewModel.BaseItem == null ? 0 : viewModel.BaseItem.id;
                var isExpand = viewModel.IsExpanded;
                var isSelected = viewModel.IsSelected;
                uint parentId = 0;
                MenuTreeDispSetting dispSetting = new MenuTreeDispSetting(id, parentId, isExpand, isSelected);

                this._dispSetting.Add(dispSetting);

                var result = this.CreateChildDispSetting(viewModel);
                if (result.Count > 0)
                {
                    this._dispSetting.AddRange(result);
                }
            }
            catch (Exception ex)
            {
                ex.GetType();
            }
        }

        /// <summary>
        /// childのツリー表示設定を作成
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public List<MenuTreeDispSetting> CreateChildDispSetting(MenuTreeViewModel vm)
        {
            // Works depth-first in pre-order: each child is added with its parent's id before its
            // own subtree. A node with placeholder children or null Children adds nothing below
            // itself, though its parent still lists it. On an exception, the entries gathered so
            // far in this call are returned.
            var result = new List<MenuTreeDispSetting>();
            try
            {
                if (vm == null)
                {
                    return result;
                }

                if (vm.IsDummyChildren)
                {
                    return result;
                }

                if (vm.Children == null)
                {
                    return result;
                }

                foreach (var me in vm.Children)
                {
                    var id = me.BaseItem == null ? 0 : me.BaseItem.id;
                    var isExpand = me.IsExpanded;
                    var isSelected = me.IsSelected;
                    uint parentId = vm.BaseItem == null ? 0 : vm.BaseItem.id;
                    MenuTreeDispSetting dispSetting = new MenuTreeDispSetting(id, parentId, isExpand, isSelected);
                    result.Add(dispSetting);

                    var childResult = this.CreateChildDispSetting(me);
                    if (childResult.Count > 0)
                    {
                        result.AddRange(childResult);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.GetType();
                return result;
            }

            return result;
        }

        /// <summary>
        /// ツリー表示設定を戻す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="parentid"></param>
        public void ReStoreTreeDispSetting(MenuTreeViewModel target, uint parentid)
        {
            // target.BaseItem must be non-null, because its id is read for the match.
            if (this._dispSetting.Count == 0)
            {
                return;
            }
            // Both the item id and the parent id must match. When several entries match, the first
            // stored one wins.
            var finds = this._dispSetting.Where(one => one.ItemId == target.BaseItem.id && one.ParentId == parentid);

            if (finds.Count() == 0)
            {
                return;
            }

            target.IsSelected = finds.First().IsSelected;
            target.IsExpanded = finds.First().IsExpand;
        }

        #endregion

        /// <summary>
        /// Unlike SelectedItemChanged, this also fires for a click on an item that is already
        /// selected. It lets that item become current again if the host switched to another item in
        /// the meantime.
        /// </summary>
        private void TreeView_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //イベントが発生したらアイテムを更新する
            //子には反映させない
            var mousePoint = e.GetPosition(this);
            if (!(sender is System.Windows.Controls.TreeView))
            {
                return;
            }

            System.Windows.Controls.TreeView tree = sender as System.Windows.Controls.TreeView;

            var hitTest = tree.InputHitTest(mousePoint);

            //TextblockがHitした時（テキスト部分またはその下）
            //Rowは除外
            if (hitTest is System.Windows.Controls.TextBlock)
            {
                this.Upload(true);
            }
        }

        private void MenuTreeView1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = e.NewValue as MenuTreeViewModel;
            if (item == null)
            {
                return;
            }
            // An item without BaseItem cannot become current and leaves CurrentSelectedItem
            // unchanged.
            if (item.BaseItem == null)
            {
                return;
            }

            this.CurrentSelectedItem = item;
            this.Upload(true);
        }


        /// <summary>
        /// Recomputes flags under the given node from the host's current item. Each node with a
        /// BaseItem is marked selected exactly when its id equals the current item's id, and nodes
        /// with a directly selected child are expanded; expansion is only ever switched on here.
        /// Example: if the current id is 9, below 7, below the given node 5, then 9 is selected and
        /// 7 is expanded, but 5 is not, since 7 is not selected.
        /// </summary>
        private void UpdateTreeViewState(Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel viewModel)
        {
            if (viewModel.BaseItem == null)
            {
                return;
            }

            var main = _mainWindow as Fdt.Dtm.Infrastructure.UserInterface.IWpfUiBaseFunction;
            if (main == null)
            {
                return;
            }

            var currentItem = main.CurrentEddlItem as EddlViewModelBase;
            if (currentItem == null)
            {
                return;
            }

            this.UpdateChildTreeViewIsSelectedProperty(currentItem, viewModel);
            viewModel.IsSelected = this.IsSelectedItem(currentItem, viewModel);

            this.ExpandTreeViewIfChildIsSelected(viewModel);

            if (this.HasSelectedChild(viewModel))
            {
                viewModel.IsExpanded = true;
            }
        }

        /// <summary>
        /// Children without BaseItem are skipped together with their whole subtrees.
        /// </summary>
        private void UpdateChildTreeViewIsSelectedProperty(EddlViewModelBase currentItem, Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel viewModel)
        {
            if (viewModel.Children == null)
            {
                return;
            }

            foreach (Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel childViewModel in viewModel.Children)
            {
                if (childViewModel.BaseItem != null)
                {
                    childViewModel.IsSelected = this.IsSelectedItem(currentItem, childViewModel);
                    UpdateChildTreeViewIsSelectedProperty(currentItem, childViewModel);
                }
            }
        }

        /// <summary>
        /// Compares by id rather than by reference, so every node that carries the current item's
        /// id counts as selected.
        /// </summary>
        private bool IsSelectedItem(EddlViewModelBase currentItem, Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel viewModel)
        {
            if (currentItem.BaseItem == null)
            {
                return false;
            }

            if (viewModel.BaseItem == null)
            {
                return false;
            }

            if (currentItem.BaseItem.id == viewModel.BaseItem.id)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks only one level below each node, so a node is expanded only when one of its direct
        /// children is selected.
        /// </summary>
        private void ExpandTreeViewIfChildIsSelected(Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel viewModel)
        {
            if (viewModel.Children == null)
            {
                return;
            }

            foreach (Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel childViewModel in viewModel.Children)
            {
                if (this.HasSelectedChild(childViewModel))
                {
                    childViewModel.IsExpanded = true;
                }
                this.ExpandTreeViewIfChildIsSelected(childViewModel);
            }
        }

        private bool HasSelectedChild(Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel viewModel)
        {
            if (viewModel.Children == null)
            {
                return false;
            }

            // Only direct children that have a BaseItem count; a selected grandchild does not make
            // this true.
            var u = viewModel.Children.Where(c => c.BaseItem != null)
                .Where(c => c.IsSelected)
                .Select(c => c.IsSelected);

            return u.Any(b => b);
        }

        /// <summary>
        /// Touch counterpart of TreeView_MouseUp, with the same TextBlock hit rule.
        /// </summary>
        private void MenuTreeView1_TouchUp(object sender, TouchEventArgs e)
        {
            var mousePoint = e.GetTouchPoint(this).Position;
            if (!(sender is System.Windows.Controls.TreeView))
            {
                return;
            }

            System.Windows.Controls.TreeView tree = sender as System.Windows.Controls.TreeView;

            var hitTest = tree.InputHitTest(mousePoint);

            //TextblockがHitした時（テキスト部分またはその下）
            //Rowは除外
            if (hitTest is System.Windows.Controls.TextBlock)
            {
                this.Upload(true);
            }
        }

        /// <summary>
        /// SetSelectedItem allows its shortcut for an item that is already current only when it
        /// gets this value.
        /// </summary>
        private const string NonSearchRoute = "Non-search route";//メニューツリーから検索ルートを作成しないのに使用する値

        /// <summary>
        /// Select current menu item
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="tabMenuName">current select menu name</param>
        /// <returns></returns>
        public bool SetSelectedItem(MenuTreeViewModel selectedItem, string tabMenuName = NonSearchRoute)
        {
            // Works like Upload but passes the tab name to Load. With any tab name other than
            // NonSearchRoute, even the item that is already current is loaded again.
            if (selectedItem == null)
            {
                return false;
            }

            var main = _mainWindow as Fdt.Dtm.Infrastructure.UserInterface.IWpfUiBaseFunction;
            if (main == null)
            {
                return false;
            }

            var current = main.CurrentEddlItem;

            if (selectedItem == current && tabMenuName == NonSearchRoute)
            {
                return true;
            }

            if (selectedItem.Load(tabMenuName))
            {
                main.CurrentEddlItem = selectedItem;
            }

            return true;
        }

        /// <summary>
        /// Change selected item in menu
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="tabMenuName"></param>
        /// <returns></returns>
        public bool ChangeSelectedItem(MenuTreeViewModel selectedItem, string tabMenuName = "")
        {
            // The default tab name is an empty string, not NonSearchRoute, so SetSelectedItem
            // loads the item even when it is already current. selectedItem must be non-null, since
            // it is dereferenced after the call. It is marked selected and remembered whatever the
            // result.
            bool result = this.SetSelectedItem(selectedItem, tabMenuName);
            selectedItem.IsSelected = true;
            this.CurrentSelectedItem = selectedItem;

            return result;
        }

        /// <summary>
        /// List counterpart of TreeView_MouseUp: a click on an item's text runs Upload for
        /// CurrentSelectedItem again.
        /// </summary>
        private void ListView_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var mousePoint = e.GetPosition(this);
            if (!(sender is System.Windows.Controls.ListView))
            {
                return;
            }

            System.Windows.Controls.ListView lv = sender as System.Windows.Controls.ListView;

            var hitTest = lv.InputHitTest(mousePoint);

            if (hitTest is System.Windows.Controls.TextBlock)
            {
                this.Upload(true);
            }
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item is used, and it goes through ChangeSelectedItem.
            if (e.AddedItems.Count > 0)
            {
                this.ChangeSelectedItem(e.AddedItems[0] as MenuTreeViewModel);
            }
        }

        /// <summary>
        /// Hit-tests inside the sender for a TextBlock under the touch point, as
        /// MenuTreeView1_TouchUp does.
        /// </summary>
        private void MenuListView1_TouchUp(object sender, TouchEventArgs e)
        {
            var mousePoint = e.GetTouchPoint(this).Position;
            if (!(sender is System.Windows.Controls.TreeView))
            {
                return;
            }

            System.Windows.Controls.TreeView tree = sender as System.Windows.Controls.TreeView;

            var hitTest = tree.InputHitTest(mousePoint);

            //TextblockがHitした時（テキスト部分またはその下）
            //Rowは除外
            if (hitTest is System.Windows.Controls.TextBlock)
            {
                this.Upload(true);
            }
        }


    }
}
