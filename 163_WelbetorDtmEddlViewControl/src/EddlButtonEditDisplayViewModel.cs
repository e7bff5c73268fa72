/*
 * Shows an EDIT_DISPLAY item when its button is clicked. LoadFromButtonClick collects the display
 * and edit item ids and asks the main frame for their information. It builds one view per usable
 * item through the view class factory and puts them in a new menu-area tab, which replaces the
 * existing tab in the main frame's tab window. The TabControl created there sends tab changes to
 * tabControl_SelectionChanged, which stores the chosen index on the main frame, then clears the
 * main frame's stored list and uploads. IsCreateState links these steps: LoadFromButtonClick sets
 * it, the handler's first call only clears it, and Load uploads only while it is still set.
 * UploadMenuArea wraps an already built list of child views in a tab the same way.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using Welbetor.Dds.Hart;
    using System;
    using System.Threading.Tasks;

	/// <summary>
	/// EddlButtonEditDisplayViewModel.
	/// </summary>
	public class EddlButtonEditDisplayViewModel : EddlEditDisplayViewModelBase
	{
		/// <summary>
		/// Max tab size.
		/// </summary>
		private uint maxTabSize = 1;

        /// <summary>
        /// create status flag for tab selection.
        /// </summary>
        private bool IsCreateState = false;

		/// <summary>
		/// Create.
		/// </summary>
		/// <param name="_item">Base item.</param>
		/// <returns>EddlButtonEditDisplayViewModel.</returns>
		public static new IEddlBaseItem CreateInstance(IItemBaseInformation _item)
		{
			// Hides the base CreateInstance, which builds a plain EddlMenuViewModelBase; only the
			// base item is set here, while in the base class MainFrame is assigned by Create.
			EddlButtonEditDisplayViewModel instance = new EddlButtonEditDisplayViewModel();
			instance.BaseItem = _item;
			return instance;
		}

		/// <summary>
		/// This method is called after view show.
		/// </summary>
		/// <returns>bool.</returns>
		public override bool Load()
		{
            // The base Load is not called, so its item-information read does not run; an upload
            // happens only while a TabControl built by LoadFromButtonClick has not yet reported
            // its first selection change.
            if (this.IsCreateState)
            {
                // Write to device action.
                (this.MainFrame as IEddlBaseItem).Upload();
            }

			return true;
		}

		/// <summary>
		/// MenuArea upload.
		/// </summary>
		/// <param name="chilidViewItems">Child item list.</param>
		internal void UploadMenuArea(List<ContentControl> chilidViewItems)
		{
			// ItemPanelをタブに追加
			MenuAreaView menuAreaView = new MenuAreaView();
			// A local copy is needed because the view model constructor takes the frame by ref,
			// which a property cannot be passed as.
			IWpfEddlCommunicateFunction v = this.MainFrame;
			MenuAreaViewModel menuAreaModel = new MenuAreaViewModel(ref v);
			menuAreaView.DataContext = menuAreaModel;
			List<IEddlBaseItem> items = new List<IEddlBaseItem>();
			foreach (ContentControl childViewItem in chilidViewItems)
			{
				menuAreaView.MenuArea.Children.Add(childViewItem);
                // Each child view's DataContext must be an EddlViewModelBase or the cast throws;
                // the collected models become the tab's ViewModels.
                items.Add((EddlViewModelBase)childViewItem.DataContext);
			}

			menuAreaModel.ViewModels = items;
			menuAreaView.IsSelected = true;
			IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;
			// maxTabSize is 1, so with one tab open the count 1 reaches the limit, index 0 is
			// removed and adding the new tab leaves the count at 1; at most one tab is removed per
			// call.
			if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= this.maxTabSize)
			{
				MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
			}
			
			MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaView);
            // Write to device action.
            (v as IEddlBaseItem).Upload();
		}

		/// <summary>
		/// Load from button click.
		/// </summary>
		/// <returns>bool.</returns>
		public bool LoadFromButtonClick()
		{
            bool bSameEddlItem = false;
            IWpfEddlCommunicateFunction mainWindow = this.MainFrame;
            ClassFactoryEddlView classFactoryEddlView = ClassFactoryEddlView.CreateClassFactoryEddlView();

            // Nothing is built unless the base item is an EDIT_DISPLAY; true is returned either
            // way.
            if (this.BaseItem is IEditDisplay)
            {
                IWpfUiBaseFunction MenuAreaWindow = this.MainFrame as IWpfUiBaseFunction;

                // only first
                if (MenuAreaWindow != null)
                {
                    // The same id as the item currently shown keeps the stored tab index so it can
                    // be restored below; a different item resets it to 0.
                    if (MenuAreaWindow.CurrentEddlItem is IEddlViewModelBase)
                    {
                        uint sameItemId = (MenuAreaWindow.CurrentEddlItem as EddlViewModelBase).BaseItem.id;
                        if (this.BaseItem.id == sameItemId)
                        {
                            bSameEddlItem = true;
                        }
                        else
                        {
                            MenuAreaWindow.SelectedTabControlIndex = 0;
                        }
                    }
                }

                MenuAreaView menuAreaTabItem = new MenuAreaView();
                MenuAreaViewModel menuAreaViewModel = new MenuAreaViewModel(ref mainWindow);
                menuAreaTabItem.DataContext = menuAreaViewModel;

                IEditDisplay eddlItem = this.BaseItem as IEditDisplay;
                TabControl tabControl = new TabControl();
                // Set before the handler is attached so that the new TabControl's first
                // SelectionChanged is ignored and Load still uploads.
                IsCreateState = true;
                tabControl.SelectionChanged += new SelectionChangedEventHandler(this.tabControl_SelectionChanged);

                tabControl.Background = null;
                tabControl.Foreground = Brushes.Black;

                EditDisplayAreaView editDispAreaView = new EditDisplayAreaView();
                EditDisplayAreaViewModel editDispAreaModel = new EditDisplayAreaViewModel(ref mainWindow);
                editDispAreaView.DataContext = editDispAreaModel;

                // Ids are packed display items first, then edit items, into one request; for
                // example disp_items {10, 11} and edit_items {20} give [10, 11, 20].
                uint[] array = new uint[eddlItem.disp_items.Count() + eddlItem.edit_items.Count()];
                int count = 0;
                int disp_count = eddlItem.disp_items.Count();
                int edit_count = eddlItem.edit_items.Count();
                foreach(var disp_item in eddlItem.disp_items)
                {
                    array[count] = disp_item;
                    count++;
                }
                foreach(var edit_item in eddlItem.edit_items)
                {
                    array[count] = edit_item;
                    count++;
                }
                mainWindow.ReadEddlItemInformation(array, (responseItems) =>
                {
                    List<IEddlBaseItem> viewModels = new List<IEddlBaseItem>();
                    IWpfEddlCommunicateFunction mainFrame = this.MainFrame;
                    foreach (var baseItem in responseItems)
                    {
                        // Null results, items with validity 0 and items the factory builds no view
                        // for are all skipped.
                        if (baseItem == null || baseItem.validity == 0)
                        {
                            continue;
                        }

                        ContentControl control = classFactoryEddlView.CreateInstance(ref mainWindow, baseItem, QualifierType.NONE);
                        if (control == null)
                        {
                            continue;
                        }

                        EddlViewModelBase viewModelBase = (EddlViewModelBase)control.DataContext;

                        // An id in disp_items goes to the display area, otherwise one in
                        // edit_items goes to the edit area, so an id in both lands only in the
                        // display area; the model is added to ViewModels even if it matched
                        // neither.
                        if (eddlItem.disp_items.Any(i => i == baseItem.id))
                        {
                            editDispAreaView.EditDisplay_Disp_Area.Children.Add(control);
                        }
                        else if(eddlItem.edit_items.Any(i => i == baseItem.id))
                        {
                            editDispAreaView.EditDisplay_Edit_Area.Children.Add(control);
                        }
                        viewModels.Add(viewModelBase);
                    }

                    menuAreaTabItem.MenuArea.Children.Add(editDispAreaView);
                    menuAreaViewModel.ViewModels = viewModels;
                    // With tabs present, the same item restores the stored index and uploads at
                    // once, while another item selects the first tab and does not upload here.
                    if(tabControl.Items.Count > 0)
                    {
                        if (bSameEddlItem)
                        {
                            tabControl.SelectedIndex = MenuAreaWindow.SelectedTabControlIndex;
                            (mainWindow as IEddlBaseItem).Upload();
                        }
                        else  // other item
                        {
                            tabControl.SelectedIndex = 0;
                        }

                        EddlTabPageMenuView selectedTabItem = tabControl.SelectedItem as EddlTabPageMenuView;
                        if (selectedTabItem != null)
                        {
                            EddlMenuViewModelBase tabItemModel = selectedTabItem.DataContext as EddlMenuViewModelBase;
                            if (tabItemModel != null)
                            {
                                tabItemModel.IsFocus = true;
                            }
                        }
                        // Inserting at 0 places the tab strip above the edit-display area added
                        // just before.
                        menuAreaTabItem.MenuArea.Children.Insert(0, tabControl);
                    }
                    menuAreaTabItem.IsSelected = true;
                    // Same single-tab replacement as UploadMenuArea, with the limit written as 1.
                    if (MenuAreaWindow.MenuAreaTabWindow.Items.Count >= 1)
                    {
                       MenuAreaWindow.MenuAreaTabWindow.Items.RemoveAt(0);
                    }

                    // The upload below covers only the case with no tabs, where neither branch
                    // above ran it.
                    MenuAreaWindow.MenuAreaTabWindow.Items.Add(menuAreaTabItem);
                    // Write to device action.
                    if (tabControl.Items.Count == 0)
                    {
                        (mainWindow as IEddlBaseItem).Upload();
                    }
                });
            }

			return true;
		}

		/// <summary>
		/// Control selection changed event handler.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event arg.</param>
		private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Checking e.Source drops SelectionChanged events that bubble up from other selector
			// controls inside the tab pages, such as lists or combo boxes.
			if (sender is TabControl && e.Source is TabControl)
			{
                if (IsCreateState)
                {
                    IsCreateState = false;
                    return;
                }

				TabControl tabControl = sender as TabControl;
				IWpfUiBaseFunction mainFrame = this.MainFrame as IWpfUiBaseFunction;

				if (mainFrame != null)
				{
					// The index is stored before the range check, so a cleared selection saves -1,
					// which a later click on the same item would restore.
					mainFrame.SelectedTabControlIndex = tabControl.SelectedIndex;

					if (tabControl.SelectedIndex < 0)
					{
						return;
					}

					// Focus is cleared on every tab model first, leaving only the selected one
					// focused.
					foreach (EddlTabPageMenuView item in ((TabControl)sender).Items)
					{
						if (item != null)
						{
							EddlMenuViewModelBase model = item.DataContext as EddlMenuViewModelBase;
							if (model != null)
							{
								model.IsFocus = false;
							}
						}
					}

					// If the selected tab is not an EddlTabPageMenuView carrying an
					// EddlMenuViewModelBase, the resulting exception is caught here and no upload
					// starts.
					try
					{
						EddlTabPageMenuView tabItem = ((TabControl)sender).Items[tabControl.SelectedIndex] as EddlTabPageMenuView;
						EddlMenuViewModelBase model = tabItem.DataContext as EddlMenuViewModelBase;
						model.IsFocus = true;
						// The work runs on a task: the main frame's stored list is cleared, and
						// the upload runs in the callback passed to ClearStoredList, with any
						// exception from it discarded.
						Task.Factory.StartNew(() => 
						{
							this.MainFrame.ClearStoredList(() => {
									try
									{
                                        (this.MainFrame as IEddlBaseItem).Upload();
									}
									catch (Exception exJob)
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
	}
}
