/*
 * Holds the children of an offline EDDL menu block and moves their values between those children,
 * the main frame's dataset and the device. Load keeps the ids of menu items other than row breaks,
 * column breaks, separators and strings, and reads reference and edit item information from the
 * offline main frame. It then builds one control per matching item through the offline class
 * factory, filters the controls by the custom info, fills values from the dataset and hands the
 * views to the block's view. Download sends the merged values of the offline variable children
 * with SetItemValue and then calls Upload, which reads values back and calls Reload. Reload,
 * Refresh and RefreshOffline re-read item information and rebuild or update the children. These
 * methods share the childItems list and the main frame's IsUnderReload and IsUnderRefresh flags;
 * RefreshOffline refuses to start while IsUnderReload is set. All main frame calls are callback
 * based, so a method may return before its callback has run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Ui;

using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Views;
using Welbetor.Dtm.EddlViewControl.ViewsTouch;
using Welbetor.Dtm.EddlViewControl.Properties;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// This class load offline EDDL-Block
    /// </summary>
    public class EddlOfflineBlockViewModel : EddlMenuViewModelBase
    {
        /// <summary>
        /// Whether a download is in progress.
        /// </summary>
        private bool isDownloading;

        /// <summary>
        /// Whether the copy button is enabled.
        /// </summary>
        private bool copyButtonEnabled = true;

        /// <summary>
        /// Whether this instance is enabled.
        /// </summary>
        private bool isEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="EddlOfflineBlockViewModel"/> class.
        /// </summary>
        public EddlOfflineBlockViewModel()
        {
            // Both lists start empty so that members which enumerate them before Load has run see
            // no children rather than null.
            this.childViewItems = new List<ContentControl>();
            this.childItems = new List<IEddlBaseItem>();
        }

        /// <summary>
        /// Gets the download item.
        /// </summary>
        /// <value>
        /// The download item.
        /// </value>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // A new dictionary is built on every get, so each read reflects the children's
                // state at that moment. The indexer assignment lets a later child overwrite an
                // earlier one with the same key instead of throwing; if two children both give
                // "x", the second child's bytes are kept.
                var dict = new Dictionary<string, byte[]>();

                foreach (var childItem in this.childItems)
                {
                    // Children that are not offline variables, such as nested menus, add nothing
                    // to the merged values.
                    if (childItem is EddlOfflineVariableViewModelBase)
                    {
                        var items = childItem.DownloadItem;
                        foreach (var item in items)
                        {
                            dict[item.Key] = item.Value;
                        }
                    }
                }

                return dict;
            }
        }

        /// <summary>
        /// Privates the Creates an instance.
        /// </summary>
        /// <param name="_item">The _item.</param>
        /// <returns>An instance of EddlOfflineBlockViewModel.</returns>
        /// <remarks>Used internally to delay the task of creating an instance until the object is actually created.</remarks>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // Only BaseItem is set here; the children and views are built later, when Load is
            // called.
            return new EddlOfflineBlockViewModel { BaseItem = _item };
        }

        /// <summary>
        /// Gets or sets a value indicating whether copy button is enabled.
        /// </summary>
        /// <value><c>true</c> if copy button is enabled; otherwise, <c>false</c>.</value>
        public bool CopyButtonEnabled
        {
            get
            {
                return this.copyButtonEnabled;
            }

            set
            {
                this.copyButtonEnabled = value;
                // Raises the change notification so that a bound copy button picks up the new
                // state.
                this.OnPropertyChanged("CopyButtonEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                // No notification is raised here; the value is copied into CopyButtonEnabled at
                // the end of Reload and Refresh.
                this.isEnabled = value;
            }
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns><c>true</c>, if this instance was loaded, otherwise <c>false</c>.</returns>
        public override bool Load()
        {
            // The array is sized for every menu item and filled from the front with only the ids
            // that are kept. For example, five items of which two are separators fill the first
            // three slots, and count ends at 3.
            var menuItemList = new uint[this.menuItem.items.Count()];
            int count = 0;

            foreach (var item in this.menuItem.items)
            {
                bool ignoreMethod = item.qual == QualifierType.ROWBREAK_ITEM || item.qual == QualifierType.COLUMNBREAK_ITEM || item.qual == QualifierType.SEPARATOR_ITEM || item.qual == QualifierType.STRING_ITEM;
                if (!ignoreMethod)
                {
                    // check qualifier not plot_gui
                    menuItemList[count] = item.id;

                    count++;
                }
            }

            // With nothing to read, no request is made and the child lists keep whatever they
            // already held.
            if (count == 0)
            {
                // nothing found
                return true;
            }

            // Trims the unused trailing slots so that they are not sent as ids of zero.
            Array.Resize<uint>(ref menuItemList, count);

            // The children are built inside the callback, and Load returns true whether or not
            // that callback has run yet. The return value therefore does not report whether the
            // read succeeded.
            this.GetItemBaseInformationOffline(menuItemList.ToArray(), (IItemBaseInformation[] refBaseItems, IItemBaseInformation[] editBaseItems, CustomInfo customInfo) =>
            {
                // The edit items are put into the dataset before any control is created from them.
                MainFrame.InitializeDataset(editBaseItems, null);

                var classFactory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();

                var main = MainFrame;

                // Replaces the lists, so the children from any earlier Load are dropped rather
                // than duplicated.
                this.childViewItems = new List<ContentControl>();
                this.childItems = new List<IEddlBaseItem>();

                // Only the reference array has its null entries removed here. The edit array is
                // used as it arrives.
                refBaseItems = refBaseItems.Where((one) => { return one != null; }).ToArray();

                // Children are created in menu item order. Menu items with no matching reference
                // item leave contentControl null and produce no child.
                foreach (var menuItem in this.menuItem.items)
                {
                    var isVisible = true;
                    var gMenuItem = new MENU_ITEM();

                    ContentControl contentControl = null;

                    foreach (var refBaseItem in refBaseItems)
                    {
                        if (menuItem.id == refBaseItem.id)
                        {
                            // The query is lazy. First() below needs an edit item with the same
                            // id, or it throws InvalidOperationException; each edit entry it
                            // checks must also be non-null.
                            var editBaseItem = editBaseItems.Where((one) => { return refBaseItem.id == one.id; });

                            gMenuItem = menuItem;

                            // For a method, a non-empty user string that contains no bracketed
                            // digits replaces the label and help. For example, "Zero trim" becomes
                            // the label, while "Trim [2]" leaves the original label unchanged.
                            if (refBaseItem.type == ItemType.METHOD)
                            {
                                // changed the behavior of user string for EJA to show method's original label.
                                // It looks that information of user_string in MENU_ITEM has error for method
                                if (menuItem.user_string != string.Empty &&
                                    !Regex.IsMatch(menuItem.user_string, ".*\\[[0-9]+\\].*"))
                                {
                                    refBaseItem.label = menuItem.user_string.Trim();
                                    refBaseItem.help = menuItem.user_help;
                                }
                            }

                            // The factory chooses the kind of control from the menu item's
                            // qualifier and pairs the reference item with the first edit item
                            // whose id matches.
                            contentControl = classFactory.CreateInstance(ref main, refBaseItem, editBaseItem.First(), gMenuItem.qual);

                            // The first reference item with a matching id wins, so at most one
                            // control is made per menu item.
                            break;
                        }
                    }

                    // Each custom entry is matched to the control's view model by symbol name,
                    // which requires the DataContext to be an EddlVariableViewModelBase. Visible
                    // false only collapses the control, which is still added. OfflineDownload
                    // false keeps the control out of both lists. If several entries match, any one
                    // of them with OfflineDownload false is enough to exclude the control.
                    if (contentControl != null)
                    {
                        foreach (var item in customInfo.CustomItems)
                        {
                            if (((EddlVariableViewModelBase)(contentControl.DataContext)).SymName == item.sym_name)
                            {
                                if (!item.Visible)
                                {
                                    contentControl.Visibility = Visibility.Collapsed;
                                }

                                if (!item.OfflineDownload)
                                {
                                    isVisible = false;
                                }
                            }
                        }

                        if (isVisible)
                        {
                            this.childViewItems.Add(contentControl);
                            this.childItems.Add((IEddlBaseItem)contentControl.DataContext);
                        }
                    }
                }

                // The names come from every non-null reference item, including items whose
                // controls were excluded above.
                var symNames = new List<string>();

                foreach (var refBaseItem in refBaseItems)
                {
                    symNames.Add(refBaseItem.sym_name);
                }

                this.GetDatasetValue(symNames, (Dictionary<string, byte[]> valueList, Dictionary<string, byte[]> editValueList) =>
                {
                    // Refresh runs on a pool task, and this callback blocks for up to 30 seconds
                    // waiting for it. If the time runs out, the code goes on while the task keeps
                    // running.
                    var refreshTask = Task.Factory.StartNew(() => { this.Refresh(valueList, editValueList); });
                    refreshTask.Wait(30000);
                });

                // An exception from one child's Load is swallowed so the other children still
                // load. A child that fails stays in the lists.
                foreach (IEddlBaseItem childItem in this.childItems)
                {
                    try
                    {
                        childItem.Load();
                    }
                    catch
                    {
                    }
                }

                // The views are added only after every child has been loaded.
                var baseView = this.View as IEddlViewBase;

                foreach (var childView in this.childViewItems)
                {
                    baseView.AddChildView(childView);
                }

                // Only the pending views list is emptied; childItems remains the block's model.
                // Emptying it keeps AppendItem from adding these views to the view a second time.
                this.childViewItems.Clear();
            });

            return true;
        }

        /// <summary>
        /// Downloads this instance.
        /// </summary>
        /// <returns><c>true</c>, if this instance was downloaded, otherwise <c>false</c>.</returns>
        public override bool Download()
        {
            // The current cursor is saved so that both the callback and the catch block can put it
            // back.
            var oldCursor = Mouse.OverrideCursor;

            try
            {
                // DownloadItem builds a new dictionary on each access.
                if (this.DownloadItem.Count == 0)
                {
                    // With no values to send, the device is not contacted and the call counts as a
                    // success.
                    return true;
                }

                // A second call while a download is pending returns true without sending anything.
                if (this.isDownloading)
                {
                    return true;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                // The flag is cleared in the SetItemValue callback, in the catch block, or in
                // Upload's callback.
                this.isDownloading = true;

                // DownloadItem is rebuilt for this call, so the values sent are the children's
                // values at this moment.
                this.MainFrame.SetItemValue(this.DownloadItem, (Dictionary<string, byte[]> resultList) =>
                {
                    // When the write finishes, the cursor is restored, the progress bar is stopped
                    // and values are read back through Upload unless there is a communication
                    // error. The write results are then passed to each child. Every child must be
                    // an offline variable, because the loop casts each one.
                    Mouse.OverrideCursor = oldCursor;
                    this.MainFrame.StopProgressbar();

                    if (!this.MainFrame.HasCommunicationError())
                    {
                        this.Upload();
                    }

                    foreach (EddlOfflineVariableViewModelBase child in this.childItems)
                    {
                        child.Download(resultList);
                    }

                    this.isDownloading = false;
                });

                // True means only that the write was started; per-item failures come back through
                // the children's Download(resultList).
                return true;
            }
            catch (Exception)
            {
                // On an exception, the same cleanup as the callback is done here, and the method
                // returns false.
                Mouse.OverrideCursor = oldCursor;
                if (!this.MainFrame.HasCommunicationError())
                {
                    this.Upload();
                }

                this.isDownloading = false;
                this.MainFrame.StopProgressbar();
                return false;
            }
        }

        /// <summary>
        /// Uploads the specified all parameters.
        /// </summary>
        /// <param name="all_parameter">if set to <c>true</c> [all parameter].</param>
        /// <returns><c>true</c>, is uploaded, otherwise <c>false</c>.</returns>
        public override bool Upload(bool all_parameter = true)
        {
            // Only dialog, window and undefined styles read values; for any other style the method
            // returns true without doing anything.
            if (this.Style == MenuStyle.DIALOG || this.Style == MenuStyle.WINDOW || this.Style == MenuStyle.UNDEFINED)
            {
                // The copy button stays disabled until Reload's callback sets it back from
                // IsEnabled.
                this.CopyButtonEnabled = false;
                var symNames = new List<string>();

                foreach (var item in this.childItems)
                {
                    if (item is EddlOfflineVariableViewModelBase)
                    {
                        // A variable is reset and requested only if bit 0 of its Handling is set.
                        // For example, Handling 3 gives 3 & 1 = 1 and is included, while Handling
                        // 2 is skipped.
                        if (((int)((EddlOfflineVariableViewModelBase)item).Handling & 0x01) != 0x01)
                        {
                            continue;
                        }

                        var variableItem = item as EddlOfflineVariableViewModelBase;

                        variableItem.ResetValues();

                        symNames.Add(variableItem.SymName);
                    }

                    // Nested menu children run their own full upload, one after another, before
                    // this block issues its read.
                    if (item is EddlMenuViewModelBase)
                    {
                        var blockItem = item as EddlMenuViewModelBase;

                        blockItem.Upload(true);
                    }
                }

                // After the read, Reload re-reads item information and dataset values, each child
                // gets the responses, and the responses are written as the dataset's reference
                // values.
                this.MainFrame.GetItemValue(symNames, (responses, responseCodes, deviceStatuses, commError) =>
                {
                    this.Reload();

                    // Add Communication WARN because showErrorDialog=false in DispatchMethod2 call
                    if (!this.MainFrame.GetCommunicationStatus())
                    {
                        this.MainFrame.ShowMessageBox(Resources.STR_DISCONNECT_DURING_UPLOAD);
                    }

                    foreach (EddlOfflineVariableViewModelBase child in this.childItems)
                    {
                        child.Download(responses);
                    }

                    // This flag is also cleared here, because Download's callback reaches this
                    // point through Upload.
                    this.isDownloading = false;

                    this.MainFrame.SetDatasetRefValueAll(responses, true);
                }, true);

                return true;
            }

            return true;
        }

        /// <summary>
        /// Resets values.
        /// </summary>
        public override void ResetValues()
        {
            // The copy button is disabled, and only children that are EddlVariableViewModelBase
            // are reset. Other children are left as they are.
            this.CopyButtonEnabled = false;

            foreach (var item in this.childItems)
            {
                var variableItemBase = item as EddlVariableViewModelBase;

                if (variableItemBase != null)
                {
                    variableItemBase.ResetValues();
                }
            }
        }

        /// <summary>
        /// Reloads the specified is refresh.
        /// </summary>
        public void Reload(bool isDatasetValueUpdated = false)
        {
            // The main frame must implement IOfflineCommunicateFunction. The flag set here is
            // cleared in the inner callback, and while IsUnderReload is set, RefreshOffline
            // returns false at once.
            var _mainFrameOffline = this.MainFrame as IOfflineCommunicateFunction;

            if (isDatasetValueUpdated)
            {
                _mainFrameOffline.IsUnderRefresh = true;
            }
            else
            {
                _mainFrameOffline.IsUnderReload = true;
            }

            // The names are captured before the asynchronous reads, so children added later are
            // not included in this request.
            List<string> symNames = this.childItems.OfType<EddlVariableViewModelBase>().Select(variableItem => variableItem.SymName).ToList();

            // GetItemIds returns one slot per menu item, with zero in the slots of skipped items.
            this.GetItemBaseInformationOffline(this.GetItemIds(), (IItemBaseInformation[] refBaseItems, IItemBaseInformation[] editBaseItems, CustomInfo customInfo) =>
            {
                this.MainFrame.GetDatasetValue(symNames, (Dictionary<string, byte[]> datasetItems, Dictionary<string, byte[]> datasetEditItems) =>
                {
                    foreach (var one in this.childItems)
                    {
                        var eddlOfflineVariable = one as EddlOfflineVariableViewModelBase;

                        if (eddlOfflineVariable != null)
                        {
                            // A child whose name is missing from the dataset keeps its item
                            // information and values, but it is still uploaded below.
                            if (datasetItems.ContainsKey(eddlOfflineVariable.SymName))
                            {
                                var baseItem =
                                   refBaseItems.FirstOrDefault(
                                   (x) =>
                                   x != null &&
                                   x.sym_name == eddlOfflineVariable.SymName);

                                var editBaseItem =
                                    editBaseItems.FirstOrDefault(
                                    (x) => x != null && x.sym_name == eddlOfflineVariable.SymName);

                                eddlOfflineVariable.UpdateBaseItem(baseItem, editBaseItem);

                                eddlOfflineVariable.ItemValue = datasetItems[eddlOfflineVariable.SymName];
                                // When edit values are present, they are indexed directly, so they
                                // must contain every name that datasetItems contains. Otherwise a
                                // KeyNotFoundException is thrown.
                                if (datasetEditItems != null && datasetEditItems.Count > 0)
                                {
                                    eddlOfflineVariable.ItemValueOffline = datasetEditItems[eddlOfflineVariable.SymName];
                                }
                            }

                            // Children take the dataset-update path when Reload was called for
                            // updated dataset values, and the normal upload otherwise.
                            if (isDatasetValueUpdated)
                            {
                                eddlOfflineVariable.UploadForDatasetUpdate();
                            }
                            else
                            {
                                eddlOfflineVariable.Upload();
                            }
                        }
                    }

                    // In the dataset-update path IsUnderReload was never set, so the
                    // RefreshOffline call below is not refused because of this reload.
                    if (isDatasetValueUpdated)
                    {
                        _mainFrameOffline.IsUnderRefresh = false;

                        this.RefreshOffline();
                    }
                    else
                    {
                        _mainFrameOffline.IsUnderReload = false;
                    }

                    // The copy button is re-enabled only if the block itself is enabled.
                    this.CopyButtonEnabled = this.isEnabled;
                });
            });
        }

        /// <summary>
        /// Datas the changes detected.
        /// </summary>
        /// <param name="parameterState">State of the parameter.</param>
        /// <returns><c>true</c>, if  data changes detected, otherwise <c>false</c>.</returns>
        public bool DataChangesDetected(ParametersSummaryState parameterState)
        {
            try
            {
                // Returns true if at least one offline variable child is in the given state, and
                // false when there are none. If childItems is null, OfType throws
                // ArgumentNullException, and the result is false.
                var count = this.childItems.OfType<EddlOfflineVariableViewModelBase>().Count(eddlOfflineVariableViewModelBase => eddlOfflineVariableViewModelBase.ParameterState == parameterState);
                return count > 0;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [contains] [the specified input status].
        /// </summary>
        /// <param name="parameterState">State of the parameter.</param>
        /// <returns><c>true</c> if the specified input status contains; otherwise, <c>false</c>.</returns>
        public bool DataChangesDetected(inputDataStates parameterState)
        {
            try
            {
                // The same test as above, but against each child's InputDataStatus instead of its
                // ParameterState.
                var count = this.childItems.OfType<EddlOfflineVariableViewModelBase>().Count(eddlOfflineVariableViewModelBase => eddlOfflineVariableViewModelBase.InputDataStatus == parameterState);
                return count > 0;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns>The variables.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Dictionary<string, byte[]> GetVariables()
        {
            var returnValue = new Dictionary<string, byte[]>();

            // Collects the edit buffer, keyed by symbol name, of each child that can be applied to
            // the dataset. If two children share a name, Add throws for the second one; that
            // exception is caught, so the first child's buffer is kept.
            foreach (var eddlOfflineVariableViewModelBase in this.childItems.OfType<EddlOfflineVariableViewModelBase>())
            {
                try
                {
                    if (eddlOfflineVariableViewModelBase != null && eddlOfflineVariableViewModelBase.CanApplyToDataset())
                    {
                        // Any exception from one child drops only that child's entry, and the
                        // remaining children are still collected.
                        var value = eddlOfflineVariableViewModelBase.GetEditValueBuffer();
                        returnValue.Add(eddlOfflineVariableViewModelBase.SymName, value);
                    }
                }
                catch (Exception)
                {
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the ref values.
        /// </summary>
        /// <returns>The ref variables.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Dictionary<string, byte[]> GetRefVariables()
        {
            var returnValue = new Dictionary<string, byte[]>();

            // Unlike GetVariables, this includes every offline variable child, with no dataset
            // check, and uses the display buffer. Duplicate names and failures are handled the
            // same way.
            foreach (var eddlOfflineVariableViewModelBase in this.childItems.OfType<EddlOfflineVariableViewModelBase>())
            {
                try
                {
                    if (eddlOfflineVariableViewModelBase != null)
                    {
                        var value = eddlOfflineVariableViewModelBase.GetDisplayValueBuffer();
                        returnValue.Add(eddlOfflineVariableViewModelBase.SymName, value);
                    }
                }
                catch (Exception)
                {
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Sets the current edit value.
        /// </summary>
        public void SetCurrentEditValue()
        {
            try
            {
                foreach (EddlOfflineVariableViewModelBase eddlOfflineVariableViewModelBase in this.childItems.OfType<EddlOfflineVariableViewModelBase>())
                {
                    if (eddlOfflineVariableViewModelBase != null)
                    {
                        // Each child's last edit becomes its current edit, and the child is marked
                        // Checked whatever state it was in before.
                        eddlOfflineVariableViewModelBase.CurrentEditValue = eddlOfflineVariableViewModelBase.LastEditValue;
                        eddlOfflineVariableViewModelBase.ParameterState = ParametersSummaryState.Checked;
                    }
                }
            }
            catch (ArgumentNullException)
            {
            }
        }

        /// <summary>
        /// Gets the download error message.
        /// </summary>
        /// <returns>String for error report.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string GetDownloadErrorMessage()
        {
            try
            {
                var retStr = new StringBuilder();

                // The report covers only children whose state is Failure; if there are none, the
                // result is an empty string.
                var downloadErrors = this.childItems.OfType<EddlOfflineVariableViewModelBase>().Where(
                    (x) => x.ParameterState == ParametersSummaryState.Failure).ToList();

                if (downloadErrors.Count > 0)
                {
                    // For two failures, the output is the header with the count 2, a blank line,
                    // then "label: message" and a blank line for each child.
                    retStr.AppendLine(string.Format(CultureInfo.CurrentUICulture, Resources.ERROR_DOWNLOAD, downloadErrors.Count));

                    // "\r\n"
                    retStr.AppendLine(string.Empty);

                    foreach (var downloadError in downloadErrors)
                    {
                        retStr.AppendLine(string.Format(CultureInfo.CurrentUICulture, "{0}: {1}", downloadError.Label, downloadError.ErrorMessage));
                        retStr.AppendLine(string.Empty);
                    }
                }

                return retStr.ToString();
            }
            catch (Exception)
            {
                // Any exception during formatting yields an empty report instead of a partial one.
                return string.Empty;
            }
        }

        /// <summary>
        /// Refreshes the specified var items.
        /// </summary>
        /// <param name="varItems">The variable items.</param>
        /// <param name="varEditItems">The variable edit items.</param>
        public bool Refresh(Dictionary<string, byte[]> varItems, Dictionary<string, byte[]> varEditItems = null)
        {
            // IsUnderReload is set for the whole refresh and cleared at the end of the callback.
            var _mainFrameOffline = this.MainFrame as IOfflineCommunicateFunction;

            _mainFrameOffline.IsUnderReload = true;

            var menuItemList = new List<uint>();

            foreach (var item in this.menuItem.items)
            {
                bool ignoreMethod = item.qual == QualifierType.ROWBREAK_ITEM || item.qual == QualifierType.COLUMNBREAK_ITEM || item.qual == QualifierType.SEPARATOR_ITEM || item.qual == QualifierType.STRING_ITEM;
                if (!ignoreMethod)
                {
                    // check qualifier not plot_gui
                    menuItemList.Add(item.id);
                }
            }

            // This overload returns reference and edit arrays without custom info, so no
            // visibility filtering is applied here.
            this.GetItemBaseInformationOffline(menuItemList.ToArray(), (refBaseItems, editBaseItems) =>
            {
#pragma warning disable SA1009 // Closing parenthesis must not be preceded by space
                var control = this.MainFrame as UserControl;

                // Null entries are removed from both arrays before they are matched by id.
                refBaseItems = refBaseItems.Where((one) => { return one != null; }).ToArray();
                editBaseItems = editBaseItems.Where((one) => { return one != null; }).ToArray();

                // MainFrame must be a UserControl. Its dispatcher runs the item updates and the
                // view update synchronously on the UI thread before the value loop below.
                control.Dispatcher.Invoke(new Action(() =>
                    {
                        var main = MainFrame;

                        foreach (var refBaseItem in refBaseItems)
                        {
                            var Iib = refBaseItem;
                            // Every child whose Id matches gets the new reference item, which
                            // requires each child to be an EddlViewModelBase.
                            var items = this.childItems.Where((one) => { return ((EddlViewModelBase)one).Id == Iib.id; }).Select((one) => { return (EddlViewModelBase)one; });

                            foreach (var item in items)
                            {
                                item.BaseItem = refBaseItem;
                            }

                            items.Count();
                        }

                        foreach (var editBaseItem in editBaseItems)
                        {
                            var Iib = editBaseItem;
                            // The cast to an offline variable is applied only to children whose id
                            // matches an edit item.
                            var items = this.childItems.Where((one) => { return ((EddlViewModelBase)one).Id == Iib.id; }).Select((one) => { return (EddlOfflineVariableViewModelBase)one; });

                            foreach (var item in items)
                            {
                                item.EditBaseItem = editBaseItem;
                            }

                            items.Count();
                        }

                        var baseitemNull = this.childItems.Where((one) => { return refBaseItems.Where((bi) => { return bi.id == ((EddlViewModelBase)one).BaseItem.id; }).Count() == 0; });

                        baseitemNull.Count();

                        // Each child is re-created with its own MainFrame and View, so that it
                        // picks up the base items assigned above before the view is updated.
                        foreach (var childItem in this.childItems)
                        {
                            var eddlItem = childItem as EddlViewModelBase;
                            var tempMf = eddlItem.MainFrame;
                            var tempV = eddlItem.View;

                            eddlItem.Create(ref tempMf, ref tempV);
                        }

                        var baseView = this.View as IEddlViewBase;

                        // The view receives the full child list and is updated in place; no views
                        // are added or removed.
                        baseView.UpdateData(this.childItems);
                    }));

#pragma warning restore SA1009 // Closing parenthesis must not be preceded by space
                // Each child must be an offline variable, because its SymName is read straight
                // after the as cast. A child found in varItems gets its value, and its offline
                // value when edit values were given; those must then contain the same name. Every
                // child is uploaded, whether or not it was found.
                foreach (var childItem in childItems)
                {
                    var variableItem = childItem as EddlOfflineVariableViewModelBase;

                    if (varItems.ContainsKey(variableItem.SymName))
                    {
                        ((EddlOfflineVariableViewModelBase)childItem).ItemValue = varItems[variableItem.SymName];
                        if (varEditItems != null && varEditItems.Count > 0)
                        {
                            ((EddlOfflineVariableViewModelBase)childItem).ItemValueOffline = varEditItems[variableItem.SymName];
                        }

                        ((EddlOfflineVariableViewModelBase)childItem).Upload();
                    }
                    else
                    {
                        ((EddlOfflineVariableViewModelBase)childItem).Upload();
                    }
                }

                // Once the values are applied, the copy button follows IsEnabled and the reload
                // flag is released.
                this.CopyButtonEnabled = this.IsEnabled;
                _mainFrameOffline.IsUnderReload = false;
            });

            // Returns true as soon as the read is requested, regardless of how it turns out.
            return true;
        }

        /// <summary>
        /// Offlines the refresh.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public bool RefreshOffline(Action callback = null)
        {
            var _mainFrameOffline = this.MainFrame as IOfflineCommunicateFunction;

            // Returns false without doing anything while a reload or refresh is running. In that
            // case the callback never runs, so the caller restores what it saved itself.
            if (_mainFrameOffline.IsUnderReload)
            {
                return false;
            }

            // Setting the flag here makes any overlapping RefreshOffline call return false until
            // this one finishes.
            _mainFrameOffline.IsUnderReload = true;

            var menuItemList = new List<uint>();

            foreach (var item in this.menuItem.items)
            {
                bool ignoreMethod = item.qual == QualifierType.ROWBREAK_ITEM || item.qual == QualifierType.COLUMNBREAK_ITEM || item.qual == QualifierType.SEPARATOR_ITEM || item.qual == QualifierType.STRING_ITEM;
                if (!ignoreMethod)
                {
                    // check qualifier not plot_gui
                    menuItemList.Add(item.id);
                }
            }

            // Only edit item information is read on this path; the reference base items of the
            // children are not changed.
            this.GetItemBaseInformation(menuItemList.ToArray(), (editBaseItems) =>
            {
                // Each child with a matching Id gets the new edit item. Children without a match
                // keep their previous one.
                foreach (var editBaseItem in editBaseItems)
                {
                    var Iib = editBaseItem;
                    var items = this.childItems.Where((one) => { return ((EddlViewModelBase)one).Id == Iib.id; }).Select((one) => { return (EddlOfflineVariableViewModelBase)one; });

                    foreach (var item in items)
                    {
                        item.EditBaseItem = editBaseItem;
                    }

                    items.Count();
                }

                // Every child is re-created as an offline variable, so that its display reflects
                // its new edit item.
                foreach (var childItem in childItems)
                {
                    var eddlItem = childItem as EddlViewModelBase;
                    var tempMf = eddlItem.MainFrame;
                    var tempV = eddlItem.View;

                    ((EddlOfflineVariableViewModelBase)eddlItem).Create(ref tempMf, ref tempV);
                }

                var baseView = this.View as IEddlViewBase;

                baseView.UpdateData(this.childItems);
                // The flag is cleared before the callback runs, so the callback may start another
                // refresh.
                _mainFrameOffline.IsUnderReload = false;

                if (callback != null)
                {
                    callback();
                }
            });

            return true;
        }

        /// <summary>
        /// Loads the persistent data.
        /// </summary>
        /// <param name="persistentData">The persistent data.</param>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // IsUnderRefresh marks the whole time the children spend reading persistent data. It
            // is cleared before the refresh below, which checks only IsUnderReload.
            var offlineBlock = this.MainFrame as IOfflineCommunicateFunction;
            offlineBlock.IsUnderRefresh = true;

            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            // Each child must be an offline variable, because LoadPersistentData is called
            // straight after the as cast.
            foreach (var item in this.childItems)
            {
                var variableItem = item as EddlOfflineVariableViewModelBase;
                variableItem.LoadPersistentData(persistentData);
            }

            offlineBlock.IsUnderRefresh = false;

            // The wait cursor is restored from the refresh callback, or at once when no refresh starts.
            if (!this.RefreshOffline(() => { Mouse.OverrideCursor = cursor; }))
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Saves the persistent data.
        /// </summary>
        /// <param name="persistentData">The persistent data.</param>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            foreach (var item in this.childItems)
            {
                var variableItem = item as EddlOfflineVariableViewModelBase;

                // Only children with a non-zero Validity or EditValidity write to the dictionary;
                // children with both zero are not passed it.
                if (variableItem.Validity != 0 || variableItem.EditValidity != 0)
                {
                    variableItem.SavePersistentData(persistentData);
                }
            }
        }

        /// <summary>
        /// Copies the load variable value to offline variable value.
        /// </summary>
        public void CopyLoadVariables2OfflineVariables()
        {
            // The wait cursor is shown while every child copies its loaded values into its offline
            // values.
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            foreach (var item in this.childItems)
            {
                var variableItem = item as EddlOfflineVariableViewModelBase;
                variableItem.CopyLoadVariables2OfflineVariables();

                // After each child copies its values, the main frame copies that child's id into
                // its dds data.
                MainFrame.Copy2DdsData(variableItem.Id);
            }

            if (!this.RefreshOffline(() => { Mouse.OverrideCursor = cursor; }))
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Appends the item to this block.
        /// </summary>
        /// <param name="refBaseItem">The reference base item.</param>
        /// <param name="editBaseItem">The edit base item.</param>
        public void AppendItem(IItemBaseInformation refBaseItem, IItemBaseInformation editBaseItem)
        {
            // Each menu item whose id equals the reference item's id yields a control, so a
            // repeated id produces more than one child. The custom info filter used by Load is not
            // applied here.
            var classFactory = ClassFactoryEddlOfflineView.CreateClassFactoryOfflineEddlView();

            var main = MainFrame;

            foreach (var menuItem in this.menuItem.items)
            {
                var gMenuItem = new MENU_ITEM();

                ContentControl contentControl = null;

                if (menuItem.id == refBaseItem.id)
                {
                    gMenuItem = menuItem;

                    contentControl = classFactory.CreateInstance(ref main, refBaseItem, editBaseItem, gMenuItem.qual);
                }

                if (contentControl != null)
                {
                    this.childViewItems.Add(contentControl);
                    this.childItems.Add((IEddlBaseItem)contentControl.DataContext);
                }
            }

            // Load is called again on every child, including the ones created earlier, and
            // exceptions are swallowed the same way as in Load.
            foreach (IEddlBaseItem childItem in this.childItems)
            {
                try
                {
                    childItem.Load();
                }
                catch
                {
                }
            }

            // Only the views created by this call are still in the pending list, because Load and
            // earlier calls empty it after adding their views.
            var baseView = this.View as IEddlViewBase;

            foreach (var childView in this.childViewItems)
            {
                baseView.AddChildView(childView);
            }

            this.childViewItems.Clear();
        }

        /// <summary>
        /// Gets the item base information offline.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        private void GetItemBaseInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[]> callbackAction = null)
        {
            // The main frame must exist and implement IOfflineCommunicateFunction; otherwise
            // ArgumentNullException is thrown before any read starts.
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            var mainFrameOffline = this.MainFrame as IOfflineCommunicateFunction;
            if (mainFrameOffline == null)
            {
                throw new ArgumentNullException("offlineMainFrame");
            }

            // The callback is called directly with both arrays; every caller in this class
            // supplies one.
            mainFrameOffline.ReadEddlItemInformationOffline(itemIds, (items1, items2) =>
                {
                    callbackAction(items1, items2);
                });
        }

        /// <summary>
        /// Gets the item base information offline.
        /// </summary>
        /// <param name="itemIds">The item ids.</param>
        /// <param name="callbackAction">The callback action.</param>
        private void GetItemBaseInformationOffline(uint[] itemIds, Action<IItemBaseInformation[], IItemBaseInformation[], CustomInfo> callbackAction = null)
        {
            // Has the same preconditions as the two-array overload, but also passes on the custom
            // info. Load and Reload use this overload.
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            var mainFrameOffline = this.MainFrame as IOfflineCommunicateFunction;
            if (mainFrameOffline == null)
            {
                throw new ArgumentNullException("offlineMainFrame");
            }

            mainFrameOffline.ReadEddlItemInformationOffline(itemIds, (items1, items2, customInfo) =>
            {
                callbackAction(items1, items2, customInfo);
            });
        }

        /// <summary>
        /// Gets the item ids.
        /// </summary>
        /// <returns>The item ids.</returns>
        private uint[] GetItemIds()
        {
            // Unlike Load and Refresh, the array is not compacted; skipped items leave zero in
            // their slots. For example, menu items [separator, 10, 11] give [0, 10, 11].
            uint[] rtn = new uint[this.menuItem.items.Length];

            for (int i = 0; i < this.menuItem.items.Length; i++)
            {
                bool ignoreMethod = this.menuItem.items[i].qual == QualifierType.ROWBREAK_ITEM || this.menuItem.items[i].qual == QualifierType.COLUMNBREAK_ITEM || this.menuItem.items[i].qual == QualifierType.SEPARATOR_ITEM || this.menuItem.items[i].qual == QualifierType.STRING_ITEM;
                if (!ignoreMethod)
                {
                    rtn[i] = this.menuItem.items[i].id;
                }
            }

            return rtn;
        }
    }
}
