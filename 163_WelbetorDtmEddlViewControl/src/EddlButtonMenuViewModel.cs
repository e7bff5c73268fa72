/*
 * Builds the menu-area tab shown when an EDDL menu button is used. Load reads the item information
 * for every entry of the menu and turns each valid entry into a view through the view class
 * factory. PAGE-style sub-menus go into a TabControl, and all other entries go straight into the
 * menu area. The finished MenuAreaView replaces the oldest tab of the frame's menu-area tab window
 * once maxTabSize is reached. The frame, reached as IWpfUiBaseFunction, holds the shared state:
 * the current item and the selected tab index, which tabControl_SelectionChanged writes and Load
 * reads back when the same menu is shown again.
 */
#region Using directives
using System;

using Welbetor.Dds.Hart;

using Fdt.Dtm.Infrastructure;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Linq;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows.Media;
using System.Windows;
using System.Threading.Tasks;

#endregion

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Description of EddlButtonMenuViewModel.
    /// </summary>
    public class EddlButtonMenuViewModel : EddlMenuViewModelBase
    {
        #region Factory method
        /// <summary>
        /// Used in CreateInstance of ButtonViewModel
        /// </summary>
        /// <param name="_item">item</param>
        /// <returns>The created instance</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // BaseItem must be set before Load, and Load builds nothing unless BaseItem is an
            // IMenu.
            return new EddlButtonMenuViewModel() { BaseItem = _item };
        }
        #endregion

        #region LoadViewModel

        /// <summary>
        /// Load view model.
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool Load()
        {
            // True when the window already shows this same menu item; in that case the saved tab
            // index is restored instead of being reset to page 0.
            bool bSameEddlItem = false;
            var mainWindow = MainFrame;
            var classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();
            if (BaseItem is IMenu)
            {
                IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    if (MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
                    {
                        // Assumes the current item derives from EddlViewModelBase; any other
                        // IEddlViewModelBase makes this cast throw.
                        UInt32 IdInMenuAreaWindow = ((EddlViewModelBase)MenuAreaWindow.CurrentEddlItem).BaseItem.id;

                        // If the MenuArea Window is already open and it is of same eddl item with changed button value as item id, then updates view
                        if (BaseItem.id == IdInMenuAreaWindow)
                        {

                            bSameEddlItem = true;
                        }
                        else
                        {
                            // Set SelectedTabControlIndex to default as 0 when window is newly opened
                            MenuAreaWindow.SelectedTabControlIndex = 0;
                        }
                    }
                }
                // Validity checking is unnecessary
                // To set the style="DATA_ENTRY" items within same group box, it is Whole Menu Area
                var MenuAreaTabItem = new MenuAreaView();
                // mainWindow is passed by ref, so the constructor may replace it, and the replaced
                // value is what every later step, including the read callback, uses.
                var menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
                MenuAreaTabItem.DataContext = menuAreaViewModel;

                var eddlItem = BaseItem as IMenu;

                TabControl tabControl = new TabControl();
                

                // While Creating create state is true, during binding we need to skip updating the selectedindex
                // Shows Loading State
                IsCreateState = true;
                // The handler is attached before any page is added, so selection changes caused by
                // the build itself reach it; only the first one is skipped through IsCreateState.
                tabControl.SelectionChanged += tabControl_SelectionChanged;

                tabControl.Background = null;
                tabControl.Foreground = System.Windows.Media.Brushes.Black;

                // Collects the ids of all menu entries, layout-only ones included, so one read
                // returns information for the whole menu; for example, entries with ids 10, 11 and
                // 12 give itemIds {10, 11, 12}.
                uint[] itemIds = new uint[eddlItem.items.Count()];
                int i = 0;
                int count = eddlItem.items.Count();
                foreach (var tempItem in eddlItem.items)
                {
                    itemIds[i] = tempItem.id;
                    i++;
                }
                // The rest of the build runs in this callback, and Load's result does not depend
                // on it; response entries that are null or have validity 0 are dropped.
                mainWindow.ReadEddlItemInformation(itemIds, responseItems =>
                {
                    List<IEddlBaseItem> childItems = new List<IEddlBaseItem>();
                    var _mainFrame = MainFrame;
                    foreach (IItemBaseInformation baseItem in responseItems)
                    {
                        if (baseItem != null && baseItem.validity != 0)
                        {
                            MENU_ITEM qualifier = new MENU_ITEM();
                            // Finds the menu entry with this id to get its qualifier; each
                            // non-matching entry passed before the match resets qual to 0, so an
                            // id without a matching entry is created with qualifier 0.
                            foreach (MENU_ITEM menu_item in eddlItem.items)
                            {
                                if (menu_item.id == baseItem.id)
                                {
                                    qualifier = menu_item;
                                    break;
                                }
                                qualifier.qual = 0;
                            }
                            ContentControl contentControl = classFactoryEddlView.CreateInstance(ref mainWindow, baseItem, qualifier.qual);
                            if (contentControl != null)
                            {
                                EddlViewModelBase eddlViewModel = (EddlViewModelBase)contentControl.DataContext;
                                // EddlButtonMenuView models are not loaded here, so a nested
                                // button builds its own menu area only when it is used; every
                                // other view model is loaded now.
                                if (contentControl is EddlButtonMenuView)
                                { // do nothing for editable eddl_variables
                                }
                                else
                                {
                                    //Load is called for every item const char, menu and group box
                                    eddlViewModel.Load();

                                }
                                if (baseItem.type == ItemType.MENU)
                                {
                                    IMenu subMenuItem = baseItem as IMenu;
                                    // PAGE-style sub-menus become tabs of the shared TabControl;
                                    // all other sub-menus and non-menu items are stacked in the
                                    // menu area in response order.
                                    if (subMenuItem.style == MenuStyle.PAGE)
                                    {
                                        EddlTabPageMenuView subEddlTabPageMenuView = contentControl as EddlTabPageMenuView;
                                        // To show the tab style items along with nested tab pages in top tap view
                                        tabControl.Items.Add(subEddlTabPageMenuView);
                                    }
                                    else
                                    {
                                        (MenuAreaTabItem as MenuAreaView).MenuArea.Children.Add(contentControl);
                                    }
                                }
                                else
                                {
                                    (MenuAreaTabItem as MenuAreaView).MenuArea.Children.Add(contentControl);
                                }
                                // Every created view's model is kept, so
                                // menuAreaViewModel.ViewModels lists tab pages and plain items
                                // alike.
                                childItems.Add((IEddlBaseItem)eddlViewModel);
                            }
                        }
                    }
                    menuAreaViewModel.ViewModels = childItems;


                    // if there are style="TAB" elements as immediate children, would load them only for the first time
                    if (tabControl.Items.Count > 0)
                    {
                        // Reopening the same menu restores the tab the user had selected, for
                        // example index 2, and uploads at once; a different menu starts at page 0.
                        if (bSameEddlItem)
                        {
                            tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;

                            ((IEddlBaseItem)mainWindow).Upload(true);
                        }
                        else
                        {
                            tabControl.SelectedIndex = 0;
                        }
                        // Only the selected page gets IsFocus, because the base Upload of a PAGE
                        // menu returns without reading while IsFocus is false. The TabControl is
                        // then inserted at position 0, so the pages sit above the other items.
                        EddlTabPageMenuView subEddlTabPageMenuView = tabControl.SelectedItem as EddlTabPageMenuView;
                        if (subEddlTabPageMenuView != null)
                        {
                            var item = subEddlTabPageMenuView.DataContext as EddlMenuViewModelBase;
                            if (item != null)
                            {
                                item.IsFocus = true;
                            }
                        }
                        (MenuAreaTabItem as MenuAreaView).MenuArea.Children.Insert(0, tabControl);

                    }
                    MenuAreaTabItem.IsSelected = true;

                    // With maxTabSize 1, an existing tab is removed before the new one is added,
                    // so the window holds one menu area at a time.
                    if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= this.maxTabSize)
                    {
                        MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
                    }
                    MenuAreaWindow.MenuAreaTabWindow.Items.Add(MenuAreaTabItem);
                    // Without tab pages, the frame is uploaded here; with tab pages, it is
                    // uploaded only on the same-item path above or later from a tab selection
                    // change.
                    if (tabControl.Items.Count == 0)
                    {
                        ((IEddlBaseItem)mainWindow).Upload(true);
                    }
                });
            }
            // Returns true in every case, including when BaseItem is not an IMenu and nothing is
            // built.
            return true;
        }

   
        #endregion

        /// <summary>
        /// Update view.
        /// </summary>
        internal void UploadMenuArea(List<ContentControl> chilidViewItems)
        {
            // Places the given views in a new menu area in list order; each view's DataContext
            // must be an IEddlBaseItem or the cast below throws. Unlike Load, it builds no
            // TabControl and reads no item information, and it always uploads the frame at the
            // end.
            var MenuAreaTabItem = new MenuAreaView();
            IWpfEddlCommunicateFunction mainWindow = MainFrame;
            var menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
            MenuAreaTabItem.DataContext = menuAreaViewModel;
            List<IEddlBaseItem> childItems = new List<IEddlBaseItem>();
            foreach (ContentControl childViewItem in chilidViewItems)
            {
                MenuAreaTabItem.MenuArea.Children.Add(childViewItem);
                childItems.Add((IEddlBaseItem)childViewItem.DataContext);
            }
            menuAreaViewModel.ViewModels = childItems;
            MenuAreaTabItem.IsSelected = true;
            IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;
            if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= this.maxTabSize)
            {
                MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
            }
            MenuAreaWindow.MenuAreaTabWindow.Items.Add(MenuAreaTabItem);
            ((IEddlBaseItem)mainWindow).Upload(true);
        }

        /// <summary>
        /// Load method when clicking the button. 
        /// </summary>
        /// <returns>Boolean</returns>
        public bool LoadFromButtonClick()
        {
            // Runs the same build as Load, so a click on the button of the open menu rebuilds its
            // area and restores the saved tab index.
            return this.Load();
        }

        /// <summary>
        /// Limit on the number of menu-area tabs kept in MenuAreaTabWindow; the comparison is
        /// &gt;=, so reaching the limit removes one tab before adding.
        /// </summary>
        private readonly uint maxTabSize = 1;
        /// <summary>
        /// True from the start of a Load build until the next TabControl selection change, which
        /// the handler then skips.
        /// </summary>
        private bool IsCreateState = false;

        /// <summary>
        /// Records the TabControl's selected index in the frame, moves IsFocus to the newly
        /// selected page, and starts a background upload of the frame once the frame's stored list
        /// is cleared.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the pages; only events whose
            // source is a TabControl are handled.
            if (sender is TabControl && e.Source is TabControl)
            {
                if (IsCreateState)
                {
                    IsCreateState = false;
                    return;
                }
                TabControl currentTabControl = sender as TabControl;
                IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null)
                {
                    // Saved before the negative check, so a cleared selection is stored as -1 and
                    // Load restores that value for the same menu.
                    MenuAreaWindow.SelectedTabControlIndex = currentTabControl.SelectedIndex;

                    if (currentTabControl.SelectedIndex < 0)
                    {
                        return;
                    }
                    // Items may be null, because Load adds a PAGE menu's view with an as-cast to
                    // EddlTabPageMenuView; the loop's cast passes null through to the check below.
                    foreach (EddlTabPageMenuView item in ((TabControl)sender).Items)
                    {
                        if (item != null)
                        {
                            var pageViewModel = item.DataContext as EddlMenuViewModelBase;
                            if (pageViewModel != null)
                            {
                                pageViewModel.IsFocus = false;
                            }
                        }
                    }
                    // Any failure while looking up the selected page or starting the task is
                    // swallowed, so the selection still changes, only without a refresh.
                    try
                    {
                        var _item = ((TabControl)sender).Items[currentTabControl.SelectedIndex] as EddlTabPageMenuView;
                        var item = _item.DataContext as EddlMenuViewModelBase;
                        item.IsFocus = true;
                        Task.Factory.StartNew(() =>
                        {
                            // Upload runs only when ClearStoredList invokes its callback, started
                            // from a Task.Factory.StartNew task; exceptions from Upload are
                            // swallowed as well.
                            this.MainFrame.ClearStoredList(() =>
                                {
                                    try
                                    {

                                        // Need to call to set values before executing post reads.
                                        ((IEddlBaseItem)this.MainFrame).Upload(true);

                                    }

                                    catch (Exception) { }
                                });
                        });
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
