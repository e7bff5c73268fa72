/*
 * Builds the touch view of an edit-display EDDL item when its button is pressed.
 * LoadFromButtonClick gathers the item's display ids and edit ids and asks the main frame for
 * their information. In the callback it creates a child view for each valid item through the view
 * factory and puts display items and edit items in separate areas. The result becomes the single
 * tab of the menu area window. SelectNode runs this load and marks the item as current.
 * IsCreateState ties a build to the next tab selection change, which is ignored, and to Load,
 * which uploads the main frame while the flag is set.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewsTouch;
using Welbetor.Dtm.EddlViewControl.Views.Factory;
using System;
using System.Linq;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows;
using System.Threading.Tasks;
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class EddlButtonEditDisplayViewModel : EddlEditDisplayViewModelBase
    {
        /// <summary>
        /// This limit keeps the menu area window to one tab: when the count has reached 1, the
        /// first tab is removed before the new one is added.
        /// </summary>
        private readonly uint maxTabSize = 1;

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlButtonEditDisplayViewModel rv = new EddlButtonEditDisplayViewModel();
            rv.BaseItem = _item;
            return rv;
        }
        private bool IsCreateState;
        /// <summary>
        /// Load uploads the whole main frame only while a build started by LoadFromButtonClick has
        /// not yet been cleared by a selection change. It returns true either way.
        /// </summary>
        public override bool Load()
        {
            if (IsCreateState)
            {
                IWpfEddlCommunicateFunction wpf = MainFrame;
                ((IEddlBaseItem)wpf).Upload(true);
            }

            return true;
        }

        /// <summary>
        /// Wraps already-created child controls in a new menu area tab, replaces the existing tab
        /// with it, then uploads the main frame.
        /// </summary>
        internal void UploadMenuArea(List<ContentControl> chilidViewItems)
        {
            IWpfEddlCommunicateFunction mainWindow = MainFrame;

            MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);

            StackPanel MenuArea = null;
            TabItem menuAreaTabItem = null;

            MenuAreaView menuAreaView = new MenuAreaView();
            menuAreaView.DataContext = menuAreaViewModel;
            MenuArea = menuAreaView.MenuArea;
            menuAreaTabItem = menuAreaView;

            List<IEddlBaseItem> childViewModelItems = new List<IEddlBaseItem>();

            foreach (ContentControl cc in chilidViewItems)
            {
                MenuArea.Children.Add(cc);
                // Each control's DataContext must be an EddlViewModelBase, or this cast throws.
                childViewModelItems.Add((EddlViewModelBase)cc.DataContext);
            }

            menuAreaViewModel.ViewModels = childViewModelItems;
            menuAreaTabItem.IsSelected = true;
            IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;
            if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= maxTabSize)
            {
                MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
            }
            MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);

            ((IEddlBaseItem)mainWindow).Upload(true);
        }

        public bool LoadFromButtonClick(string tabMenu = "")
        {
            // This becomes true when the item being opened has the same id as the window's current
            // item. That id match controls which tab is reselected and whether an upload follows.
            bool bSameEddlItem = false;
            IWpfEddlCommunicateFunction mainWindow = MainFrame;
            IEddlViewFactory classFactoryAdvancedUi = Welbetor.Dtm.EddlViewControl.ViewsTouch.ClassFactoryEddlView.CreateClassFactoryEddlView();
            if (this.BaseItem is IEditDisplay)
            {
                IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;
                if (MenuAreaWindow != null && MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
                {
                    uint itemId = ((EddlViewModelBase)MenuAreaWindow.CurrentEddlItem).BaseItem.id;
                    if (this.BaseItem.id == itemId)
                    {
                        bSameEddlItem = true;
                    }
                    else
                    {
                        // Opening a different item resets the stored tab index, so the new view
                        // starts on its first tab.
                        MenuAreaWindow.SelectedTabControlIndex = 0;
                    }
                }
                
                MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);

                StackPanel MenuArea = null;
                TabItem menuAreaTabItem = null;

                MenuAreaView menuAreaView = new MenuAreaView();
                menuAreaView.DataContext = menuAreaViewModel;
                MenuArea = menuAreaView.MenuArea;
                menuAreaTabItem = menuAreaView;

                var eddlItem = this.BaseItem as IEditDisplay;
                TabControl tabControl = new TabControl();
                tabControl.IsManipulationEnabled = true;
                Welbetor.Dtm.EddlViewControl.Utility.TabControlUtility.AddTouchChangeBehavior(tabControl);
                // Setting this before the handler is attached makes the next selection change on
                // the window be ignored, and lets Load upload in the meantime.
                IsCreateState = true;
                tabControl.SelectionChanged += tabControl_SelectionChanged;
                tabControl.Foreground = Brushes.Black;
                EditDisplayAreaView editDispAreaView = new EditDisplayAreaView();
                EditDisplayAreaViewModel vm = new EditDisplayAreaViewModel(ref mainWindow);
                editDispAreaView.DataContext = vm;

                // Display ids come first, then edit ids. For example, 2 display ids and 3 edit ids
                // give 5 entries, with the edit ids at indices 2 to 4.
                uint[] ItemId = new uint[eddlItem.disp_items.Count() + eddlItem.edit_items.Count()];
                int i = 0;

                foreach (uint id in eddlItem.disp_items)
                {
                    ItemId[i] = id;
                    i += 1;
                }
                foreach (uint id in eddlItem.edit_items)
                {
                    ItemId[i] = id;
                    i += 1;
                }

                // All view building happens in this callback. LoadFromButtonClick itself returns
                // true no matter what the callback finds.
                mainWindow.ReadEddlItemInformation(ItemId,
                    responseItems =>
                    {
                        List<IEddlBaseItem> childViewModelItems = new List<IEddlBaseItem>();

                        foreach (IItemBaseInformation baseItem in responseItems)
                        {
                            // Null responses and those with validity 0 are skipped, so they get no
                            // view and no view model.
                            if (baseItem != null && baseItem.validity != 0x00)
                            {
                                ContentControl cc = null;
                                cc = classFactoryAdvancedUi.CreateInstance(ref mainWindow, baseItem, QualifierType.NONE) as ContentControl;
                                if (cc is IMenuTreeNode)
                                {
                                    (cc as IMenuTreeNode).ParentNode = this;
                                }

                                if (cc != null)
                                {
                                    EddlViewModelBase viewModelItem = (EddlViewModelBase)cc.DataContext;
                                    // An id listed in both collections goes to the display area
                                    // only. Its view model is added to the list in every case.
                                    if (eddlItem.disp_items.Any(x => x == baseItem.id))
                                    {
                                        editDispAreaView.EditDisplay_Disp_Area.Children.Add(cc);
                                    }
                                    else if (eddlItem.edit_items.Any(x => x == baseItem.id))
                                    {
                                        editDispAreaView.EditDisplay_Edit_Area.Children.Add(cc);
                                    }
                                    childViewModelItems.Add(viewModelItem);
                                }
                            }
                        }

                        MenuArea.Children.Add(editDispAreaView);
                        menuAreaViewModel.ViewModels = childViewModelItems;
                        // The tab control is inserted at the top of the menu area only when it
                        // holds tabs. Its selection is restored from SelectedTabControlIndex.
                        if (tabControl.Items.Count > 0)
                        {
                            
                            // Reopening the same item restores its previous tab and uploads at
                            // once. A different item uses index 0, set above, without uploading
                            // here.
                            if (bSameEddlItem)
                            {
                                tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                                ((IEddlBaseItem)mainWindow).Upload(true);
                            }
                            else
                            {
                                tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                            }
                            EddlTabPageMenuView tab = tabControl.SelectedItem as EddlTabPageMenuView;
                            if (tab != null)
                            {
                                EddlMenuViewModelBase EddlMenuView = tab.DataContext as EddlMenuViewModelBase;
                                if (EddlMenuView != null)
                                {
                                    EddlMenuView.IsFocus = true;
                                }
                            }
                            MenuArea.Children.Insert(0, tabControl);
                        }
                        menuAreaTabItem.IsSelected = true;
                        // This applies the same one-tab limit as maxTabSize: the old tab is
                        // dropped before the new one is added.
                        if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= 1)
                        {
                            MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
                        }
                        MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);

                        // With no tabs, nothing else triggers an upload after a build, so the main
                        // frame is uploaded here.
                        if (tabControl.Items.Count == 0)
                        {
                            ((IEddlBaseItem)mainWindow).Upload(true);
                        }
                       
                    });

            }
            return true;
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is TabControl && e.Source is TabControl)
            {
                // The first selection change after a build only clears the flag. Later changes
                // record the index and refresh the data.
                if (IsCreateState)
                {
                    IsCreateState = false;
                    return;
                }
                TabControl tabControlSource = sender as TabControl;
                IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;

                if (MenuAreaWindow != null)
                {
                    // The index is stored even when it is -1, and that is the value the next build
                    // of the same item reuses.
                    MenuAreaWindow.SelectedTabControlIndex = tabControlSource.SelectedIndex;
                    if (tabControlSource.SelectedIndex < 0)
                    {
                        return;
                    }
                    // The foreach casts every tab to EddlTabPageMenuView. Focus is cleared on all
                    // pages before the selected one is focused.
                    foreach (EddlTabPageMenuView tab in (sender as TabControl).Items)
                    {

                        if (tab != null)
                        {
                            EddlMenuViewModelBase EddlMenuView = tab.DataContext as EddlMenuViewModelBase;
                            if (EddlMenuView != null)
                            {
                                EddlMenuView.IsFocus = false;
                            }
                        }
                    }

                    try
                    {

                        // If the selected tab is not a page view, tabPageMenuView is null and the
                        // dereference below throws. The outer catch swallows that, so no upload
                        // happens.
                        EddlTabPageMenuView tabPageMenuView = (sender as TabControl).Items[tabControlSource.SelectedIndex] as EddlTabPageMenuView;
                        EddlMenuViewModelBase eddlMenuView = tabPageMenuView.DataContext as EddlMenuViewModelBase;
                        eddlMenuView.IsFocus = true;
                        // The upload runs on a background task, after the main frame has cleared
                        // its stored list through the callback; exceptions from the upload are
                        // swallowed.
                        Task.Factory.StartNew(() =>
                        {
                            MainFrame.ClearStoredList(() =>
                            {
                                try
                                {
                                    ((IEddlBaseItem)MainFrame).Upload(true);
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
        /// <summary>
        /// LoadFromButtonClick returns true on every path. So whenever the main frame is an
        /// IWpfUiBaseFunction, this item becomes the current one and the window is refreshed.
        /// </summary>
        public override bool SelectNode(string tabMenu = "")
        {
            bool result = LoadFromButtonClick(tabMenu);
            if (result)
            {
                IWpfUiBaseFunction MenuAreaWindow = MainFrame as IWpfUiBaseFunction;

                if (MenuAreaWindow != null)
                {
                    MenuAreaWindow.CurrentEddlItem = this;
                    (MenuAreaWindow as IEddlBaseItem).Refresh();
                }
            }
            // The result is always true, whatever the load did.
            return true;
        }
    }
}
