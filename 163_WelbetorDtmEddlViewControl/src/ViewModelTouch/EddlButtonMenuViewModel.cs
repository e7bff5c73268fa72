/*
 * Builds the touch page for a menu item and swaps it into the main frame's menu area tab window.
 * Load stops and restarts the communication executor and asks the main frame to read every child
 * item of the menu. In the read callback it creates one view per returned item, placing
 * window-style menus into a TabControl and everything else into a StackPanel. The selected tab
 * index is kept on the main frame as SelectedTabControlIndex, so reloading the same menu restores
 * it. tabControl_SelectionChanged keeps that index current and starts a background re-upload, and
 * IsCreateState links Load with that handler so the first selection event after a build is
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.EddlViewControl.Views.Factory;
using Welbetor.Dtm.EddlViewControl.ViewsTouch;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.Utility;
using System.Text.RegularExpressions;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using ClassFactoryEddlView = Welbetor.Dtm.EddlViewControl.ViewsTouch.ClassFactoryEddlView;
    public class EddlButtonMenuViewModel : EddlMenuViewModelBase,IMenuTreeNode
    {
        /// <summary>
        /// Limit on tabs kept in MenuAreaTabWindow by UploadMenuArea. With the value 1, the first
        /// tab is removed whenever at least one exists, so a window holding one tab ends with only
        /// the new one.
        /// </summary>
        private readonly uint maxTabSize = 1;
        /// <summary>
        /// True from the moment Load subscribes tabControl_SelectionChanged until that handler's
        /// first event from the TabControl itself. That event is consumed without recording an
        /// index or uploading, and Load sets the flag again on every build.
        /// </summary>
        private bool IsCreateState = false;

        /// <summary>
        /// Only sets BaseItem; Load returns false until a MainFrame is available.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlButtonMenuViewModel eddlMenu = new EddlButtonMenuViewModel();
            eddlMenu.BaseItem = _item;
            return eddlMenu;
        }

        /// <summary>
        /// Load with no tab preselected by label.
        /// </summary>
        public override bool Load()
        {
            return Load("");
        } 


        public bool Load(string tabMenu)
        {

            // Set when the menu being loaded is the one already shown. The stored tab index is
            // then kept and the main window is re-uploaded as soon as the tabs are built.
            bool bSameEddlItem = false;
            var mainWindow = this.MainFrame;
            if (mainWindow == null) return false;
            // The executor is stopped, pending communication cancelled and the executor restarted,
            // in that order, before the read for the child items is issued.
            EddlCommunicateFunctionAdaptor.Instance.Communication = mainWindow;
            EddlCommunicateFunctionAdaptor.Instance.StopExecutor();
            mainWindow.CancelCommunication();
            EddlCommunicateFunctionAdaptor.Instance.StartExcuter();

            IEddlViewFactory classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();

            if (BaseItem is IMenu)
            {
                var MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
                // Compares ids with the item currently shown; a different menu resets the stored
                // tab index to 0 so it opens on its first tab.
                if (MenuAreaWindow != null && MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
                {
                    uint id = ((EddlViewModelBase)MenuAreaWindow.CurrentEddlItem).BaseItem.id;
                    if (this.BaseItem.id == id)
                    {
                        bSameEddlItem = true;
                    }
                    else
                    {
                        MenuAreaWindow.SelectedTabControlIndex = 0;
                    }
                }

                // The MenuAreaView is the TabItem that will replace the page in MenuAreaTabWindow;
                // its MenuArea StackPanel receives the views that are not tabs.
                var menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
                StackPanel MenuArea = null;
                TabItem menuAreaTabItem = null;
                MenuAreaView menuArea = new MenuAreaView();
                menuArea.DataContext = menuAreaViewModel;
                MenuArea = menuArea.MenuArea as StackPanel;
                menuAreaTabItem = menuArea;

                var eddlItem = BaseItem as IMenu;
                TabControl tabControl = new TabControl();
                tabControl.IsManipulationEnabled = true;
                TabControlUtility.AddTouchChangeBehavior(tabControl);
                // Set before subscribing, so the selection event caused by building the tabs is
                // ignored by tabControl_SelectionChanged.
                IsCreateState = true;
                tabControl.SelectionChanged += tabControl_SelectionChanged;
                tabControl.Foreground = Brushes.Black;

                // ids follows the order of eddlItem.items. The callback relies on responseItems
                // having the same order, because it indexes both lists with itemIndex.
                uint[] ids = new uint[eddlItem.items.Count()];
                int i = 0;
                foreach (var item in eddlItem.items)
                {
                    ids[i] = item.id;
                    i++;
                }

                // The callback builds the page from the read results; Load's return value does not
                // depend on anything done in it.
                mainWindow.ReadEddlItemInformation(ids,
                    (responseItems) =>
                    {
                        List<IEddlBaseItem> _viewModels = new List<IEddlBaseItem>();

                        // With layout keywords, a single layout view from the factory covers the
                        // children, and its view model becomes the only entry in _viewModels.
                        if (eddlItem.HasLayoutKeywords())
                        {
                            var layoutView = classFactoryEddlView.CreateLayoutViewInstance(ref mainWindow, eddlItem, responseItems);
                            if (layoutView != null)
                            {
                                IEddlBaseItem vm = (IEddlBaseItem)layoutView.DataContext;
                                vm.Load();
                                MenuArea.Children.Add(layoutView);
                                _viewModels.Add(vm);

                                if (vm is MenuItemLayoutViewModel)
                                {
                                    (vm as MenuItemLayoutViewModel).ParentNode = this;
                                }
                            }
                        }
                        else
                        {
                            for (int itemIndex = 0; itemIndex < responseItems.Count(); itemIndex++)
                            {
                                IItemBaseInformation item = responseItems[itemIndex];
                                if (item != null)
                                {
                                    // Read-only entries take their label and help from the menu's
                                    // own strings and are forced valid, so they are shown even if
                                    // reported invalid.
                                    if (eddlItem.items[itemIndex].qual == QualifierType.READ_ONLY_ITEM)
                                    {
                                        item.label = eddlItem.items[itemIndex].user_string.Trim();
                                        item.help = eddlItem.items[itemIndex].user_help;
                                        item.validity = 1;
                                    }
                                    else
                                    {
                                        // Invalid items are dropped unless they are arrays.
                                        if (item.validity == 0 && item.type != ItemType.ARRAY)
                                        {
                                            continue;
                                        }

                                        // When the ids match, a plain variable takes the menu's
                                        // label unless that text is empty or contains a bracketed
                                        // index. For example, a user_string of "Value[2]" keeps
                                        // the item's own label.
                                        if (eddlItem.items[itemIndex].id == item.id)
                                        {
                                            if (item.type == ItemType.VARIABLE)
                                            {
                                                if (eddlItem.items[itemIndex].user_string != ""
                                                    && !Regex.IsMatch(eddlItem.items[itemIndex].user_string, ".*\\[[0-9]+\\].*"))
                                                {
                                                    item.label = eddlItem.items[itemIndex].user_string.Trim();
                                                    item.help = eddlItem.items[itemIndex].user_help;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // On an id mismatch the qualifier is cleared to NONE
                                            // on the menu item itself, so this and later loads
                                            // create the view without it.
                                            eddlItem.items[itemIndex].qual = QualifierType.NONE;
                                        }
                                    }

                                    ContentControl view = classFactoryEddlView.CreateInstance(ref mainWindow, item, eddlItem.items[itemIndex].qual);
                                    if (view != null)
                                    {
                                        var vModel = (EddlViewModelBase)view.DataContext;
                                        //++ Add NextNode
                                        if (vModel is IMenuTreeNode)
                                        {
                                            (vModel as IMenuTreeNode).ParentNode = this;
                                        }

                                        // Nested button menus are not loaded here; they only
                                        // receive this instance as ParentMenuBtn.
                                        if (!(view is EddlButtonMenuView))
                                        {
                                            vModel.Load();
                                        }
                                        else
                                        {
                                            vModel.ParentMenuBtn = this;
                                        }

                                        // Window-style menus become tabs unless their sym_name is
                                        // in the factory's exception list. In that case they are
                                        // dropped without joining _viewModels, although their view
                                        // model was already loaded above.
                                        if (item.type == ItemType.MENU
                                            && ((IMenu)item).style == MenuStyle.WINDOW)
                                        {
                                            if (ClassFactoryEddlView.exceptionMenuList.Contains(item.sym_name))
                                            {
                                                continue;
                                            }

                                            // 指定したメニュー名と一致する場合には選択状態にする。
                                            if (item.label == tabMenu)
                                            {
                                                // Items.Count before the Add is the index the new
                                                // tab will take; for example, a menu added as the
                                                // third tab stores index 2.
                                                MenuAreaWindow.SelectedTabControlIndex = tabControl.Items.Count;
                                            }

                                            var tabItem = view as EddlTabPageMenuView;
                                            tabControl.Items.Add(tabItem);
                                        }
                                        else
                                        {
                                            MenuArea.Children.Add(view);
                                        }

                                        _viewModels.Add(vModel);
                                    }
                                }
                            }
                        }

                        // The menu area view model holds every child view model created above, in
                        // display order.
                        menuAreaViewModel.ViewModels = _viewModels;

                        // The stored index is applied in both branches; only a reload of the same
                        // menu also uploads the main window at once.
                        if (tabControl.Items.Count > 0)
                        {
                            if (bSameEddlItem)
                            {
                                tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                                ((IEddlBaseItem)mainWindow).Upload(true);
                            }
                            else
                            {
                                tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                            }

                            // Only the selected tab page's model gets IsFocus.
                            var treeItem = tabControl.SelectedItem as EddlTabPageMenuView;
                            if (treeItem != null)
                            {
                                var model = treeItem.DataContext as EddlMenuViewModelBase;
                                if(model!= null)
                                {
                                    model.IsFocus = true;
                                }
                            }

                            // Inserted at position 0 so the tab strip sits above the views already
                            // placed in the StackPanel.
                            MenuArea.Children.Insert(0, tabControl);
                        }

                        menuAreaTabItem.IsSelected = true;

                        // The first page of the menu area window is replaced by the new one
                        // instead of pages piling up.
                        if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= 1)
                        {
                            MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
                        }

                        MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);

                        MenuAreaWindow.LocatedKeyWordParameter(false);

                        // A page without tabs is uploaded here; a page with tabs was uploaded
                        // above only when it is the same menu.
                        if (tabControl.Items.Count == 0)
                        {
                            ((IEddlBaseItem)mainWindow).Upload(true);
                        }
                    }
                );

                
            }

            // Also returned when BaseItem is not an IMenu, in which case nothing is built.
            return true;
        }

        /// <summary>
        /// Builds a menu area page from views that already exist instead of reading items. Each
        /// view's DataContext must be an EddlViewModelBase or the cast throws, and MainFrame must
        /// implement IWpfUiBaseFunction.
        /// </summary>
        internal void UploadMenuArea(List<ContentControl> chilidViewItems)
        {
            StackPanel MenuArea = null;
            TabItem menuAreaTabItem = null;

            MenuAreaView menuArea = new MenuAreaView();

            MenuArea = menuArea.MenuArea as StackPanel;
            menuAreaTabItem = menuArea;

            IWpfEddlCommunicateFunction mainWindow = this.MainFrame;
            MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref  mainWindow);

            menuAreaTabItem.DataContext = menuAreaViewModel;

            List<IEddlBaseItem> _viewModels = new List<IEddlBaseItem>();

            foreach (var view in chilidViewItems)
            {
                MenuArea.Children.Add(view);
                _viewModels.Add((EddlViewModelBase)view.DataContext);
            }

            menuAreaViewModel.ViewModels = _viewModels;

            menuAreaTabItem.IsSelected = true;

            IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
            // Drops the first tab once the window holds maxTabSize or more, then adds the new page
            // and uploads the main window.
            if(MenuAreaWindow.MenuAreaTabWindow.Items.Count >= maxTabSize)
            {
                MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
            }
            MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);

            ((IEddlBaseItem)mainWindow).Upload(true);
        }

        public bool LoadFromButtonClick()
        {
            return Load();
        }

        /// <summary>
        /// Rebuilds this menu and, if that succeeds, makes it the main frame's current item and
        /// refreshes the frame; returns true even when Load fails.
        /// </summary>
        public bool GoBack()
        {
            bool isSuccessed = this.LoadFromButtonClick();
            if (isSuccessed)
            {
                IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    MenuAreaWindow.CurrentEddlItem = this;
                    (MenuAreaWindow as IEddlBaseItem).Refresh();
                }
            }
            return true;
        }


        void tabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested in the tab pages; requiring a
            // TabControl as both sender and source filters those out.
            if(sender is TabControl && e.Source is TabControl)
            {
                if(this.IsCreateState)
                {
                    this.IsCreateState = false;
                    return;
                }

                var tabControl = (TabControl)sender;

                IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    // Recorded before the range check, so a cleared selection (-1) is remembered
                    // too; Load reapplies this index when it rebuilds the same menu.
                    MenuAreaWindow.SelectedTabControlIndex = tabControl.SelectedIndex;
                    if (tabControl.SelectedIndex < 0)
                        return;

                    // Focus is cleared on every tab page model before it is set on the selected
                    // one, so at most one page has IsFocus true.
                    foreach (var item in ((TabControl)sender).Items)
                    {
                        var figureView = item as EddlTabPageMenuView;
                        if (figureView != null)
                        {
                            var figView = figureView.DataContext as EddlMenuViewModelBase;
                            if(figView != null)
                            {
                                figView.IsFocus = false;
                            }
                        }
                    }

                    // Any exception here, such as a selected tab that is not an
                    // EddlTabPageMenuView, is swallowed and leaves no page focused.
                    try
                    {
                        var tab = ((TabControl)sender).Items[tabControl.SelectedIndex] as EddlTabPageMenuView;
                        var figureView = tab.DataContext as EddlMenuViewModelBase;

                        figureView.IsFocus = true;

                        // The stored list is cleared on a worker task. The upload runs in
                        // ClearStoredList's callback, and any exception from it is discarded.
                        Task.Factory.StartNew(() =>
                        {
                            this.MainFrame.ClearStoredList(() =>
                            {
                                try
                                {
                                    ((IEddlBaseItem)MainFrame).Upload(true);
                                }
                                catch(Exception)
                                {

                                }
                            });
                        } );
                        
                    }
                    catch(Exception)
                    {

                    }
                }

            }
        }

        /// <summary>
        /// Like GoBack, but preselects the child menu tab whose label equals tabMenu; returns true
        /// whatever Load returns.
        /// </summary>
        public override bool SelectNode(string tabMenu="")
        {
            bool isSuccessed = this.Load(tabMenu);
            if (isSuccessed)
            {
                IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    MenuAreaWindow.CurrentEddlItem = this;
                    (MenuAreaWindow as IEddlBaseItem).Refresh();
                }
            }
            return true;
        }




    }
}
