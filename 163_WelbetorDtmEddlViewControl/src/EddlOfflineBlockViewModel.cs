/*
 * Builds and drives an offline EDDL menu, where each child pairs a reference item with an editable
 * item. Load picks the menu entries that are not row breaks, column breaks, separators or strings,
 * asks the main frame (as IOfflineCommunicateFunction) for their information, builds child views
 * with ClassFactoryEddlOfflineView, fills values through Refresh and attaches the views to View.
 * Upload, Download, Refresh, RefreshOffline and the persistence methods all work on the shared
 * childItems list and reach the main frame through asynchronous callbacks. Upload on block, table
 * or window styles clears CopyButtonEnabled, and the end of Refresh sets it again. MainFrame and
 * View must be set, and Load must have run, before the other methods have children to work on.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;

using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Welbetor.Dtm.EddlViewControl.Properties;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Represents a EDDL block with offline menu for displaying and editing data. 
    /// </summary>
    public class EddlOfflineBlockViewModel : EddlMenuViewModelBase
    {
        /// <summary>
        /// Creates the view model with BaseItem set to the given item information; the child lists
        /// stay empty until Load runs.
        /// </summary>
        static public IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item)
        {
            return new EddlOfflineBlockViewModel()
            {
                BaseItem = _item
            };
        }

        /// <summary>
        /// Starts true, so the bound buttons are enabled before any upload has begun.
        /// </summary>
        private bool copyButtonEnabled = true;
        /// <summary>
        /// Gets the Button enabled of the Target Refleshbutton, the Calculated button, and the Write Button.
        /// </summary>
        public bool CopyButtonEnabled
        {
            get { return copyButtonEnabled; }
            set
            {
                copyButtonEnabled = value;
                // The name passed must match the property name exactly, or bound buttons will not
                // re-read the value.
                OnPropertyChanged("CopyButtonEnabled");
            }
        }

        /// <summary>
        /// Initializes a new instance of the EddlBlockViewModel class for Programming.
        /// </summary>
        public EddlOfflineBlockViewModel()
        {
            // Empty lists let the enumerations in Upload, DownloadItem and the persistence methods
            // run over nothing on an instance that has not been loaded yet.
            childViewItems = new List<ContentControl>();
            childItems = new List<IEddlBaseItem>();
        }
        /// <summary>
        /// Create the item of the EddlEditorOfflineBlockViewModel.
        /// </summary>
        /// <returns>Returns false if an error occurs.</returns>
        public override bool Load()
        {
            // Sized for every menu entry but filled only with ids of data entries; for example,
            // five entries of which two are separators give itemIndex 3, and the array is then
            // trimmed to 3.
            uint[] items = new uint[menuItem.items.Count()];

            int itemIndex = 0;
            foreach (MENU_ITEM menuObject in menuItem.items)
            {
                // The same four-qualifier filter is repeated in Refresh, RefreshOffline and here;
                // the three must stay in step so the same ids are requested each time.
                if (menuObject.qual != QualifierType.ROWBREAK_ITEM
                    && menuObject.qual != QualifierType.COLUMNBREAK_ITEM
                    && menuObject.qual != QualifierType.SEPARATOR_ITEM
                    && menuObject.qual != QualifierType.STRING_ITEM
                    )
                {
                    items[itemIndex] = menuObject.id;
                    itemIndex++;
                }
            }

            //If the Item.id cannot be obtained, leave this method.
            if (itemIndex == 0) return true;
            // Trimming drops the unused trailing slots, so their default zero values are not
            // requested as ids.
            Array.Resize(ref items, itemIndex);

            // Get the information of Item.id.
            this.GetItemBaseInformationOffline(items.ToArray(),
                (refBaseItems, editBaseItems, customInfo) =>
            {
                // Runs when the main frame returns reference items, edit items and custom display
                // settings for the requested ids.
                ClassFactoryEddlOfflineView classFactory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();

                // Copied into a local because CreateInstance takes the frame by ref, and a
                // property cannot be passed by ref.
                IWpfEddlCommunicateFunction mainFrame = MainFrame;
                // Fresh lists make the rebuild replace any children created by an earlier Load
                // instead of adding to them.
                childViewItems = new List<ContentControl>();
                childItems = new List<IEddlBaseItem>();

                // Create an information list of Item.id.
                foreach (MENU_ITEM menuObject in menuItem.items)
                {
                    MENU_ITEM itemVar = new MENU_ITEM();
                    // Stays null for entries that have no matching reference item, such as breaks,
                    // separators, strings or ids the frame did not return, so those entries get no
                    // child.
                    ContentControl varViewItem = null;
                    foreach (IItemBaseInformation refBaseItem in refBaseItems)
                    {
                        if (menuObject.id == refBaseItem.id)
                        {
                            // First requires at least one edit item with the same id; with none it
                            // throws InvalidOperationException. If several reference items share
                            // an id, the last match creates the view.
                            var editItems = editBaseItems.Where(one => refBaseItem.id == one.id);
                            itemVar = menuObject;
                            varViewItem = classFactory.CreateInstance(ref mainFrame,
                                refBaseItem,
                                editItems.First(),
                                itemVar.qual);
                        }
                    }
                    if (varViewItem != null)
                    {
                        foreach (var customItem in customInfo.CustomItems)
                        {
                            // Each DataContext is expected to be an offline variable; custom
                            // settings are matched by symbol name, and hidden items are collapsed
                            // but still added, so they still take part in loading, uploading and
                            // downloading.
                            if(((EddlOfflineVariableViewModelBase)varViewItem.DataContext).SymName == customItem.sym_name)
                            {
                                if(!customItem.Visible)
                                    varViewItem.Visibility = Visibility.Collapsed;
                            }
                        }
                        childViewItems.Add(varViewItem);
                        childItems.Add((IEddlBaseItem)varViewItem.DataContext);
                    }
                }
                // Symbol names of every returned reference item, used to fetch the stored dataset
                // values for them.
                List<string> symNames = new List<string>();
                foreach (IItemBaseInformation refBaseItem in refBaseItems)
                {
                    symNames.Add(refBaseItem.sym_name);
                }
                GetDatasetValue(symNames,
                    (valueList, editValueList) =>
                    {
                        // Refresh runs on a worker task, and the callback waits at most 30000 ms
                        // (30 seconds) for it before returning.
                        Task task = Task.Factory.StartNew(() =>
                        {
                            Refresh(valueList, editValueList);
                        });
                        task.Wait(30000);
                    });

                // Create and Append child object. 
                foreach (IEddlBaseItem childItem in childItems)
                {
                    // Each child loads inside its own try block, so one child that throws does not
                    // stop the rest from loading or the views from being attached below.
                    try
                    {
                        childItem.Load();
                    }
                    catch
                    {
                    }
                }


                // After the views are handed to View the list is cleared, while childItems stays
                // as the model list that the other methods use.
                IEddlViewBase item = View as IEddlViewBase;
                foreach (ContentControl childViewItem in childViewItems)
                {
                    item.AddChildView(childViewItem);
                }
                childViewItems.Clear();
            });
            return true;
        }
        /// <summary>
        /// Set before the write is sent and cleared in its callback or on an exception; while it is
        /// set, further Download calls return true without sending anything.
        /// </summary>
        bool isDownloading;
        /// <summary>
        /// Download the value of an MENU_ITEM to the object dictionary.
        /// </summary>
        /// <returns></returns>
        public override bool Download()
        {
            // Saved so the cursor can be restored whether the write completes or throws.
            var org = Mouse.OverrideCursor;
            try
            {
                // DownloadItem builds a new dictionary on each read; when it is empty there is
                // nothing to write, which counts as success.
                if (DownloadItem.Count == 0) return true;
                if (isDownloading) return true;
                Mouse.OverrideCursor = Cursors.Wait;
                isDownloading = true;
                // The callback restores the cursor, re-reads all values with Upload(true), passes
                // the write results to each child's Download, and only then clears the flag.
                MainFrame.SetItemValue(DownloadItem,
                    (resultList) =>
                    {
                        Mouse.OverrideCursor = org;
                        Upload(true);
                        foreach (IEddlBaseItem item in childItems)
                        {
                            ((EddlOfflineVariableViewModelBase)item).Download(resultList);
                        }
                        isDownloading = false;
                    });
                return true;
            }
            catch (Exception)
            {
                // Same cleanup as the callback, so a throw neither leaves the wait cursor showing
                // nor blocks later downloads.
                Mouse.OverrideCursor = org;
                Upload(true);
                isDownloading = false;
                return false;
            }
        }
        /// <summary>
        /// Upload the value of an MENU_ITEM to the object dictionary.
        /// </summary>
        /// <param name="all_parameter">True if all parameter should be read, otherwise false.</param>
        /// <returns>TRUE if no error occurs, otherwise FALSE.</returns>
        public override bool Upload(bool all_parameter = true)
        {
            // Only block, table and window styles read values; any other style returns true
            // without doing anything.
            if (Style == MenuStyle.BLOCK
                || Style == MenuStyle.TABLE
                || Style == MenuStyle.WINDOW)
            {
                // Stays disabled until Refresh finishes, which sets it back to true.
                CopyButtonEnabled = false;

                List<string> symNames = new List<string>();

                // Refresh information of subordinate item.
                foreach (IEddlBaseItem childItem in childItems)
                {
                    if (childItem is EddlOfflineVariableViewModelBase)
                    {
                        // Children whose Handling has bit 0 clear are neither reset nor read; for
                        // example, Handling 2 gives 2 & 1 = 0 and is skipped, while 3 is read.
                        if (((int)((EddlOfflineVariableViewModelBase)childItem).Handling & 1) == 0)
                            continue;
                        EddlOfflineVariableViewModelBase variable = childItem as EddlOfflineVariableViewModelBase;
                        variable.ResetValues();
                        symNames.Add(variable.SymName);
                    }
                    // Nested menus upload themselves recursively rather than adding their names to
                    // this read.
                    if (childItem is EddlMenuViewModelBase)
                    {
                        EddlMenuViewModelBase menu = childItem as EddlMenuViewModelBase;
                        menu.Upload(true);
                    }
                }

                // Read the value from memory.
                MainFrame.GetItemValue(symNames,
                    (responses, responseCodes, deviceStatuses, commError) =>
                    {
                        // Only raw values are passed, so ItemValueOffline on the children is left
                        // unchanged by this read.
                        Refresh(responses);
                        // Checked after the values are shown, so a disconnect during the read
                        // still shows whatever arrived before the message.
                        if (!MainFrame.GetCommunicationStatus())
                        {
                            MainFrame.ShowMessageBox(Resources.STR_DISCONNECT_DURING_UPLOAD);
                        }
                    });

                return true;
            }

            return true;
        }

        /// <summary>
        /// Refresh the displayed value.
        /// </summary>
        /// <param name="varItems">rawdata : sym_name - value.</param>
        /// <param name="varEditItems">rawdata : sym_name - editValue.</param>
        /// <returns></returns>
        public bool Refresh(Dictionary<string, byte[]> varItems, Dictionary<string, byte[]> varEditItems = null)
        {
            // Rebuilds the id list with the same filter as Load so item information is fetched
            // again before the values are applied.
            List<uint> items = new List<uint>();
            foreach (MENU_ITEM menuObject in menuItem.items)
            {
                if (menuObject.qual != QualifierType.ROWBREAK_ITEM
                    && menuObject.qual != QualifierType.COLUMNBREAK_ITEM
                    && menuObject.qual != QualifierType.SEPARATOR_ITEM
                    && menuObject.qual != QualifierType.STRING_ITEM
                    )
                {
                    items.Add(menuObject.id);
                }
            }

            GetItemBaseInformationOffline(items.ToArray(),
                (refBaseItems, editBaseItems) =>
                {
                    // Null entries are dropped so the id matching below does not dereference them.
                    refBaseItems = refBaseItems.Where(one => one != null).ToArray();
                    editBaseItems = editBaseItems.Where(one => one != null).ToArray();
                    // MainFrame must be a UserControl; its Dispatcher.Invoke runs the view updates
                    // synchronously on the UI thread, and the value refresh further down starts
                    // only after they return.
                    UserControl userControl = MainFrame as UserControl;
                    userControl.Dispatcher.Invoke(new Action(delegate
                    {
                        // Refresh an displayed items.
                        var updatedItems = 0;
                        foreach (var iib in refBaseItems)
                        {
                            // Children are matched by Id, and each match gets the newly read
                            // reference information.
                            var targetItems = from one in childItems.Where(one => ((EddlViewModelBase)one).Id == iib.id) select ((EddlViewModelBase)one);
                            foreach (var item in targetItems)
                            {
                                item.BaseItem = iib;
                            }
                            updatedItems += targetItems.Count();
                        }
                        foreach (var iib in editBaseItems)
                        {
                            // Every child with a matching id is treated as an offline variable and
                            // receives the new edit information.
                            var targetItems = from one in childItems.Where(one => ((EddlViewModelBase)one).Id == iib.id) select ((EddlOfflineVariableViewModelBase)one);
                            foreach (var item in targetItems)
                            {
                                item.EditBaseItem = iib;
                            }
                            updatedItems += targetItems.Count();
                        }
                        var failedCount = from one in childItems
                                          where refBaseItems.Where(bi => bi.id == ((EddlViewModelBase)one).BaseItem.id).Count() == 0
                                          select one;
                        // Each child is rebuilt against its current main frame and view through
                        // ref locals, after both kinds of information have been replaced.
                        foreach (var childItem in childItems)
                        {
                            var editVar = childItem as EddlViewModelBase;
                            var createMainFrame = editVar.MainFrame;
                            var createView = editVar.View as ContentControl;
                            ((EddlOfflineVariableViewModelBase)editVar).Create(ref createMainFrame, ref createView);
                        }
                        IEddlViewBase eddlView = View as IEddlViewBase;
                        // Hands the whole child list to the view so the displayed rows match the
                        // updated models.
                        eddlView.UpdateData(childItems);


                        return;
                    }));


                    // Refresh values.
                    foreach (IEddlBaseItem childItem in childItems)
                    {
                        EddlOfflineVariableViewModelBase var = childItem as EddlOfflineVariableViewModelBase;
                        // A child whose symbol name has a value gets ItemValue, and also
                        // ItemValueOffline when edit values were supplied; a non-empty edit
                        // dictionary must then hold the same symbol name, or the indexer throws
                        // KeyNotFoundException. Every child ends with Upload(true).
                        if (varItems.ContainsKey(var.SymName))
                        {
                            ((EddlOfflineVariableViewModelBase)childItem).ItemValue = varItems[var.SymName];
                            if (varEditItems != null && varEditItems.Count() != 0)
                                ((EddlOfflineVariableViewModelBase)childItem).ItemValueOffline = varEditItems[var.SymName];
                            ((EddlOfflineVariableViewModelBase)childItem).Upload(true);
                        }
                        else
                        {
                            ((EddlOfflineVariableViewModelBase)childItem).Upload(true);
                        }
                    }

                    // Re-enables the buttons that Upload disabled when the read started.
                    CopyButtonEnabled = true;
                });

            return true;
        }
        /// <summary>
        /// Refresh the edited value and displayed value.
        /// </summary>
        /// <returns></returns>
        public bool RefreshOffline()
        {
            // Unlike Refresh, this replaces only the edit information, rebuilds the children and
            // updates the view; it applies no values, makes no dispatcher call and leaves
            // CopyButtonEnabled as it is.
            List<uint> items = new List<uint>();
            foreach (MENU_ITEM menuObject in menuItem.items)
            {
                if (menuObject.qual != QualifierType.ROWBREAK_ITEM
                    && menuObject.qual != QualifierType.COLUMNBREAK_ITEM
                    && menuObject.qual != QualifierType.SEPARATOR_ITEM
                    && menuObject.qual != QualifierType.STRING_ITEM
                    )
                {
                    items.Add(menuObject.id);
                }
            }

            GetItemBaseInformation(items.ToArray(),
                (editBaseItems) =>
                {
                    // Refresh an displayed items.
                    var updatedItems = 0;
                    foreach (var iib in editBaseItems)
                    {
                        var targetItems = from one in childItems.Where(one => ((EddlViewModelBase)one).Id == iib.id) select ((EddlOfflineVariableViewModelBase)one);
                        foreach (var item in targetItems)
                        {
                            item.EditBaseItem = iib;
                        }
                        updatedItems += targetItems.Count();
                    }
                    foreach (var childItem in childItems)
                    {
                        var editVar = childItem as EddlViewModelBase;
                        var createMainFrame = editVar.MainFrame;
                        var createView = editVar.View as ContentControl;
                        ((EddlOfflineVariableViewModelBase)editVar).Create(ref createMainFrame, ref createView);
                    }
                    IEddlViewBase viewBase = View as IEddlViewBase;
                    viewBase.UpdateData(childItems);
                });
            return true;
        }
        /// <summary>
        /// Getting the download item list.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // Merges the pending writes of all offline children; when two children report the
                // same key, the later child's value replaces the earlier one.
                Dictionary<string, byte[]> downloadItem = new Dictionary<string, byte[]>();

                foreach (IEddlBaseItem item in childItems)
                {
                    if (item is EddlOfflineVariableViewModelBase)
                    {
                        var childDownloadItem = item.DownloadItem;
                        foreach (var it in childDownloadItem)
                        {
                            downloadItem[it.Key] = it.Value;
                        }
                    }
                }
                return downloadItem;
            }
        }
        /// <summary>
        /// Load dragon data for variables(editVar, refvar).
        /// </summary>
        /// <param name="persistentData">Data of file persistent's data.</param>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // Each child is expected to be an offline variable; after loading the stored data it
            // runs both UploadDragonXData and UploadRefDragonXData, under a wait cursor that is
            // restored at the end.
            var org = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            foreach (IEddlBaseItem item in childItems)
            {
                var offlineItem = item as EddlOfflineVariableViewModelBase;
                offlineItem.LoadPersistentData(persistentData);
                offlineItem.UploadDragonXData();
                offlineItem.UploadRefDragonXData();
            }
            Mouse.OverrideCursor = org;
        }

        /// <summary>
        /// Write data to be stored in the file for the variables(editVar, refvar).
        /// </summary>
        /// <param name="persistentData">Data of file persistent's data.</param>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            foreach (IEddlBaseItem item in childItems)
            {
                EddlOfflineVariableViewModelBase offlineItem = item as EddlOfflineVariableViewModelBase;
                // A child is skipped only when both its reference and edit validity are Invalid;
                // one valid side is enough for it to be saved.
                if (offlineItem.Validity == (byte)Validations.Invalid
                    && offlineItem.EditValidity == (byte)Validations.Invalid)
                {
                    continue;
                }
                offlineItem.SavePersistentData(persistentData);
            }
        }
        /// <summary>
        /// Copies the load variable to the offline variable.
        /// </summary>
        public void CopyLoadVariables2OfflineVariables()
        {
            foreach (IEddlBaseItem item in childItems)
            {
                EddlOfflineVariableViewModelBase offlineItem = item as EddlOfflineVariableViewModelBase;
                // After each copy the child runs UploadDragonXData and the main frame copies that
                // item by Id.
                offlineItem.CopyLoadVariables2OfflineVariables();
                offlineItem.UploadDragonXData();
                MainFrame.Copy2DdsData(offlineItem.Id);
            }
            { // Refresh edit information. This processing is for refreshing the information that is not in this object but the structure.
                // Runs once after the loop; MainFrame must implement IOfflineCommunicateFunction
                // here.
                var offlineMainFrame = this.MainFrame as IOfflineCommunicateFunction;
                offlineMainFrame.RefreshEditBaseItem();
            }
        }

        /// <summary>
        /// Dynamic create and append view and viewmodel.
        /// </summary>
        /// <param name="refBaseItem">The IItemBaseInformation reference item.</param>
        /// <param name="editBaseItem">The IItemBaseInformation editable item.</param>
        public void AppendItem(IItemBaseInformation refBaseItem, IItemBaseInformation editBaseItem)
        {
            // Creates a child only for menu entries whose id equals refBaseItem.id and appends it
            // to the existing lists instead of rebuilding them.
            ClassFactoryEddlOfflineView classFactory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();
            IWpfEddlCommunicateFunction mainFrame = MainFrame;

            foreach (MENU_ITEM menuObject in menuItem.items)
            {
                MENU_ITEM itemVar = new MENU_ITEM();
                ContentControl varViewItem = null;
                if (menuObject.id == refBaseItem.id)
                {
                    itemVar = menuObject;
                    varViewItem = classFactory.CreateInstance(ref mainFrame,
                        refBaseItem,
                        editBaseItem,
                        itemVar.qual);
                }
                if (varViewItem != null)
                {
                    childViewItems.Add(varViewItem);
                    childItems.Add((IEddlBaseItem)varViewItem.DataContext);
                }
            }
            // Load runs again for every child, including those created earlier, while only the
            // newly created views are attached below.
            foreach (IEddlBaseItem childItem in childItems)
            {
                try
                {
                    childItem.Load();
                }
                catch
                {
                }
            }

            IEddlViewBase item = View as IEddlViewBase;
            foreach (ContentControl childViewItem in childViewItems)
            {
                item.AddChildView(childViewItem);
            }
            childViewItems.Clear();

        }


        #region protected
        /// <summary>
        /// Get the information of the specified id from HART-MF.
        /// </summary>
        /// <param name="itemIds">ID list.</param>
        /// <param name="callbackAction">Callback action excutes on async task completed.</param>
        private void GetItemBaseInformationOffline(uint[] itemIds,
            Action<IItemBaseInformation[], IItemBaseInformation[]> callbackAction = null)
        {
            // Both checks throw ArgumentNullException before any request is made; a callback must
            // be supplied, since it is invoked without a null check.
            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }
            var offlineMainFrame = MainFrame as IOfflineCommunicateFunction;
            if (null == offlineMainFrame)
            {
                throw new ArgumentNullException("offlineMainFrame");
            }
            // This two-array form serves Refresh; the three-argument overload below also returns
            // the custom settings that Load uses for visibility.
            offlineMainFrame.ReadEddlItemInformationOffline(itemIds,
                (items1, items2) =>
                {
                    callbackAction(items1, items2);
                });


            return;

        }

        /// <summary>
        /// Get the information of the specified id from HART-MF.
        /// </summary>
        /// <param name="itemIds">ID list.</param>
        /// <param name="callbackAction">Callback action excutes on async task completed.</param>
        private void GetItemBaseInformationOffline(uint[] itemIds,
            Action<IItemBaseInformation[], IItemBaseInformation[], CustomInfo> callbackAction = null)
        {
            // Same precondition checks as the two-array overload above.
            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }
            var offlineMainFrame = MainFrame as IOfflineCommunicateFunction;
            if (null == offlineMainFrame)
            {
                throw new ArgumentNullException("offlineMainFrame");
            }
            // The returned CustomInfo is passed straight to the callback, where Load uses its
            // CustomItems to collapse hidden children.
            offlineMainFrame.ReadEddlItemInformationOffline(itemIds,
                (items1, items2, customInfo) =>
                {
                    callbackAction(items1, items2, customInfo);
                });


            return;

        }
        #endregion
    }
}
