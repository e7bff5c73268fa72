/*
 * Hosts a device's online parameter view: a menu tree, a breadcrumb trail, tabbed menu areas
 * showing device variables, two keyword search UIs, an edit panel, and overlays for loading,
 * searching, method execution and communication errors. Startup runs in OnDtmFunctionInit, which
 * waits for the device-type check, builds the device and root menu off the UI thread, and then
 * creates the header. Values are read and written as DTM request messages sent through
 * DtmUiMessaging. Upload starts a 30-second value refresh timer and a 60-second
 * conditional-variable timer, and ExecuteMethod and ExecuteAction pause and resume both timers.
 * Keyword search finds results, navigates to them with SelectMenuTree and the breadcrumb list, and
 * marks the matching control once layout has run. Shared state includes deviceTypeChkResult, the
 * breadcrumbs' ItemsSource list, and the search fields IsSearchFinished, currentSearchParam and
 * currentsearchvariable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;


using DeviceDtm.Gui.Properties;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl;
using Welbetor.Dtm.EddlViewControl.Views;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Windows.Threading;
using System.Threading;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm.Infrastructure.DataTypes;
using System.Threading.Tasks;

using valueType = System.UInt32;
using System.Windows.Documents.DocumentStructures;
using EddlVariableViewModelBase = Welbetor.Dtm.EddlViewControl.EddlVariableViewModelBase;

namespace DeviceDtm.Gui.TouchViews
{
    using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
    using Welbetor.Dtm.EddlViewControl.ViewsTouch;

    /// <summary>
    /// TAB PANEL : MONITOR
    /// </summary>
    public partial class OnlineParameterView : YWpfFunction, IWpfUiBaseFunction, IEddlBaseItem
    {
        #region Variables

        /// <summary>periodic update timer</summary>
        private DispatcherTimer periodicUpdateTimer;
        /// <summary>get conditional variable update timer</summary>
        private DispatcherTimer getConditionalVariableUpdateTimer;
        /// <summary>is updating UI</summary>
        private bool isUpdatingUI;
        /// <summary> Command control</summary>
        private ViewCommandsControl commandsControl;
        /// <summary>BackgroundWorker to update conditional variables.</summary>
        private BackgroundWorker workerUpdateConditionnalVariables = new BackgroundWorker();

        /// <summary> reset event </summary>
        private ManualResetEvent resetEvent;

        /// <summary>
        /// key word search results
        /// </summary>
        private KeyWordResults keyWordResults = new KeyWordResults();

        /// <summary>
        /// key word search results
        /// </summary>
        private KeyWordResult keyWordResult = new KeyWordResult();

        /// <summary>
        /// search is finished
        /// </summary>
        private bool IsSearchFinished = false;

        /// <summary>
        /// search item
        /// </summary>
        private IItemBaseInformation currentSearchParam = null;

        /// <summary>
        /// find control
        /// </summary>
        private IFindEddlItem currentsearchvariable = null;

        /// <summary>
        /// Set by SetFindMaker to the control of the found item. It is cleared by the next
        /// LayoutUpdated after that control is scrolled into view, or by FindKeyWord(bool) before a
        /// new search step.
        /// </summary>
        private FrameworkElement currentsearchvariableFrameworkElement = null;

        /// <summary>
        /// current item
        /// </summary>
        private IEddlBaseItem currentEddlItem = null;

        /// <summary>
        /// root menu hierarchy model
        /// </summary>
        private MenuTreeViewModel rootMenuTreeViewModel = null;

        ///// <summary>
        ///// menu hierarchy MenuAreaView
        ///// </summary>
        private MenuTreeView menuTreeView = null;

        ///// <summary>
        ///// all menu tree open task
        ///// </summary>
        private Task treeFullOpen;

        ///// <summary>
        ///// origin point of touch input
        ///// </summary>
        private double originalDistance;

        ///// <summary>
        ///// current point of touch input
        ///// </summary>
        private double actualDistance;

        ///// <summary>
        ///// total amount of movement
        ///// </summary>
        private int delta;

        /// <summary>
        /// StoredItems
        /// </summary>
        private List<IEddlBaseItem> storedItems = new List<IEddlBaseItem>();
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OnlineParameterView()
        {
            // InitializeComponent must run first, because every later line here uses named XAML
            // elements such as editPanel, searchView and findText.
            this.InitializeComponent();

            // Both timers start without an interval or Tick handler. Upload and UploadButton_Click
            // replace them with configured 30-second and 60-second timers, so nothing ticks before
            // one of those runs.
            this.periodicUpdateTimer = new DispatcherTimer();
            // The worker runs RefreshConditionalVariable off the UI thread and calls UploadLocal
            // when it completes. ExecuteMethod starts it after a method finishes, unless it is
            // already busy.
            this.workerUpdateConditionnalVariables.DoWork += new DoWorkEventHandler(workerUpdateConditionnalVariables_DoWork);
            this.workerUpdateConditionnalVariables.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerUpdateConditionnalVariables_RunWorkerCompleted);
            this.getConditionalVariableUpdateTimer = new DispatcherTimer();

            // Opening or closing the edit panel and any IsVisible change of editGrid1 both end in
            // editPanel_IsOpenChanged, which hides the simple find bar and refreshes editView.
            editPanel.IsOpenChanged += new EventHandler(editPanel_IsOpenChanged);
            editGrid1.IsVisibleChanged += new DependencyPropertyChangedEventHandler(EditGrid1_IsVisibleChanged);

            // The search panel calls back into this view: FindKeyWord(string) produces results
            // with values, BringKeywordIntoView navigates to a chosen result, and CloseSearchPanel
            // dismisses the panel.
            searchView.Initialize(new Func<string, KeyWordResults>(this.FindKeyWord), 
                                  new Func<List<IItemBaseInformation>, IItemBaseInformation, bool>(this.BringKeywordIntoView), 
                                  new Action(this.CloseSearchPanel));
            editView.Initialize(new Action(this.CloseEditPanel));
            findText.TextChanged += new TextChangedEventHandler(FindText_TextChanged);
            // Edit requests raised by variable controls arrive through these two handlers, which
            // put the sender's DataContext into editGrid1.
            FlyoutManager.OpenFlyoutEvent += new EventHandler<FlyoutLoadEventArgs>(FlyoutManager_OpenFlyoutEvent);
            EddlVariableEditViewManager.EddlVariableEditViewClickEvent += new EventHandler<EditTypeEventArgs>(OpenEditPanel);

            // LayoutUpdated is where a pending search result is actually marked and scrolled to.
            // The controls for a newly selected menu exist only after layout has run.
            MenuAreaTabWindow.LayoutUpdated += new EventHandler(MenuAreaTabWindow_LayoutUpdated);
        }

        /// <summary>
        /// after control updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuAreaTabWindow_LayoutUpdated(object sender, EventArgs e)
        {
            // A control remembered by SetFindMaker is scrolled into view on the first layout pass
            // after the match and then forgotten, so later layout passes don't keep scrolling back
            // to it.
            if (currentsearchvariableFrameworkElement != null)
            {
                currentsearchvariableFrameworkElement.BringIntoView();
                currentsearchvariableFrameworkElement = null;
            }
            else if (isUpdatingUI == false && !IsSearchFinished && currentSearchParam != null)
            {
                // When a search target is set but not yet found, each layout pass clears the
                // previous highlight and walks the tab control again. isUpdatingUI stays true
                // during the walk, so a layout update raised meanwhile doesn't start a second
                // walk.
                isUpdatingUI = true;
                InitialFindMarker(currentsearchvariable);
                FindParameterInCurrentMenu(MenuAreaTabWindow, currentSearchParam);
                isUpdatingUI = false;
            }
        }

        /// <summary>
        /// item editor visibility changed, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditGrid1_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passing nulls is enough because editPanel_IsOpenChanged ignores both arguments.
            this.editPanel_IsOpenChanged(null, null);
        }

        /// <summary>
        /// search text changed, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the text box also clears the "n/m" result counter next to it. The sender is
            // cast to WatermarkTextBox before reading Text.
            if (string.IsNullOrEmpty((sender as WatermarkTextBox).Text))
            {
                finTextOrder.Text = string.Empty;
            }
        }

        private MenuCommandItem TreeCtrl
        {
            get
            {
                // The tree toggle button carries a MenuCommandItem as its DataContext. The as cast
                // yields null for any other kind of DataContext.
                return treeCtrlBtn.DataContext as MenuCommandItem;
            }
        }

        #region Event handler

        /// <summary>
        /// tree control button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_TreeCtrl(object sender, RoutedEventArgs e)
        {
            // Flips the tree area's visibility and keeps the command item's IsVisible and
            // IsSelected flags in step with it, so the button state and the tree panel agree after
            // each click.
            if (TreeCtrl.IsVisible)
            {
                MenuTreeArea.Visibility = Visibility.Collapsed;
                TreeCtrl.IsVisible = false;
                TreeCtrl.IsSelected = false;
            }
            else
            {
                MenuTreeArea.Visibility = Visibility.Visible;
                TreeCtrl.IsVisible = true;
                TreeCtrl.IsSelected = true;
            }
        }

        /// <summary>
        /// header grid loaded, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void devInfoHeaderGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised more than once for the same element, so the commands control is
            // added only while none has been created yet.
            if (this.commandsControl == null)
            {
                this.devInfoHeaderGrid.Children.Add(this.CreateViewCommandsControl());
            }
        }

        private void devInfoHeaderGrid_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Create view commands control.
        /// </summary>
        /// <returns>The control.</returns>
        private ViewCommandsControl CreateViewCommandsControl()
        {
            if (this.commandsControl == null)
            {
                // The commands control is tied to devInfoHeaderGrid and gets one HideViewContorl.
                // The header starts in the Collapsed view state, and the command buttons are laid
                // out horizontally in the top-right corner.
                this.commandsControl = new ViewCommandsControl(this.devInfoHeaderGrid);
                this.commandsControl.HorizontalAlignment = HorizontalAlignment.Right;
                this.commandsControl.VerticalAlignment = VerticalAlignment.Top;

                this.commandsControl.AddCommandControl(new HideViewContorl(this.devInfoHeaderGrid));
                HideViewContorl.SetViewVisible(this.devInfoHeaderGrid, ViewVisibleTypes.Collapsed);
                ViewCommandsControl.SetCommandsOrientation(this.commandsControl, Orientation.Horizontal);
            }

            // Repeated calls return the same instance created on the first call.
            return this.commandsControl;
        }


        /// <summary>
        /// search button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleFindButton_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the simple find bar. Before showing it, ShowMainWindow collapses the edit
            // panel and both search areas, so only this one is open. While searchGrid is visible,
            // GetKeyWord reads the keyword from findText.
            if (searchGrid.Visibility == Visibility.Visible)
            {
                searchGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                ShowMainWindow();
                searchGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// search button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void findButton_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle for the full search panel searchGrid1. Its keyword comes from searchView
            // whenever the simple find bar is hidden.
            if (searchGrid1.Visibility == Visibility.Visible)
            {
                searchGrid1.Visibility = Visibility.Collapsed;
            }
            else
            {
                ShowMainWindow();
                searchGrid1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// close search panel
        /// </summary>
        private void CloseSearchPanel()
        {
            // Given to searchView as its close action and called by OnCurrentItemChanged, so every
            // change of the current item also dismisses the search panel.
            searchGrid1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// close item edit panel
        /// </summary>
        private void CloseEditPanel()
        {
            // Given to editView as its close action during construction.
            editGrid1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// open edit panel
        /// </summary>
        /// <param name="sender">EddlVariableEditView</param>
        /// <param name="e">EditTypeEventArgs</param>
        private void OpenEditPanel(object sender, EditTypeEventArgs e)
        {
            // Only Online edit requests open the panel; requests of other edit types are ignored
            // by this view.
            if (e.EditType == EditType.Online)
            {
                ShowMainWindow();
                editGrid1.Visibility = Visibility.Visible;
                // The edit panel shows whatever view model the clicked control is bound to, so
                // editing acts on that same object.
                editGrid1.DataContext = (sender as FrameworkElement).DataContext;
            }
        }

        /// <summary>
        /// trend popup open event, event handler
        /// </summary>
        /// <param name="sender">edd variable view</param>
        /// <param name="e"> event argument</param>
        private void FlyoutManager_OpenFlyoutEvent(object sender, FlyoutLoadEventArgs e)
        {
            // Unlike OpenEditPanel this doesn't call ShowMainWindow. When editGrid1 becomes
            // visible, its IsVisibleChanged handler still collapses searchGrid through
            // editPanel_IsOpenChanged, and searchGrid1 is collapsed here.
            editGrid1.Visibility = Visibility.Visible;
            editGrid1.DataContext = (sender as FrameworkElement).DataContext;
            searchGrid1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// search keyword in menu tree
        /// </summary>
        /// <param name="keyword">search keyword</param>
        /// <returns>search result</returns>
        private KeyWordResults FindKeyWord(string keyword)
        {
            // Serves the search panel. Results go into keyWordResults, which is separate from
            // keyWordResult used by the simple find bar. Values are fetched only when at least one
            // result exists, and GetKeyWordItemValue relies on that so it never waits on an empty
            // request.
            SetSearchingBusy();
            FindKeyWords(true, keyword);
            if (keyWordResults != null && keyWordResults.Items != null && keyWordResults.Items.Count > 0)
            {
                GetKeyWordItemValue();
            }

            // The busy overlay is hidden even when nothing was found. The returned object is the
            // cached one if the keyword hasn't changed since the last search.
            this.ResetSearchingBusy();
            return keyWordResults;
        }

        /// <summary>
        /// create keyword search view
        /// </summary>
        private void FindKeyWords(bool bNext, String KeyWord = null)
        {
            // An empty argument falls back to the keyword of whichever search UI is active. A
            // blank keyword returns without touching the previous results.
            if (string.IsNullOrEmpty(KeyWord))
            {
                KeyWord = GetKeyWord();
                if (string.IsNullOrWhiteSpace(KeyWord))
                {
                    return;
                }
            }

            var root = rootMenuTreeViewModel._children.First();
            // Results are cached by keyword: repeating the same keyword keeps the earlier
            // keyWordResults, and only a new keyword runs FindKeyWordNew. It passes 1000u, the
            // same id that CreateRootMenu reads as the root menu.
            if (KeyWord != keyWordResults.KeyWord)
            {
                FindKeyWordNew(KeyWord, 1000u, out keyWordResults);
            }
        }

        /// <summary>
        /// get item value
        /// </summary>
        private void GetKeyWordItemValue()
        {
            // A new event is created per call. The read completes through a callback, and WaitOne
            // below turns it into a synchronous result for this method.
            this.resetEvent = new ManualResetEvent(false);

            Dictionary<string, byte[]> responseValues = new Dictionary<string, byte[]>();

            // For a local synchronous behavior, the request is wrapped in a delegate and WaitOne is used.
            if (!this.GetSearchedItemValue(keyWordResults.Items.Select(t => t.SysName).Distinct().ToList(), (responses, responseCodes, deviceStatuses, commError) =>
            {
                // Runs when the read finishes. It replaces responseValues before setting the
                // event, so the loop below sees the device values once WaitOne returns.
                responseValues = responses;
                this.resetEvent.Set();
            }))
            {
                // A false return means the read never started and the callback won't run, so the
                // event is set here to keep WaitOne from waiting forever. Distinct sends each
                // symbol name once: results named [a, a, b] request [a, b].
                this.resetEvent.Set();
            }

            // Blocks the calling thread, with no timeout, until either the callback or the false
            // branch sets the event.
            this.resetEvent.WaitOne();

            // Each variable result gets a throwaway touch view model created with this view as its
            // communication function. That lets the raw bytes read for its symbol name be turned
            // into the text shown in the result list.
            ClassFactoryEddlTouchViewModel classFactoryEddlViewModel = ClassFactoryEddlTouchViewModel.CreateClassFactoryEddlViewModel();

            foreach (var item in keyWordResults.Items)
            {
                // Results that aren't Variables, such as menus, keep their Value unchanged.
                if (item.BaseItem != null && item.BaseItem is Variable)
                {
                    IEddlBaseItem viewModel = classFactoryEddlViewModel.CreateInstance(item.BaseItem);
                    ContentControl control = null;
                    IWpfEddlCommunicateFunction wpfEddlCommunicateFunction = this;
                    viewModel.Create(ref wpfEddlCommunicateFunction, ref control);

                    if (viewModel is EddlVariableViewModelBase)
                    {
                        var eddl = viewModel as EddlVariableViewModelBase;
                        // A symbol missing from the response still gets Value from
                        // OrgValueEditPanelDisplay, which then reflects the fresh view model
                        // without an uploaded value.
                        if (responseValues.ContainsKey(eddl.SymName))
                        {
                            eddl.ItemValue = responseValues[eddl.SymName];
                            eddl.Upload(true);
                        }
                        item.Value = eddl.OrgValueEditPanelDisplay;
                    }
                }
            }
        }

        /// <summary>
        /// メニューの現在値を取得
        /// </summary>
        /// <param name="symNames">symNames</param>
        /// <param name="callbackAction">callbackAction</param>
        /// <returns>operation result</returns>
        public bool GetSearchedItemValue(List<string> symNames,
                                   Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, Fdt.Dtm.Infrastructure.DtmMessages.CommunicationErrorData> callbackAction = null,
                                   bool useDragonX = false)
        {
            try
            {
                // Returns false without sending when the device-type check has rejected the
                // device. False also covers any exception while creating or starting the
                // operation. True means only that the read was started or that there was nothing
                // to read.
                if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    return false;
                }

                // With no names the method reports success and never calls callbackAction, so a
                // caller waiting on the callback must not pass an empty list.
                if (symNames.Count() == 0)
                {
                    return true;
                }

                var request = new GetSearchedItemValueRequestMessage(this.Function.FunctionId, symNames, useDragonX);

                var operation = new Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation("DeviceModel.ProcessUiMessage", (context, cancelToken) =>
                {
                    FdtList<DtmResponseMessage> fdtList = null;

                    // A cancelled, failed or empty exchange calls the callback with no values, so a
                    // caller waiting for it goes on.
                    try
                    {
                        // After cancellation nothing is sent and fdtList stays null, which the
                        // loop below treats as an empty response.
                        if (!this.token.IsCancellationRequested)
                        {
                            IAsyncResult result = this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)request), null, null, null);
                            fdtList = this.DtmUiMessaging.EndSendMessages(result);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Defaults passed to the callback when no matching response arrives: empty
                    // dictionaries and a CommunicationErrorData built with false.
                    Dictionary<string, byte[]> results = new Dictionary<string, byte[]>();
                    Dictionary<string, byte> responseCodes = new Dictionary<string, byte>();
                    Dictionary<string, byte> deviceStatuses = new Dictionary<string, byte>();
                    CommunicationErrorData commError = new CommunicationErrorData(false, "");
                    foreach (DtmResponseMessage dtmResponseMessage in (List<DtmResponseMessage>)fdtList ?? new List<DtmResponseMessage>())
                    {
                        // If several GetSearchedItemValueResponseMessage entries come back, the
                        // last one's values are passed on. Each one also updates the
                        // communication-error overlay through SetCommunicationErrorStatus, which
                        // HasCommunicationError later reads.
                        if (dtmResponseMessage is GetSearchedItemValueResponseMessage)
                        {
                            GetSearchedItemValueResponseMessage responseMessage = (GetSearchedItemValueResponseMessage)dtmResponseMessage;
                            results = responseMessage.Results;
                            responseCodes = responseMessage.ResponseCodes;
                            deviceStatuses = responseMessage.DeviceStatuses;
                            commError = responseMessage.CommunicationError;
                            ((IWpfEddlCommunicateFunction)this).SetCommunicationErrorStatus(commError.IsCommunicationError);
                        }
                    }

                    if (callbackAction == null)
                    {
                        return;
                    }

                    callbackAction.Invoke(results, responseCodes, deviceStatuses, commError);
                });

                // Started under the name UiMessage with the Immediate execution type. The method's
                // return value reflects only whether creating and starting the operation threw.
                this.DtmOperation.Start("UiMessage", operation, Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Immediate);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// serial number search result 
        /// </summary>
        /// <param name="pathList"> </param>
        /// <param name="param">searched item</param>
        /// <returns>search result</returns>
        private bool BringKeywordIntoView(List<IItemBaseInformation> pathList, IItemBaseInformation param)
        {
            // Sets the pending search target first, so whatever navigation follows, the next
            // LayoutUpdated passes look for param in the rebuilt controls.
            string tabMenu = "";
            IsSearchFinished = false;
            currentSearchParam = param;
            List<IItemBaseInformation> MenuPath = new List<IItemBaseInformation>(pathList);

            // Works on a reversed copy, so the caller's list is untouched. The enumerator is
            // advanced twice, so the walk starts at the second entry of the reversed list:
            // pathList [A, B, C, D] reverses to [D, C, B, A] and Current is C.
            MenuPath.Reverse();
            List<IItemBaseInformation>.Enumerator path = MenuPath.GetEnumerator();
            path.MoveNext();
            path.MoveNext();

            // The enumerator is a struct passed by ref, so SelectMenuTree leaves it on the menu or
            // edit display it opened. The loop below then collects that entry and everything after
            // it.
            if (SelectMenuTree(param, ref path, ref tabMenu))
            {
                List<IItemBaseInformation> selectedMenuPath = new List<IItemBaseInformation>();

                // 現在リストの取得
                while (path.Current != null)
                {
                    // Inserting at index 0 undoes the reversal. If SelectMenuTree stopped at B in
                    // [D, C, B, A], the loop yields [A, B], and adding the root gives [Root, A,
                    // B]. The loop ends when List<T>.Enumerator.Current becomes null past the end.
                    selectedMenuPath.Insert(0, path.Current);
                    path.MoveNext();
                }

                // TOPの追加
                if (rootMenuTreeViewModel != null)
                {
                    selectedMenuPath.Insert(0, rootMenuTreeViewModel.BaseItem);
                }

                // パンくずリストの作成
                this.breadcrumbsItems.ItemsSource = selectedMenuPath;
                return true;
            }

            // SelectMenuTree returns false only after the enumerator has run past the end. So in
            // this branch the loop adds nothing, and once the root menu is reloaded the breadcrumb
            // trail is the root alone. Other ids return false with the view unchanged, but
            // currentSearchParam stays set for layout passes.
            if (param.id == 1020u ||
                param.id == 1018u ||
                param.id == 1019u ||
                param.id == 1026u ||
                param.id == 1000u)
            {
                this.rootMenuTreeViewModel.Load();
                List<IItemBaseInformation> selectedMenuPath = new List<IItemBaseInformation>();

                // 現在リストの取得
                while (path.Current != null)
                {
                    selectedMenuPath.Insert(0, path.Current);
                    path.MoveNext();
                }

                // TOPの追加
                if (rootMenuTreeViewModel != null)
                {
                    selectedMenuPath.Insert(0, rootMenuTreeViewModel.BaseItem);
                }

                // パンくずリスト作成
                this.breadcrumbsItems.ItemsSource = selectedMenuPath;
                return true;
            }


            return false;
        }

        /// <summary>
        /// Create parameter at the current menu.
        /// </summary>
        private void FindParameterInCurrentMenu(object control, IItemBaseInformation param)
        {
            // Recursive walk over the displayed controls. Once a match sets IsSearchFinished,
            // every pending call returns at this check, so only the first match is marked.
            if (IsSearchFinished)
            {
                return;
            }

            // Branches are tested in this order, so a control matching an earlier type never
            // reaches the generic ContentControl branch at the end.
            if (control is TabControl)
            {
                var tabCtrl = control as TabControl;
                if (tabCtrl.SelectedItem != null)
                {
                    bool isFounded = false;
                    // Tab pages are first tested as search items themselves, and a match selects
                    // that tab. Without a match only the selected tab's content is searched, so
                    // items on unselected tabs are not found by this pass.
                    foreach (var item in tabCtrl.Items)
                    {
                        EddlTabPageMenuView view = item as EddlTabPageMenuView;
                        if (view != null)
                        {
                            isFounded = this.SetFindMaker(view, param);
                            if (isFounded)
                            {
                                tabCtrl.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    if (isFounded == false)
                    {
                        FindParameterInCurrentMenu(tabCtrl.SelectedItem, param);
                    }
                }
            }
            else if (control is Panel)
            {
                // All children are visited in order; after a match the remaining calls return
                // immediately at the IsSearchFinished check.
                var panel = control as Panel;
                foreach (var item in panel.Children)
                {
                    FindParameterInCurrentMenu(item, param);
                }
            }
            else if (control is EddlGroupBoxMenuView)
            {
                // A group box that matches is marked itself. Only a group box that doesn't match
                // is searched inside its ChildContents.
                if(this.SetFindMaker(control as FrameworkElement, param) == false)
                {
                    var panel = (control as EddlGroupBoxMenuView).ChildContents;
                    foreach (var item in panel.Children)
                    {
                        FindParameterInCurrentMenu(item, param);
                    }
                }
            }
            else if (control is MenuAreaView)
            {
                var menuArea = control as MenuAreaView;
                FindParameterInCurrentMenu(menuArea.MenuArea, param);
            }
            else if (control is EddlTabPageMenuView)
            {
                var eddlTabPageMenuView = control as EddlTabPageMenuView;
                if (eddlTabPageMenuView != null)
                {
                    if (this.SetFindMaker(eddlTabPageMenuView, param) == false)
                    {
                        foreach (var item in eddlTabPageMenuView.ChildContents.Children)
                        {
                            FindParameterInCurrentMenu(item, param);
                        }
                    }
                }
            }
            else if (control is MenuItemLayoutView)
            {
                var menuItemLayoutView = control as MenuItemLayoutView;
                if (menuItemLayoutView != null)
                {
                    FindParameterInCurrentMenu(menuItemLayoutView.Content, param);
                }
            }
            else if (control is EddlGaugeView)
            {
                // Gauges, trends and graphs mark the inner display's search item but pass the
                // outer view as the element to remember, so LayoutUpdated scrolls the whole view
                // into sight.
                EddlGaugeView gaugeView = control as EddlGaugeView;
                var gauge = gaugeView.DataContext as EddlGaugeViewModel;
                if (gauge.DisplayGauge != null && gauge.DisplayGauge.DisplayGauge != null)
                {
                    this.SetFindMaker(gauge.DisplayGauge.DisplayGauge, param, gaugeView);
                }
            }
            else if (control is EddlTrendView)
            {
                EddlTrendView trendView = control as EddlTrendView;
                var trend = trendView.DataContext as EddlTrendViewModel;
                if (trend.DisplayTrend != null && trend.DisplayTrend.DisplayChart != null)
                {
                    this.SetFindMaker(trend.DisplayTrend.DisplayChart, param, trendView);
                }
            }
            else if (control is EddlGraphView)
            {
                EddlGraphView graph = control as EddlGraphView;
                var graphView = graph.DataContext as EddlGraphViewModel;
                if (graphView.Display != null)
                {
                    this.SetFindMaker(graphView.Display, param, graph);
                }
            }
            else if (control is EditDisplayAreaView)
            {
                // Edit display contents are searched in order, and the loop stops at the first
                // match.
                var editDisplay = control as EditDisplayAreaView;
                foreach (var item in editDisplay.GetContents())
                {
                    this.FindParameterInCurrentMenu(item, param);
                    if (IsSearchFinished == true)
                    {
                        return;
                    }
                }
            }
            else if (control is ContentControl)
            {
                var cc = control as ContentControl;
                // Only content controls bound to a searchable item take part; any other content
                // control, together with its content, is skipped.
                if (cc != null && cc.DataContext is IFindEddlItem)
                {
                    if (this.SetFindMaker(cc, param) == false)
                    {
                        FindParameterInCurrentMenu(cc.Content, param);
                    }
                    else
                    {
                        // A match here is scrolled to at once, in addition to the element
                        // SetFindMaker remembers for the next layout pass.
                        cc.BringIntoView();
                    }
                }
            }
        }

        private bool SetFindMaker(FrameworkElement variableCtrl, IItemBaseInformation param)
        {
            // Uses the control's DataContext as the search item and the control itself as the
            // element to scroll to.
            IFindEddlItem variable = variableCtrl.DataContext as IFindEddlItem;
            return this.SetFindMaker(variable, param, variableCtrl);
        }

        /// <summary>
        /// Set find maker.
        /// </summary>
        private bool SetFindMaker(IFindEddlItem variable, IItemBaseInformation param, FrameworkElement frameworkElement = null)
        {
            // After a search has finished, any further item that reaches this method is unmarked
            // and reported as not matching.
            if (IsSearchFinished)
            {
                variable.SetFindMarker("");
                variable.FoundMarkEnabled = Visibility.Collapsed;
                return false;
            }
            if (variable.BaseItem != null)
            {
                // Items with a BaseItem match on id. Items without one match when their highlight
                // label's content equals param.label under object.Equals, so a string label
                // matches only an equal string.
                if (variable.BaseItem.id == param.id)
                {
                    // On a match the marker shows the current keyword from GetKeyWord and
                    // IsSearchFinished ends the walk. The item and its element are kept, so the
                    // next step can clear this marker and LayoutUpdated can scroll to the element.
                    variable.SetFindMarker(this.GetKeyWord());
                    variable.FoundMarkEnabled = Visibility.Visible;
                    IsSearchFinished = true;
                    currentsearchvariable = variable;
                    currentsearchvariableFrameworkElement = frameworkElement;
                    return true;
                }
                else
                {
                    variable.SetFindMarker("");
                    variable.FoundMarkEnabled = Visibility.Collapsed;
                    return false;
                }
            }
            else
            {
                if (object.Equals(variable.HightLightLabel.Content, param.label))
                {
                    variable.SetFindMarker(this.GetKeyWord());
                    variable.FoundMarkEnabled = Visibility.Visible;
                    IsSearchFinished = true;
                    currentsearchvariable = variable;
                    currentsearchvariableFrameworkElement = frameworkElement;
                    return true;
                }
                else
                {
                    variable.SetFindMarker("");
                    variable.FoundMarkEnabled = Visibility.Collapsed;
                    return false;
                }
            }
        }

        /// <summary>
        /// search button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void findKeyButton_Click(object sender, RoutedEventArgs e)
        {
            // Behaves like FindNext: an unchanged keyword just steps to the next cached result.
            FindKeyWord(true);
        }

        /// <summary>
        /// search next result button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindNext_Click(object sender, RoutedEventArgs e)
        {
            FindKeyWord(true);
        }

        /// <summary>
        /// search previous button, event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Steps backward through the cached results of the simple find bar.
            FindKeyWord(false);
        }

        /// <summary>
        /// close search panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseFind_Click(object sender, RoutedEventArgs e)
        {
            // Closing the find bar shows findButton again.
            findButton.Visibility = Visibility.Visible;
            searchGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// canncel search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelSearching_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var request = new CancelSearchRequestMessage();
                // Sends a CancelSearchRequestMessage through a DtmOperation. Nothing is sent once
                // the view's token is cancelled, and exceptions from the exchange or from starting
                // the operation are swallowed here.
                var operation = new DtmOperation<IEnumerable<DtmResponseMessage>>("DeviceModel.ProcessUiMessages", (context) =>
                {
                    if (this.token.IsCancellationRequested)
                    {
                        return null;
                    }

                    IAsyncResult asyncMessages = this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)request), null, null, null);
                    FdtList<DtmResponseMessage> fdtList = null;

                    try
                    {
                        fdtList = this.DtmUiMessaging.EndSendMessages(asyncMessages);
                    }
                    catch (Exception)
                    {
                    }

                    return fdtList;
                });

                this.DtmOperation.Start(operation);

                // GetResult is called only when the operation doesn't report cancellation.
                if (!operation.IsCancelled)
                {
                    operation.GetResult();
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// search keyword in menu tree
        /// </summary>
        /// <param name="bNext">search forward</param>
        private void FindKeyWord(bool bNext)
        {
            // Forgets any element still waiting to be scrolled to, so the next layout pass doesn't
            // jump back to the previous result.
            currentsearchvariableFrameworkElement = null;
            // Trailing spaces are trimmed, so "flow " and "flow" share cached results. A blank
            // keyword clears the counter and does nothing else.
            string KeyWord = this.GetKeyWord().TrimEnd();
            if (string.IsNullOrWhiteSpace(KeyWord))
            {
                finTextOrder.Text = "";
                return;
            }

            SetSearchingBusy();

            var root = rootMenuTreeViewModel._children.First();

            // The search runs on a worker task, and only when the keyword differs from the cached
            // keyWordResult.KeyWord. With the same keyword the earlier results are reused and only
            // the position moves.
            Task task = Task.Factory.StartNew(delegate ()
            {
                if (KeyWord != keyWordResult.KeyWord)
                {
                    FindKeyWord(KeyWord, 1000u, out keyWordResult);
                }
            });

            task.ContinueWith((previousTask) =>
            {
                // The continuation runs off the UI thread, so result handling is marshalled with
                // Dispatcher.Invoke, which waits until the delegate has run.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new ThreadStart(
                        delegate
                        {
                            {
                                // get
                                if (keyWordResult.Items.Count == 0)
                                {
                                    System.Windows.MessageBox.Show(Properties.Resources.NoMatchesFound);
                                }

                                Fdt.Dtm.Infrastructure.KeyWordResultItem param;
                                if (bNext == true)
                                {
                                    // GetNext and GetPrevious move the cached position. The
                                    // counter shows the 1-based position, so index 2 of 5 results
                                    // reads "3/5".
                                    param = keyWordResult.GetNext();
                                }
                                else
                                {
                                    param = keyWordResult.GetPrevious();
                                }
                                int index = keyWordResult.Items.IndexOf(param) ;
                                this.finTextOrder.Text = string.Format("{0}/{1}", (index + 1).ToString(), keyWordResult.Items.Count.ToString());
                                try
                                {
                                    // preData is the neighbour in the direction of travel. Going
                                    // forward it is the previous entry and stays null for the
                                    // first entry. Going backward it is the next entry, wrapping
                                    // from the last entry to entry 0.
                                    Fdt.Dtm.Infrastructure.KeyWordResultItem preData = null;

                                    if (bNext == true)
                                    {
                                        if (index != 0)
                                        {
                                            preData = keyWordResult.Items[index - 1];
                                        }
                                    }
                                    else
                                    {
                                        if (index == keyWordResult.Items.Count - 1)
                                        {
                                            preData = keyWordResult.Items[0];
                                        }
                                        else
                                        {
                                            preData = keyWordResult.Items[index + 1];
                                        }
                                    }

                                    // Searching in place needs a neighbour, a menu path longer
                                    // than one entry and IsInCurrentMenu accepting the path.
                                    // Otherwise the result is reached by navigating its full menu
                                    // path with BringKeywordIntoView.
                                    if (preData !=null && 
                                        param.MenuPath.Count > 1 && 
                                        IsInCurrentMenu(param.MenuPath))
                                    {
                                        IsSearchFinished = false;
                                        currentSearchParam = param.BaseItem;
                                        InitialFindMarker(currentsearchvariable);
                                        FindParameterInCurrentMenu(MenuAreaTabWindow, param.BaseItem);
                                    }
                                    else
                                    {
                                        BringKeywordIntoView(param.MenuPath, param.BaseItem);
                                    }
                                }
                                catch (System.Exception)
                                {
                                }

                                // Reached after the try block even when navigation threw, so the
                                // busy overlay is hidden again once this delegate runs.
                                ResetSearchingBusy();
                            }
                        }));
            });
        }

        /// <summary>
        /// set busy
        /// </summary>
        private void SetSearchingBusy()
        {
            // DispatchCall lets these be called from the search worker as well as from the UI
            // thread.
            DispatchCall(new Action(() =>
            {
                this.SearchingDummy.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// reset busy
        /// </summary>
        private void ResetSearchingBusy()
        {
            DispatchCall(new Action(() =>
            {
                this.SearchingDummy.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Initial find marker.
        /// </summary>
        private void InitialFindMarker(IFindEddlItem currentsearchvar)
        {
            // Clears the highlight of the previously found item; null means nothing has been found
            // yet.
            if (currentsearchvar != null)
            {
                currentsearchvar.FoundMarkEnabled = Visibility.Collapsed;
                currentsearchvar.SetFindMarker("");
            }
        }

        /// <summary>
        /// this is same menu axis?
        /// </summary>
        /// <param name="currentPath">the current MenuArea route.</param>
        /// <returns>is same menu axis.</returns>
        private bool IsInCurrentMenu(List<IItemBaseInformation> currentPath)
        {
            return false;
        }

        /// <summary>
        /// Select menu tree
        /// </summary>
        /// <param name="node"> Menu Tree</param>
        /// <param name="path">  pass</param>
        /// <param name="tabMenu"></param>
        /// <param name="isNeedRefresh" >is Need Refresh</param>
        /// <returns> Successful or failure</returns>
        private bool SelectMenuTree(IItemBaseInformation node, 
                                    ref List<IItemBaseInformation>.Enumerator path, 
                                    ref string tabMenu,
                                    bool isNeedRefresh = false)
        {
            // A menu or edit display passed as node restarts the walk with node null. Node is
            // never used beyond this check, and the walk works from path alone.
            if (node is IMenu || node is IEditDisplay)
            {
                return SelectMenuTree(null, ref path, ref tabMenu);
            }

            // Current is null once the enumerator has passed the end, which is the only case in
            // which this method returns false.
            IItemBaseInformation current = path.Current;
            if (current == null)
            {
                return false;
            }

            if (current is IMenu)
            {
                IMenu menu = current as IMenu;
                EddlButtonMenuViewModel eddlMenuViewModel = null;
                // GROUP menus change nothing and PAGE menus only record their label in tabMenu.
                // Both fall through to the MoveNext at the end, so the walk moves on to the next
                // entry.
                if (menu.style == MenuStyle.GROUP)
                {
                    // グループボックス or 階層メニューの切り替え
                }
                else if (menu.style == MenuStyle.PAGE)
                {// タブの切り替え
                    // For a reversed path [Var, PageA, MenuB, Root] starting at PageA, tabMenu
                    // becomes PageA's label, and MenuB is then loaded on that tab.
                    tabMenu = menu.label;
                }
                else
                {
                    // 何かしらのメニューボタンクリック
                    bool b = true;
                    // パンくずリストの現在位置と同じ場合はリフレッシュしない
                    if (((this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>).Last().id == path.Current.id)&&
                        (this.tabctrl.Items != null && this.tabctrl.Items.Count > 0))
                    {
                        // The reload is skipped when the last breadcrumb already has this menu's
                        // id and the first tab control in the menu area shows a page labelled
                        // tabMenu, or no tab page at all. A different label means the tab must
                        // change, so the menu is loaded again; isNeedRefresh forces the reload
                        // regardless.
                        var menuAriaView = this.tabctrl.Items[0] as MenuAreaView;
                        if (menuAriaView != null && menuAriaView.MenuArea.Children != null && menuAriaView.MenuArea.Children.Count > 0)
                        {
                            var tab = menuAriaView.MenuArea.Children[0] as TabControl;
                            if (tab != null && tab.SelectedItem is EddlTabPageMenuView)
                            {
                                var currentmenu = (tab.SelectedItem as EddlTabPageMenuView).DataContext as EddlMenuViewModelBase;
                                if (currentmenu != null && currentmenu.Label == tabMenu)
                                {
                                    b = false;
                                }
                            }
                            else
                            {
                                b = false;
                            }
                        }
                    }
                    if (isNeedRefresh || b)
                    {
                        // A new button menu view model is loaded on the recorded tab label and
                        // assigned to CurrentEddlItem. Through OnCurrentItemChanged that
                        // assignment closes the search panel and appends the node to the
                        // breadcrumb list.
                        eddlMenuViewModel = EddlButtonMenuView.CreateInstance(this, path.Current).DataContext as EddlButtonMenuViewModel;
                        eddlMenuViewModel.Load(tabMenu);
                        this.CurrentEddlItem = eddlMenuViewModel;
                    }
                    else
                    {
                        // 現在位置は変更しません。
                        this.LocatedKeyWordParameter(true);
                    }
                    return true;
                }
            }
            else if (current is IEditDisplay)
            {
                // An edit display is loaded only when it isn't already the last breadcrumb; either
                // way the walk ends here with true.
                if (((this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>).Last().id == path.Current.id) == false)
                {
                    EddlButtonEditDisplayViewModel eddlEditDisplayViewModel = null;
                    eddlEditDisplayViewModel = EddlButtonEditDisplayView.CreateInstance(this, path.Current).DataContext as EddlButtonEditDisplayViewModel;
                    eddlEditDisplayViewModel.LoadFromButtonClick("");
                    this.CurrentEddlItem = eddlEditDisplayViewModel;
                }
                this.LocatedKeyWordParameter(true);
                return true;
            }

            // Items that are neither menus nor edit displays, such as variables, are skipped by
            // advancing the shared enumerator and recursing.
            path.MoveNext();
            return SelectMenuTree(node, ref path, ref tabMenu);
        }

        /// <summary>
        /// read menu tree
        /// </summary>
        /// <param name="baseItem">menu object(Menu,EditDisplay)</param>
        /// <returns>ref Children reference</returns>
        private List<IItemBaseInformation> ReadChildrenNode(Welbetor.Dds.Hart.IItemBaseInformation baseItem)
        {
            List<IItemBaseInformation> ret = null;

            // Returns null for anything that is neither a menu nor an edit display, and an empty
            // list for menus of other styles.
            if (baseItem is IMenu)
            {
                ret = new List<IItemBaseInformation>();

                IMenu menu = baseItem as IMenu;
                if (menu.style == MenuStyle.GROUP ||
                    menu.style == MenuStyle.MENU ||
                    menu.style == MenuStyle.PAGE ||
                    menu.style == MenuStyle.TABLE ||
                    menu.style == MenuStyle.WINDOW ||
                    menu.style == MenuStyle.DIALOG)
                {
                    // Ids are copied out first, and each one is then read with
                    // ReadEddlItemInformation, so the children keep menu order.
                    uint[] childrenIds = new uint[menu.items.Count()];

                    int cnt = 0;
                    foreach (var item in menu.items)
                    {
                        childrenIds[cnt] = item.id;
                        cnt++;
                    }
                    foreach (var id in childrenIds)
                    {
                        IItemBaseInformation childItem;
                        ReadEddlItemInformation(id, out childItem);
                        ret.Add(childItem);
                    }
                }
            }
            else if (baseItem is IEditDisplay)
            {
                ret = new List<IItemBaseInformation>();

                IEditDisplay edt = baseItem as IEditDisplay;
                if (edt != null)
                {
                    List<uint> childrenIds = new List<uint>();

                    // Display items come before edit items: disp_items [5, 6] and edit_items [7]
                    // give children for ids 5, 6 and 7.
                    childrenIds.AddRange(edt.disp_items);
                    childrenIds.AddRange(edt.edit_items);

                    foreach (var id in childrenIds)
                    {
                        IItemBaseInformation childItem;
                        ReadEddlItemInformation(id, out childItem);

                        ret.Add(childItem);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// storedItemを空にする
        /// </summary>
        public void ClearStoredItems()
        {
            // Clears this view's list and the stored items of every menu area page, so each page
            // starts with an empty store.
            storedItems.Clear();
            foreach (var page in this.MenuAreaTabWindow.Items)
            {
                if (page is MenuAreaView)
                {
                    MenuAreaView m = page as MenuAreaView;
                    MenuAreaViewModel mv = (MenuAreaViewModel)m.DataContext;
                    mv.ClearStoredItems();
                }
            }
        }

        /// <summary>
        /// 現在の選択項目プロパティ変更通知プロパティ
        /// </summary>
        public IEddlBaseItem CurrentEddlItem
        {
            get
            {
                return this.currentEddlItem;
            }

            set
            {
                // Assigning through the property runs OnCurrentItemChanged. ReCreatePanel writes
                // the field directly for the root, which skips it.
                this.currentEddlItem = value;
                this.OnCurrentItemChanged();
            }
        }


        /// <summary>
        /// selected eddl item event do 
        /// </summary>
        private void OnCurrentItemChanged()
        {
            // Close seach panel
            this.CloseSearchPanel();

            // The breadcrumbs are only extended when their source is a List and the new item is a
            // tree node.
            if (this.breadcrumbsItems.ItemsSource is List<IItemBaseInformation>)
            {
                var currentPath = (this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>);

                if (this.CurrentEddlItem is IMenuTreeNode)
                {
                    // The existing list is extended and then copied into a new list, because
                    // assigning the same instance to ItemsSource would not make the control
                    // rebuild its items.
                    currentPath.Add((this.CurrentEddlItem as IMenuTreeNode).NodeItem);
                    this.breadcrumbsItems.ItemsSource = new List<IItemBaseInformation>(currentPath);
                }
            }
        }

        /// <summary>
        /// back buttnon clicked. event handler
        /// </summary>
        /// <param name="sender">object </param>
        /// <param name="e">event args</param>
        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowMainWindow first closes the overlays. The rebuild is queued with BeginInvoke, so
            // it runs after the click has been handled. The button's CommandParameter holds the
            // breadcrumb item it stands for.
            ShowMainWindow();
            if (sender is Button)
            {
                Button button = sender as Button;

                base.Dispatcher.BeginInvoke(new Action((Action)(() =>
                {

                    IItemBaseInformation preMenu = button.GetValue(Button.CommandParameterProperty) as IItemBaseInformation;
                    if (preMenu != null)
                    {
                        ReCreatePanel(preMenu);
                    }

                })));
            }
        }

        /// <summary>
        /// again create cari panel
        /// </summary>
        /// <param name="selectItem"></param>
        private void ReCreatePanel(IItemBaseInformation selectItem)
        {
            List<IItemBaseInformation> parents = (this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>);
            // Finds the selected item by id in the breadcrumb trail and keeps the trail up to and
            // including it: for [Top, A, B, C] and A, index is 1 and the trail becomes [Top, A].
            int index = parents.Select(t => t.id).ToList().IndexOf(selectItem.id);
            string tabMenu = "";

            var dispParents = parents.Take(index + 1).ToList();
            if (index == 0)
            {
                // The root is reloaded through rootMenuTreeViewModel and becomes the current item
                // without running OnCurrentItemChanged.
                this.rootMenuTreeViewModel.Load();
                this.currentEddlItem = rootMenuTreeViewModel;
                this.breadcrumbsItems.ItemsSource = dispParents;
            }
            else
            {
                // current and child is need refresh.
                dispParents.Reverse();
                IItemBaseInformation reReadItem;
                // The chosen item is read again, so its current definition is used. Reversing puts
                // it first, where the enumerator starts, and isNeedRefresh makes SelectMenuTree
                // reload it even though it is already the last breadcrumb.
                ReadEddlItemInformation(dispParents[0].id, out reReadItem);
                dispParents[0] = reReadItem;
                List<IItemBaseInformation>.Enumerator path = dispParents.GetEnumerator();
                path.MoveNext();
                SelectMenuTree(null, ref path, ref tabMenu, true);
                // Restored to top-down order before becoming the trail. This replaces any entry
                // that OnCurrentItemChanged appended during the reload.
                dispParents.Reverse();
                this.breadcrumbsItems.ItemsSource = dispParents;
            }
        }

        /// <summary>
        /// get keyword item name
        /// </summary>
        /// <returns>item name</returns>
        public String GetKeyWord()
        {
            // The simple find bar takes priority while visible; otherwise the search panel's
            // keyword is used. SetFindMaker writes whichever one this returns into the marker.
            if (this.searchGrid.Visibility == Visibility.Visible)
            {
                return findText.Text;
            }
            else
            {
                return this.searchView.GetKeyword();
            }
        }

        /// <summary>
        /// locate keyword item
        /// </summary>
        /// <param name="isReLocated">is relocated</param>
        public void LocatedKeyWordParameter(bool isReLocated = false)
        {
            base.Dispatcher.BeginInvoke(new Action((Action)(() =>
            {
            })));
        }
        #endregion

        #region Properties

        public TabControl MenuAreaTabWindow
        {
            get
            {
                // The search walk starts at this tab control. Its MenuAreaView pages are the ones
                // uploaded, downloaded and cleared by the methods below.
                return this.tabctrl;
            }
        }

        public StackPanel MenuAreaWindow
        {
            get
            {
                return this.stackpanel;
            }
        }

        public Grid MenuTreeAreaWindow
        {
            get
            {
                return this.MenuTreeArea;
            }
        }

        public int SelectedTabControlIndex { get; set; }

        /// <summary>
        /// storedItems
        /// </summary>
        public List<IEddlBaseItem> StoredItems
        {
            get
            {
                return this.storedItems;
            }
            set
            {
                this.storedItems = null;
            }
        }

        /// <summary>
        /// ツリーの選択行に表示できる( or 表示されている )か
        /// </summary>
        /// <returns>ツリーの選択行に表示できる( or 表示されている )</returns>
        public bool ExistCurrentEddlItemOnMenuTree()
        {
            bool ret = false;
            // Asks the model of each MenuTreeView in the tree area whether it contains the current
            // item, and stops at the first one that does. Returns false when the tree area has no
            // MenuTreeView.
            foreach (var control in this.MenuTreeAreaWindow.Children)
            {
                if (control is MenuTreeView)
                {
                    MenuTreeView m = control as MenuTreeView;
                    var b = (MenuTreeViewModel)m.DataContext;
                    ret = b.IsExist(this.CurrentEddlItem);
                }
                if (ret == true)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// メニューツリー场を開いているかどうか
        /// </summary>
        public bool IsMenuTreeAreaWindowOperated { get; set; }


        #endregion

        #region Options
        /// <summary>
        /// OnDtmFunctionInit
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            // Registers Copy and Save as standard actions, both with the flag false.
            var standardActionItems = new FdtList<StandardActionItem>();
            standardActionItems.Add(new StandardActionItem(false, StandardActionId.Copy));
            standardActionItems.Add(new StandardActionItem(false, StandardActionId.Save));
            this.Function.SetStandardActions(standardActionItems);

            // The loading overlay stays up until the header is created. If the device type is
            // already rejected, the method returns with the overlay still shown.
            LoadingDummy.Visibility = Visibility.Visible;

            if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
            {
                return;
            }
            this.SetUIGeoId();

            // The device and root menu are built on a worker thread after polling every 100 ms
            // while the device-type check is still Unverified. The loop gives up once the
            // elapsed-time check passes 10 seconds and then goes on with whatever result is
            // stored.
            Task task = Task.Factory.StartNew(() =>
            {
                DateTime time = DateTime.Now;
                while(deviceTypeChkResult == DeviceTypeCheckResult.Unverified && (DateTime.Now - time).Seconds <= 10)
                {

                    System.Threading.Thread.Sleep(100);
                }
                if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    return;
                }
                this.CreateDevice();
                this.CreateRootMenu();
            }).ContinueWith((result) =>
            {
                // The continuation runs whether the first task returned early, finished or threw.
                // So it checks the device type again before creating DragonX, and again on the UI
                // thread before hiding the overlay and creating the header.
                if (deviceTypeChkResult != DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    this.CreateDragonX();
                }
                DispatchCall(new Action(() =>
                {
                    if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                    {
                        return;
                    }
                    LoadingDummy.Visibility = Visibility.Collapsed;
                    IWpfEddlCommunicateFunction mainWindow = this;
                    headerView.Create(ref mainWindow);
                }));
            });
        }

        //Create DragonX
        private void CreateDragonX()
        {
            // Sends a CreateDragonXRequestMessage and waits for the operation unless it reports
            // cancellation. Errors from the exchange and from the wait are swallowed.
            var request = new CreateDragonXRequestMessage(this.Function.FunctionId);

            var operation = new DtmOperation("DeviceModel.ProcessUiMessages", (context) =>
            {
                if (this.token.IsCancellationRequested)
                {
                    return;
                }

                IAsyncResult asyncMessages = this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)request), null, null, null);
                FdtList<DtmResponseMessage> fdtList = null;

                try
                {
                    fdtList = this.DtmUiMessaging.EndSendMessages(asyncMessages);
                }
                catch (Exception)
                {
                }
            });

            this.DtmOperation.Start(operation);

            try
            {
                // Called from the startup continuation, so the wait runs on a worker thread rather
                // than the UI thread.
                if (!operation.IsCancelled)
                {
                    operation.Wait();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// device close.
        /// </summary>
        /// <param name="progress">ProgressCallback.</param>
        /// <param name="asyncState">asyncState.</param>
        public override void OnDtmFunctionClose(ProgressCallback progress = null, object asyncState = null)
        {
            try
            {
                // Timers are stopped and their handlers detached before being dropped. Removing a
                // new delegate for the same method and target matches the one added in Upload.
                if (this.periodicUpdateTimer != null)
                {
                    this.periodicUpdateTimer.Stop();
                    this.periodicUpdateTimer.Tick -= new EventHandler(periodicUpdateTimer_Tick);
                    this.periodicUpdateTimer = null;
                }
                if (this.getConditionalVariableUpdateTimer != null)
                {
                    this.getConditionalVariableUpdateTimer.Stop();
                    this.getConditionalVariableUpdateTimer.Tick -= new EventHandler(conditionalVariableUpdateTimer_Tick);
                    this.getConditionalVariableUpdateTimer = null;
                }
            }
            catch (System.Exception)
            {
            }

            try
            {
                // Every disposable child of the header grid is disposed. Failures in either block
                // are swallowed, so base.OnDtmFunctionClose still runs.
                foreach (object control in this.devInfoHeaderGrid.Children)
                {
                    IDisposable disposable = control as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch (System.Exception)
            {
            }
            base.OnDtmFunctionClose(progress, asyncState);
        }

        /// <summary>
        /// create MenuAreawindow
        /// </summary>
        private void CreateRootMenu()
        {
            IItemBaseInformation rootMenu = null;
            // The root menu comes from id 1000u and is relabelled "Top". Without it the method
            // returns before the tree or breadcrumbs are created, leaving rootMenuTreeViewModel
            // null.
            ReadEddlItemInformation(1000u, out rootMenu);
            if (rootMenu == null)
            {
                return;
            }

            rootMenu.label = "Top";
            // Each of four ids is read and counts as present when the item read back carries that
            // id. If any is present, the root's items are replaced by exactly those four ids as
            // MENU entries in this order, whether or not each one exists.
            bool b = false;
            IItemBaseInformation ii;
            ReadEddlItemInformation(1020u, out ii);
            b |= ii.id == 1020u;
            ReadEddlItemInformation(1018u, out ii);
            b |= ii.id == 1018u;
            ReadEddlItemInformation(1019u, out ii);
            b |= ii.id == 1019u;
            ReadEddlItemInformation(1026u, out ii);
            b |= ii.id == 1026u;
            if (b)
            {
                (rootMenu as IMenu).items = new MENU_ITEM[4];
                this.CreateEnhancedMenuItem(1020u, ref rootMenu, 0);
                this.CreateEnhancedMenuItem(1018u, ref rootMenu, 1);
                this.CreateEnhancedMenuItem(1019u, ref rootMenu, 2);
                this.CreateEnhancedMenuItem(1026u, ref rootMenu, 3);
            }

            IWpfEddlCommunicateFunction mainWindow = this;
            // The view model is created on the calling worker thread; the view, the tree area and
            // the breadcrumbs are changed only inside DispatchCall.
            MenuTreeViewModel menuTreeViewModel = new MenuTreeViewModel(rootMenu, mainWindow);
            this.rootMenuTreeViewModel = menuTreeViewModel;
            menuTreeViewModel.IsExpanded = true;
            menuTreeViewModel.IsSelected = true;

            DispatchCall(new Action(() =>
            {
                // The breadcrumbs need an empty List before the first selection, because
                // OnCurrentItemChanged only extends the trail when ItemsSource is a List.
                this.breadcrumbsItems.ItemsSource = new List<IItemBaseInformation>() { };
                // Create MenuTreeView
                this.menuTreeView = new MenuTreeView(ref rootMenu, ref mainWindow);
                this.menuTreeView.DataContext = menuTreeViewModel;
                this.MenuTreeArea.Children.Add(this.menuTreeView);
                // パンくずリスト用 初期データ
                this.menuTreeView.ChangeSelectedItem(menuTreeViewModel, "");
                LoadingDummy.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Tree Full Open Action
        /// </summary>
        /// <param name="node">NodeTree</param>
        private void MenuTreeFullOpen(MenuTreeViewModel node)
        {
            System.Collections.ObjectModel.ObservableCollection<Welbetor.Dtm.EddlViewControl.ViewModelTouch.MenuTreeViewModel> b = node.GetSyncChildren();
            if (node == null || node.GetSyncChildren() == null)
            {
                return;
            }

            // Visits depth-first over _children after GetSyncChildren has been called on the node,
            // so every level below node is reached.
            foreach (MenuTreeViewModel n in node._children)
            {
                this.MenuTreeFullOpen(n);
            }
        }


        /// <summary>
        /// 頂点Menu用
        /// </summary>
        /// <param name="id">menu id</param>
        /// <param name="target">menu baseitem</param>
        /// <param name="index">menu item index</param>
        private void CreateEnhancedMenuItem(uint id, ref IItemBaseInformation target, int index)
        {
            MENU_ITEM item = new MENU_ITEM();

            // The target's items array must already have a slot at index; CreateRootMenu sizes it
            // to 4 before filling indexes 0 to 3.
            item.id = id;
            item.type = ItemType.MENU;
            item.user_string = "";

            (target as IMenu).items[index] = item;
        }

        /// <summary>
        /// Create UserControl.
        /// </summary>
        /// <param name="_mainFrame">Parent window.</param>
        /// <param name="_view">Parent view.</param>
        public void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
        }

        /// <summary>
        /// download event
        /// </summary>
        /// <returns>operation result</returns>
        public bool Download()
        {
            return true;
        }

        /// <summary>
        /// get download items
        /// </summary>
        public Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // Returns a new empty dictionary on each read, so this view contributes no items
                // of its own to a write.
                return new Dictionary<string, byte[]>();
            }
        }

        /// <summary>
        /// load event
        /// </summary>
        /// <returns>operation result</returns>
        public bool Load()
        {
            return true;
        }

        /// <summary>
        /// refresh event
        /// </summary>
        /// <returns>operation result</returns>
        public bool Refresh()
        {
            // Each child of the tree area is treated as a MenuTreeView: its display settings are
            // stored before its model refreshes.
            foreach (UserControl control in this.MenuTreeArea.Children)
            {
                IEddlBaseItem eddlmenu = control.DataContext as IEddlBaseItem;
                MenuTreeView temp = control as MenuTreeView;
                temp.StoreTreeDispSetting();
                eddlmenu.Refresh();
            }
            return true;
        }

        /// <summary>
        /// upload event
        /// </summary>
        /// <returns>operation result</returns>
        public bool Upload(bool all_parameter = true)
        {
            // With no pages nothing is read and the timers are not restarted.
            if (!this.MenuAreaTabWindow.HasItems)
            {
                return true;
            }

            // Async ReadValues
            Task.Factory.StartNew(() =>
            {
                // The read runs on a worker task, and this method doesn't wait for it.
                if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    return;
                }
                this.UploadLocal(all_parameter);
            });

            try
            {
                // Both timers are replaced rather than restarted, so values refresh every 30
                // seconds and conditional variables every 60 seconds, counted from this call.
                // False is returned only if this part throws.
                periodicUpdateTimer.Stop();
                periodicUpdateTimer = new DispatcherTimer();
                periodicUpdateTimer.Interval = new TimeSpan(0, 0, 30);
                periodicUpdateTimer.Tick += new EventHandler(periodicUpdateTimer_Tick);
                periodicUpdateTimer.Start();

                getConditionalVariableUpdateTimer.Stop();
                getConditionalVariableUpdateTimer = new DispatcherTimer();
                getConditionalVariableUpdateTimer.Interval = new TimeSpan(0, 0, 60);
                getConditionalVariableUpdateTimer.Tick += new EventHandler(conditionalVariableUpdateTimer_Tick);
                getConditionalVariableUpdateTimer.Start();

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// periodic update timer tick event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void periodicUpdateTimer_Tick(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                // Skipped while the device is rejected or the communication-error overlay is
                // shown. Otherwise the timer is stopped for the duration of UploadLocal(false) and
                // started again in the continuation, so a slow read isn't overlapped by the next
                // tick.
                if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    return;
                }
                if (HasCommunicationError() == true)
                {
                    return;
                }
                if (periodicUpdateTimer != null)
                {
                    periodicUpdateTimer.Stop();
                    this.UploadLocal(false);
                }
            }).ContinueWith((Task result) =>
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.ObviouslyInappropriate)
                {
                    return;
                }
                periodicUpdateTimer.Start();
            });
        }

        /// <summary>
        /// conditional variable update timer tick event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void conditionalVariableUpdateTimer_Tick(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                // The same stop, work, start pattern for conditional variables, but without the
                // device-type and communication checks.
                if (this.getConditionalVariableUpdateTimer != null)
                {
                    this.getConditionalVariableUpdateTimer.Stop();
                }
                this.RefreshConditionalVariable();
            }).ContinueWith((Task result) =>
            {
                if (this.getConditionalVariableUpdateTimer != null)
                {
                    this.getConditionalVariableUpdateTimer.Start();
                }
            });
        }

        private void UploadLocal(bool all_parameter = true)
        {
            try
            {
                // The page uploads run as the callback of ClearStoredList. The flag is passed to
                // each MenuAreaViewModel.Upload: false from the periodic timer, true by default.
                // Exceptions are swallowed.
                ClearStoredList(() =>
                    {
                        foreach (var page in this.MenuAreaTabWindow.Items)
                        {
                            if (page is MenuAreaView)
                            {
                                MenuAreaView m = page as MenuAreaView;
                                MenuAreaViewModel mv = (MenuAreaViewModel)m.DataContext;
                                mv.Upload(all_parameter);
                            }
                        }
                    });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// visiblity changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EddlVariableEditView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the edit view hides itself the panel closes, and editView is made visible again
            // so it shows on the next open.
            if ((bool)e.NewValue == false)
            {
                editPanel.IsOpen = false;
                editView.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// open edit panel
        /// </summary>
        /// <param name="sender">EddlVariableEditView</param>
        /// <param name="e">EditTypeEventArgs</param>
        private void editPanel_IsOpenChanged(object sender, EventArgs e)
        {
            // Runs for opening and closing alike, and also for every IsVisible change of
            // editGrid1.
            editView.Visibility = Visibility.Visible;
            this.searchGrid.Visibility = Visibility.Collapsed;
            this.editView.OnRefresh();
        }

        /// <summary>
        /// set search string japanese input mode is off
        /// </summary>
        /// <param name="sender">WatermarkTextBox </param>
        /// <param name="e">MouseButtonEventArgs</param>
        private void findText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Switches the input language to the first installed one whose culture's English name
            // starts with "en", compared in lower case. With none installed, the current language
            // stays.
            System.Windows.Forms.InputLanguageCollection langCollection = System.Windows.Forms.InputLanguage.InstalledInputLanguages;
            var languages = from System.Windows.Forms.InputLanguage language in langCollection
                            where language.Culture.EnglishName.ToLower().StartsWith("en")
                            select language;
            if (null != languages && null != languages.FirstOrDefault())
            {
                System.Windows.Forms.InputLanguage.CurrentInputLanguage = languages.FirstOrDefault();
            }
        }

        /// <summary>
        /// set search string japanese input mode is off
        /// </summary>
        /// <param name="sender">WatermarkTextBox </param>
        /// <param name="e">MouseEventArgs</param>
        private void findText_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The same switch as findText_MouseDown, done as soon as the pointer enters the box.
            System.Windows.Forms.InputLanguageCollection langCollection = System.Windows.Forms.InputLanguage.InstalledInputLanguages;
            var languages = from System.Windows.Forms.InputLanguage language in langCollection
                            where language.Culture.EnglishName.ToLower().StartsWith("en")
                            select language;
            if (null != languages && null != languages.FirstOrDefault())
            {
                System.Windows.Forms.InputLanguage.CurrentInputLanguage = languages.FirstOrDefault();
            }
        }

        /// <summary>
        /// ExecuteMethod
        /// </summary>
        /// <param name="symName">symName</param>
        /// <returns>実行結果</returns>
        public override bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true, bool needsDisplayDisable = true)
        {
            // Returns false only when the view is already cancelled. Otherwise it returns true
            // once the first request is sent, and every later step runs in the send callbacks.
            if (token.IsCancellationRequested)
            {
                return false;
            }

            // First asks whether a method may start. If the answer is no, the method is dropped
            // without calling callbackAction or showing the overlay.
            var requestEnableMethodStart = new EnableStartMethodRequestMessage(this.Function.InvokeId);

            this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)requestEnableMethodStart), null, asyncMessages =>
            {
                FdtList<DtmResponseMessage> fdtList = new FdtList<DtmResponseMessage>();
                try
                {
                    fdtList = this.DtmUiMessaging.EndSendMessages(asyncMessages);
                    if (fdtList == null)
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                }

                // Only the first response is examined, as an EnableStartMethodResponseMessage.
                EnableStartMethodResponseMessage startResponse = ((List<DtmResponseMessage>)fdtList)[0] as EnableStartMethodResponseMessage;
                if (!startResponse.EnableStartMethod)
                {
                    return;
                }

                // The MethodDummy overlay covers the view while the method runs, unless
                // needsDisplayDisable is false.
                if (needsDisplayDisable)
                {
                    DispatchCall(new Action(() =>
                    {
                        this.MethodDummy.Visibility = Visibility.Visible;
                    }));
                }

                // Sent with the flag true, where ExecuteAction sends false.
                var requestStartMethod = new StartMethodRequestMessage(this.Function.InvokeId, symName, true);

                // Each timer is stopped only if it was running and is restarted at the end only in
                // that case, so a method never turns on a refresh that was off.
                bool restart = false;
                if (this.periodicUpdateTimer.IsEnabled)
                {
                    this.periodicUpdateTimer.Stop();
                    restart = true;
                }

                bool restartGetConditionalVariableUpdateTimer = false;
                if (this.getConditionalVariableUpdateTimer.IsEnabled)
                {
                    this.getConditionalVariableUpdateTimer.Stop();
                    restartGetConditionalVariableUpdateTimer = true;
                }

                if (this.token.IsCancellationRequested)
                {
                    return;
                }

                this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)requestStartMethod), null, asyncSendMessages =>
                {
                    FdtList<DtmResponseMessage> responseMessages = new FdtList<DtmResponseMessage>();
                    try
                    {
                        responseMessages = this.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                        if (responseMessages == null)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // callbackAction runs on the messaging callback thread, before the UI update
                    // below is dispatched.
                    if (callbackAction != null)
                    {
                        callbackAction.Invoke();
                    }

                    DispatchCall(new Action(() =>
                    {
                        // メソッドコールバック
                        if (needsUpdate)
                        {
                            // storedItemにに格納されたあるEddlItemをクリアし、再度更新させる
                            ClearStoredList();

                            // 条件付き変数を更新する
                            if (workerUpdateConditionnalVariables != null && workerUpdateConditionnalVariables.IsBusy == false)
                            {
                                // When needsUpdate is set, stored items are cleared and the
                                // background worker re-reads conditional variables unless it is
                                // busy. The panel for the last breadcrumb is then rebuilt, so the
                                // displayed values are read from the device again.
                                workerUpdateConditionnalVariables.RunWorkerAsync();
                            }

                            // 現在のツリーの画面表示を更新する
                            ReCreatePanel(
                                   (this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>).Last<IItemBaseInformation>()
                                   );
                        }
                        this.MethodDummy.Visibility = Visibility.Collapsed;

                        if (restart)
                        {
                            this.periodicUpdateTimer.Start();
                        }
                        if (restartGetConditionalVariableUpdateTimer)
                        {
                            this.getConditionalVariableUpdateTimer.Start();
                        }
                    }), false);
                }, null);
            }, null);

            return true;
        }

        /// <summary>
        /// ExecuteAction
        /// </summary>
        /// <param name="symName">symName</param>
        /// <returns>実行結果</returns>
        public override bool ExecuteAction(string[] symName, Action<OperationResult> callbackAction = null)
        {
            if (token.IsCancellationRequested)
            {
                return false;
            }

            // The same two-step exchange as ExecuteMethod, but it reports through callbackAction:
            // ExceptionOccurred when starting isn't allowed, Canceled when the token is cancelled
            // after the check, Completed after the start exchange. An exception from
            // EndSendMessages is swallowed, so that case also ends in Completed.
            var requestEnableMethodStart = new EnableStartMethodRequestMessage(this.Function.InvokeId);

            this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)requestEnableMethodStart), null, asyncMessages =>
            {
                FdtList<DtmResponseMessage> fdtList = new FdtList<DtmResponseMessage>();
                try
                {
                    fdtList = this.DtmUiMessaging.EndSendMessages(asyncMessages);
                    if (fdtList == null)
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                }

                EnableStartMethodResponseMessage startResponse = ((List<DtmResponseMessage>)fdtList)[0] as EnableStartMethodResponseMessage;
                if (!startResponse.EnableStartMethod)
                {
                    if (callbackAction != null)
                    {
                        var ret = new SymNameCommOperationResult(symName);
                        ret.SetValue(ExecutionState.ExceptionOccurred);
                        callbackAction(ret);
                    }
                    return;
                }

                // Sent with the flag false, where ExecuteMethod sends true.
                var requestStartMethod = new StartMethodRequestMessage(this.Function.InvokeId, symName, false);

                bool restart = false;
                // Unlike ExecuteMethod, each timer is checked for null here. No overlay is shown,
                // though MethodDummy is still collapsed at the end.
                if (this.periodicUpdateTimer != null && this.periodicUpdateTimer.IsEnabled)
                {
                    this.periodicUpdateTimer.Stop();
                    restart = true;
                }

                bool restartGetConditionalVariableUpdateTimer = false;
                if (this.getConditionalVariableUpdateTimer != null && this.getConditionalVariableUpdateTimer.IsEnabled)
                {
                    this.getConditionalVariableUpdateTimer.Stop();
                    restartGetConditionalVariableUpdateTimer = true;
                }

                if (this.token.IsCancellationRequested)
                {
                    if (callbackAction != null)
                    {
                        var ret = new SymNameCommOperationResult(symName);
                        ret.SetValue(ExecutionState.Canceled);
                        callbackAction(ret);
                    }
                    return;
                }

                this.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>((DtmRequestMessage)requestStartMethod), null, asyncSendMessages =>
                {
                    FdtList<DtmResponseMessage> responseMessages = new FdtList<DtmResponseMessage>();
                    try
                    {
                        responseMessages = this.DtmUiMessaging.EndSendMessages(asyncSendMessages);
                    }
                    catch (Exception)
                    {
                    }

                    if (callbackAction != null)
                    {
                        var ret = new SymNameCommOperationResult(symName);
                        ret.SetValue(ExecutionState.Completed);
                        callbackAction(ret);
                    }

                    DispatchCall(new Action(() =>
                    {
                        this.MethodDummy.Visibility = Visibility.Collapsed;

                        if (restart && (this.periodicUpdateTimer != null))
                        {
                            this.periodicUpdateTimer.Start();
                        }
                        if (this.getConditionalVariableUpdateTimer != null)
                        {
                            if (restartGetConditionalVariableUpdateTimer)
                            {
                                this.getConditionalVariableUpdateTimer.Start();
                            }
                        }

                    }), false);
                }, null);
            }, null);

            return true;
        }

        /// <summary>
        /// Upload Button Clicked Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            // Runs a full manual reload on the UI thread: it closes search, clears stored items,
            // refreshes the tree and stops both timers. It then uploads the selected page, or
            // every page when the selection isn't a MenuAreaView, and installs fresh 30-second and
            // 60-second timers.
            DispatchCall(new Action(() =>
            {
                this.CloseSearchPanel();
                this.ClearStoredItems();
                this.Refresh();
                periodicUpdateTimer.Stop();
                getConditionalVariableUpdateTimer.Stop();
                MenuAreaView m = this.MenuAreaTabWindow.SelectedItem as MenuAreaView;
                if (m != null)
                {
                    MenuAreaViewModel mv = (MenuAreaViewModel)m.DataContext;
                    mv.Upload(true);
                }
                else
                {
                    foreach (var page in this.MenuAreaTabWindow.Items)
                    {
                        if (page is MenuAreaView)
                        {
                            m = page as MenuAreaView;
                            MenuAreaViewModel mv = (MenuAreaViewModel)m.DataContext;
                            mv.Upload(true);
                        }
                    }
                }
                periodicUpdateTimer = new DispatcherTimer();
                periodicUpdateTimer.Interval = new TimeSpan(0, 0, 30);
                periodicUpdateTimer.Tick += new EventHandler(periodicUpdateTimer_Tick);
                periodicUpdateTimer.Start();
                getConditionalVariableUpdateTimer = new DispatcherTimer();
                getConditionalVariableUpdateTimer.Interval = new TimeSpan(0, 0, 60);
                getConditionalVariableUpdateTimer.Tick += new EventHandler(conditionalVariableUpdateTimer_Tick);
                getConditionalVariableUpdateTimer.Start();
            }), false);
        }

        /// <summary>
        /// download button click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DownloadButtonClick(object sender, RoutedEventArgs e)
        {
            // The loading overlay is shown first and is hidden by whichever path ends the
            // download.
            LoadingDummy.Visibility = Visibility.Visible;

            // search panel close
            this.CloseSearchPanel();

            try
            {
                bool writeLock = false;
                // The write_protect variable is read before anything is written, and the read
                // callback decides whether to download.
                List<string> variableList = new List<string>() { "write_protect" };
                GetItemValue(variableList, new Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData>(delegate (Dictionary<string, byte[]> response, Dictionary<string, byte> responseCodes, Dictionary<string, byte> deviceStatuses, CommunicationErrorData commError)
                {

                    // Only a response with exactly one entry is checked. A first byte of 1 blocks
                    // the download with a message, while 0, a missing key or an empty value lets
                    // it proceed. A response of any other size also goes on to ExecuteDownload.
                    if (variableList.Count == response.Count)
                    {
                        try
                        {
                            writeLock = response["write_protect"][0] == (byte)1;
                        }
                        catch (System.Exception)
                        {
                            writeLock = false;
                        }

                        if (writeLock == true)
                        {
                            string str = DeviceDtm.Gui.Properties.Resources.IDS_ERROR_WRITEPROTECT_MODE;
                            ShowMessageBox(str, null, MessageBoxButton.OK, MessageBoxImage.None, null);
                            DispatchCall(new Action(() =>
                            {
                                LoadingDummy.Visibility = Visibility.Collapsed;
                            }), false);
                        }
                        else
                        {
                            this.ExecuteDownload();
                        }
                    }
                    else
                    {
                        this.ExecuteDownload();
                    }
                }), true);
            }
            catch (System.Exception)
            {
                // busy off
                DispatchCall(new Action(() =>
                {
                    // If requesting write_protect throws, only the overlay is hidden and nothing
                    // is written.
                    LoadingDummy.Visibility = Visibility.Collapsed;
                }), false);
            }
        }

        /// <summary>
        /// Excute Download 
        /// </summary>
        private void ExecuteDownload()
        {
            DispatchCall(new Action(() =>
            {
                // Runs on the UI thread; with no pages the overlay is hidden and nothing is
                // written.
                if (this.MenuAreaTabWindow.HasItems == false)
                {
                    LoadingDummy.Visibility = Visibility.Collapsed;
                    return;
                }
                foreach (var page in this.MenuAreaTabWindow.Items)
                {
                    if (page is MenuAreaView)
                    {
                        MenuAreaView m = page as MenuAreaView;
                        MenuAreaViewModel vm = (MenuAreaViewModel)m.DataContext;

                        // Each page gets ExecutePreWriteAction before its items are collected and
                        // ExecutePostWriteAction in the write callback. A page with nothing to
                        // write is skipped after its pre-write action.
                        vm.ExecutePreWriteAction();

                        if (vm.DownloadItem.Count() == 0)
                        {
                            LoadingDummy.Visibility = Visibility.Collapsed;
                            continue;
                        }

                        bool ret = false;
                        // The callback stores the write results and rebuilds the last breadcrumb's
                        // panel when ret is true, then hides the overlay. With several pages, the
                        // first callback to run hides it.
                        ret = SetItemValue(vm.DownloadItem, new Action<Dictionary<string, byte[]>, List<OperationResult>>((reponses, opeRets) =>
                        {
                            this.StoreItems(reponses, opeRets);
                            if (ret)
                            {
                                ReCreatePanel(
                                    (this.breadcrumbsItems.ItemsSource as List<IItemBaseInformation>).Last<IItemBaseInformation>()
                                    );
                            }

                            vm.ExecutePostWriteAction();

                            LoadingDummy.Visibility = Visibility.Collapsed;
                            return;
                        }));
                    }
                }
            }), true);
        }

        private void StoreItems(Dictionary<string, byte[]> responses, List<OperationResult> operationResults)
        {
            // The shared storedItems list is cleared once, and every page appends its entries
            // through the ref argument, so the list holds the items of all pages together.
            this.storedItems.Clear();
            foreach (var page in this.MenuAreaTabWindow.Items)
            {
                if (page is MenuAreaView)
                {
                    MenuAreaView m = page as MenuAreaView;
                    MenuAreaViewModel mv = (MenuAreaViewModel)m.DataContext;
                    mv.AddStoredItems(responses, operationResults, ref this.storedItems);
                }
            }

        }

        /// <summary>
        /// root button Clicked Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void totopButton_Click(object sender, RoutedEventArgs e)
        {
            // タブ表示領域とタブ自体を一番上までスクロールする
            this.MenuAreaWindow.BringIntoView(new Rect(new Point(0, 0), new Point(1, 1)));
            // A one-pixel rectangle at the origin makes the enclosing scroll viewers scroll the
            // tab area and the tab control to their top-left corner.
            this.MenuAreaTabWindow.BringIntoView(new Rect(new Point(0, 0), new Point(1, 1)));
        }

        public override void SetCommunicationErrorStatus(bool isError)
        {
            // The CommunicationErrorDummy overlay's visibility is the communication-error state
            // itself: HasCommunicationError reads it back, and the periodic refresh skips reads
            // while it is visible.
            if (isError == true)
            {
                DispatchCall(new Action(() =>
                {
                    this.CommunicationErrorDummy.Visibility = Visibility.Visible;
                }), false);
            }
            else
            {
                DispatchCall(new Action(() =>
                {
                    this.CommunicationErrorDummy.Visibility = Visibility.Collapsed;
                }), false);
            }
        }

        public override bool HasCommunicationError()
        {
            bool isError = false;
            // Reads the overlay through DispatchCall, so this can be asked from worker threads
            // such as the periodic refresh task.
            DispatchCall(new Action(() =>
            {
                // 通信エラーの画面が非表示になっていないと通信を実行しない
                if (this.CommunicationErrorDummy.Visibility == Visibility.Visible)
                {
                    isError = true;
                }
            }));
            return isError;
        }

        /// <summary>
        /// Show Main window
        /// </summary>
        private void ShowMainWindow()
        {
            // Collapses the edit panel and both search areas; callers then open at most one of
            // them.
            editGrid1.Visibility = Visibility.Collapsed;
            searchGrid1.Visibility = Visibility.Collapsed;
            searchGrid.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// devie type check result action
        /// </summary>
        /// <param name="allowed"></param>
        /// <param name="errorMessage"></param>
        /// <param name="devTypeChkResult"></param>
        public override void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
        {
            // The base class always receives Unverified. This view stores the result in
            // deviceTypeChkResult only when it is definite, so an Unverified notification never
            // overwrites an earlier verdict.
            base.OnUseOfOnlineFunctionAllowedChanged (allowed, errorMessage, DeviceTypeCheckResult.Unverified);
            if (devTypeChkResult != DeviceTypeCheckResult.Unverified)
            {
                deviceTypeChkResult = devTypeChkResult;
            }
            // The MethodDummy overlay, also used while methods run, covers the view whenever
            // online use is not allowed.
            if (allowed)
            {
                this.MethodDummy.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.MethodDummy.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// bounding scroll
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops WPF from moving the window when a touch scroll
            // reaches the end of the content.
            e.Handled = true;
        }

        /// <summary>
        /// touch down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Daddy_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            IInputElement daddy = (IInputElement)sender;
            // Records the Y position where the touch started; every later move measures from this
            // point.
            this.originalDistance = e.GetTouchPoint(daddy).Position.Y;
        }

        /// <summary>
        /// touch move event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Daddy_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            ScrollViewer daddy = (ScrollViewer)sender;
            this.actualDistance = e.GetTouchPoint(daddy).Position.Y;
            // Distance since touch-down in whole units, with a tenth of it taken off
            // VerticalOffset on each move event. A finger 50 units below its start gives delta 50
            // and lowers the offset by 5 per event, because originalDistance isn't updated during
            // the move.
            this.delta = Convert.ToInt16(this.actualDistance - this.originalDistance);

            daddy.ScrollToVerticalOffset(daddy.VerticalOffset - this.delta * 0.1);
            e.Handled = true;
        }

        /// <summary>
        /// DoWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void workerUpdateConditionnalVariables_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread through the BackgroundWorker.
            this.RefreshConditionalVariable();
        }

        /// <summary>
        /// RunWorkerCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void workerUpdateConditionnalVariables_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised on the thread that called RunWorkerAsync, here the UI
            // thread from ExecuteMethod's dispatched code. It then re-reads all page values with
            // UploadLocal's default of true.
            this.UploadLocal();
        }
        #endregion
    }
}
