/*
 * Hosts the menu tree and ties its selection to the main window's current item. Selecting an item,
 * or releasing the mouse over a text block in the tree, calls Upload, which loads the selected
 * view model and records it as the main window's current item. StoreTreeDispSetting takes a
 * snapshot of the expanded and selected state of every node reached from the DataContext root. It
 * stores them in a flat list keyed by item id and parent id, and ReStoreTreeDispSetting later
 * copies a node's saved state back by the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dds.Hart;



namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Treeメニューコントロール
    /// </summary>
    public partial class MenuTreeView : UserControl
    {
        #region Local Property
        private IItemBaseInformation _item;
        private List<ContentControl> _childViewItem;
        private IWpfEddlCommunicateFunction _mainWindow;
        //表示変更前のTree設定一時保存
        private List<MenuTreeDispSetting> _dispSetting = new List<MenuTreeDispSetting>();
        #endregion

        /// <summary>
        /// With this constructor the main window stays null, so Upload always returns false.
        /// </summary>
        public MenuTreeView()
        {
            InitializeComponent();
        }

        public MenuTreeView(ref Welbetor.Dds.Hart.IItemBaseInformation item, ref IWpfEddlCommunicateFunction mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;

            if (item == null)
                //ここには絶対来ないはずだが・・念のためArugmentExceptionを発生。
                throw new ArgumentNullException("IItemBaseInformation");
            _item = item;

            _childViewItem = new List<ContentControl>();
        }

        /// <summary>
        /// ツリーの選択アイテムに変更があった時に、選択した項目に応じた処理を実行。
        /// </summary>
        public bool Upload(bool all_parameter = true)
        {
            // This is a direct cast: a selected item that is not a MenuTreeViewModel throws here.
            MenuTreeViewModel selectedItem = (MenuTreeViewModel)this.MenuTreeView1.SelectedItem;
            if (selectedItem == null)
                return false;

            IWpfUiBaseFunction baseEddlFunc = _mainWindow as IWpfUiBaseFunction;
            if (baseEddlFunc == null)
                return false;
            IEddlBaseItem viewModel = baseEddlFunc.CurrentEddlItem as IEddlBaseItem;

            // Reselecting the item that is already current returns true without loading it again.
            if (selectedItem == viewModel)
                return true;

            //ViewModelの取得を行い、ロードを成功したら、側に格納した値を設定する。
            if (selectedItem.Load())
            {
                // If Load fails the current item stays unchanged, yet the method still returns
                // true; false comes only from a missing selection or a missing main window.
                baseEddlFunc.CurrentEddlItem = selectedItem;
            }
            return true;
        }

        /// <summary>
        /// ツリーの表示選択設定を退避するメソッド
        /// 本メソッドはEddlIntegrationViewから呼ばれる
        /// </summary>
        public void StoreTreeDispSetting()
        {
            try
            {
                //設定の初期化
                _dispSetting.Clear();

                // The list is already cleared at this point, so a null or dummy root leaves it
                // empty, and an exception below leaves only the entries gathered so far.
                MenuTreeViewModel rootTreeViewModel = (MenuTreeViewModel) this.DataContext;

                if(rootTreeViewModel == null)
                    return;

                //通信Socket開放時に_tihs.DataContextがRead_Model(ダミー)になることがあるのでOut
                if(rootTreeViewModel.IsDummyChildren)
                    return;

                //自身のIDを設定する
                uint itemId = rootTreeViewModel.BaseItem == null ? 0 : rootTreeViewModel.BaseItem.id;
                //自身の開閉状態を設定する
                bool isExpand = rootTreeViewModel.IsExpanded;
                bool isSelected = rootTreeViewModel.IsSelected;
                //TopLevelの親はいないため0(親のIDがあり得ないので判別に使用)を固定で設定する
                uint parentId = 0;
                // Parent id 0 marks the root. A child whose parent has no BaseItem is also
                // recorded with 0.
                MenuTreeDispSetting dispSetting = new MenuTreeDispSetting(itemId, parentId, isExpand, isSelected);
                _dispSetting.Add(dispSetting);

                //子供の設定を抜き出す
                List<MenuTreeDispSetting> children = CreateChildDispSetting(rootTreeViewModel);

                //リストにアペンドする
                if (0 < children.Count)
                    _dispSetting.AddRange(children);
            }
            catch (Exception)
            {
                return;
            }
        }


        public List<MenuTreeDispSetting> CreateChildDispSetting(MenuTreeViewModel vm)
        {
            List<MenuTreeDispSetting> dispSetting = new List<MenuTreeDispSetting>();
            try
            {
                if (vm == null)
                    return dispSetting;

                //通信Socket開放時に_tihs.DataContextがRead_Model(ダミー)になることがあるのでOut
                if(vm.IsDummyChildren)
                    return dispSetting;

                if (vm.Children == null)
                    return dispSetting;

                // The walk is depth-first: each child's entry comes before all of its descendants'
                // entries, and those come before the next sibling. Example: root R with children A
                // (which has child A1) and B gives R, A, A1, B.
                foreach (MenuTreeViewModel child in vm.Children)
                {
                    //自身のIDを設定する
                    uint itemId = child.BaseItem == null ? 0 : child.BaseItem.id;
                    //自身の開閉状態を設定する
                    bool isExpand = child.IsExpanded;
                    bool isSelect = child.IsSelected;
                    //親のIdをセットする
                    uint parentId = vm.BaseItem == null ? 0 : vm.BaseItem.id;
                    MenuTreeDispSetting disp = new MenuTreeDispSetting(itemId, parentId, isExpand, isSelect);
                    dispSetting.Add(disp);

                    //孫供の設定を抜き出す
                    List<MenuTreeDispSetting> grandChildren = CreateChildDispSetting(child);

                    //リストにアペンドする
                    if (0 < grandChildren.Count)
                        dispSetting.AddRange(grandChildren);
                }
            }
            catch (Exception)
            {
                // A failure part-way returns the entries gathered so far instead of throwing.
                return dispSetting;
            }

            return dispSetting;
        }

        public void ReStoreTreeDispSetting(MenuTreeViewModel target, UInt32 parentid)
        {
            if (_dispSetting.Count == 0)
                return;
            // Entries match on both ids, so the same item under different parents keeps separate
            // state. target.BaseItem must not be null here.
            var setting = from one in _dispSetting where one.ItemId == target.BaseItem.id && one.ParentId == parentid select one;

            if (setting.Count() == 0)
                return;

            // Only the first match is used when several entries share the key.
            target.IsSelected = setting.First().IsSelected;
            target.IsExpanded = setting.First().IsExpand;
        }

        private void TreeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse Up event only when selected item is a TreeView.
            Point mousePositionRelativeTreeView = e.GetPosition(this);
            //なぜかWindow上UserControlとTreeViewが使われているためここでクラスチェック
            if (!(sender is TreeView))
                return;

            TreeView treeViewInstance = (TreeView)sender;
            IInputElement element = treeViewInstance.InputHitTest(mousePositionRelativeTreeView);
            //TextBlock上で左クリックを離したとき
            if (element is TextBlock)
            {
                // Only a release over a TextBlock triggers Upload; releases over other parts of
                // the tree do nothing.
                Upload(true);
            }
        }

        private void TextBlock_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // Help is read from this control's DataContext, the root view model, not from the
            // hovered item, and an empty value leaves the sender with no tooltip.
            MenuTreeViewModel viewModel = (MenuTreeViewModel)this.DataContext;
            if (viewModel.Help.Length == 0)
            {
                TextBlock textBlock = (TextBlock)sender;
                textBlock.ToolTip = null;
            }
        }

        private void MenuTreeView1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MenuTreeViewModel selectedItem = e.NewValue as MenuTreeViewModel;
            if (selectedItem == null)
                return;
            if (selectedItem.BaseItem == null)
                return;
            // Items whose BaseItem id is 1000 do not trigger Upload on selection.
            if (selectedItem.BaseItem.id == 1000)
                return;
            Upload();

        }

    }

    /// <summary>
    /// Holds a snapshot of one tree node's expanded and selected state, keyed by its item id and
    /// its parent's id. The values are set once in the constructor and exposed only through
    /// getters.
    /// </summary>
    public class MenuTreeDispSetting
    {
        private uint _itemId;
        private uint _parentId;
        private bool _isExpand;
        private bool _isSelected;

        public uint ItemId { get { return _itemId; } }
        public uint ParentId { get { return _parentId; } }
        public bool IsExpand { get { return _isExpand; } }
        public bool IsSelected { get { return _isSelected; } }

        public MenuTreeDispSetting(UInt32 id, UInt32 parentId, bool isExpand, bool isSelected)
        {
            _itemId = id;
            _parentId = parentId;
            _isExpand = isExpand;
            _isSelected = isSelected;
        }
    }
}
