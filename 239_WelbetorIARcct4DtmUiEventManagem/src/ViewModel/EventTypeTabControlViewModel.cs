/*
 * Coordinates five event grids, one per event type, behind a tab control. The selected tab index
 * decides which grid GetSelectedVM treats as active. Changing the index starts a full reload of
 * that grid and disables tab switching until the grid raises RefreshCompleted. ApplySettings sends
 * the active grid's changed rows in a write request and then reloads that grid. Every grid's
 * HasPendingChanges notification feeds a combined flag, which also decides whether a tab change
 * may reload. Dispose detaches those listeners and disposes each grid.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel
{
    public class EventTypeTabControlViewModel : EventManagementViewModelBase, IDisposable
    {
        /// <summary>
        /// Starts true. It is turned off during a full reload so the user cannot switch tabs
        /// mid-load.
        /// </summary>
        private bool isTabSwitchEnabled = true;
        private int selectedTabIndex;

        private IUserInterfaceFunctionComponent uiFunctionComponent;

        public EventTypeTabControlViewModel(
            Guid invokeId,
            IUserInterfaceFunctionComponent uiFunction,
            FunctionContext context) : base(uiFunction, invokeId)
        {
            // Must be set before instantiateViewModels, because each grid copies FunctionContext
            // when it is created.
            this.FunctionContext = context;

            this.uiFunctionComponent = uiFunction;
            this.invokeID = invokeId;

            // The grids must exist before SelectedTabIndex is set, because its setter reads every
            // grid's HasPendingChanges and may start a reload.
            instantiateViewModels();

            // Triggers the first load of whichever grid GetSelectedVM maps to index 0.
            this.SelectedTabIndex = 0;
        }

        /// <summary>
        /// Queued asynchronously, so the call returns before the warning is shown.
        /// </summary>
        public void ShowPendingChangesWarning()
        {
            System.Action showMessageBoxDelegate = delegate()
            {
                frameUi.ShowMessageBox(
                    Resources.MSG_PENDING_CHANGE_APPLY_NOTIFY,
                    Resources.MSG_CAPTION_WARNING,
                    System.Windows.MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            };

            showMessageBoxDelegate.BeginInvoke(null, null);
        }

        public void ApplySettings(ApplyCompletedEvent callback)
        {
            EventParametersWriteRequest settingsRequest = new EventParametersWriteRequest(invokeID);

            // Ties selectedVM to the current tab before reading its rows.
            GetSelectedVM();

            // A grid with no rows sends no request; the callback runs at once.
            if ((selectedVM as EventManagementDatagridViewModel).Events == null
                || (selectedVM as EventManagementDatagridViewModel).Events.Count <= 0)
            {
                callback(this, null);
                return;
            }

            // If filtering throws, the error is logged. Parameters keeps whatever the request
            // started with, and the request is still sent.
            try
            {
                // Only rows the edit handler marked with HasPendingChange are written.
                settingsRequest.Parameters = (selectedVM as EventManagementDatagridViewModel).Events.Where(p => p.HasPendingChange == true).ToList();
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }

            (selectedVM as EventManagementDatagridViewModel).IsBusyState = true;

            // This runs on the write response. The grid's pending flag and busy flag are both
            // cleared whether or not the write failed.
            ProcessMessage(settingsRequest, r =>
            {
                EventParametersWriteResponse response = r as EventParametersWriteResponse;

                if (response.HasError)
                {
                    // error
                    MessageBox.Show(Resources.MESSAGE_ERROR,
                        Resources.MESSAGE_CAPTION_ERROR,
                        System.Windows.MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }

                (selectedVM as EventManagementDatagridViewModel).HasPendingChanges = false;
                (selectedVM as EventManagementDatagridViewModel).IsBusyState = false;

                (selectedVM as EventManagementDatagridViewModel).RefreshData();

                // Recomputed from all five grids now that this grid's flag is cleared.
                this.HasPendingChanges = anyGridHasPendingChanges();

                // Called once the reload has been requested, not when its response arrives.
                callback(this, null);
            });
        }

        public void EventStatusReferesh()
        {
            GetSelectedVM();

            // Skipped while the grid is doing a full reload. The grid also blocks overlapping
            // status refreshes itself.
            if (null != selectedVM && !selectedVM.IsBusyState)
            {
                selectedVM.RefreshEventStatus();
            }
        }

        // Refreshes selected event
        public void RefreshAllEvents()
        {
            // Re-enabled only by EventMngtDatagridVM_RefreshCompleted. That runs after the grid's
            // load response arrives.
            this.IsTabSwitchingEnabled = false;

            GetSelectedVM();

            if (null != selectedVM && !selectedVM.IsBusyState)
            {
                // The handler is added here and removed inside itself, so it fires once per
                // reload.
                selectedVM.RefreshCompleted += new RefreshCompletedEvent(EventMngtDatagridVM_RefreshCompleted);
                selectedVM.RefreshData();
            }
        }

        public void Dispose()
        {
            // Listeners are detached before the grids are disposed and the fields set to null.
            this.unSubscribeFromViewModelEvents();

            this.systemAlarm_EventMngtDatagridVM.Dispose();
            this.processAlarm_EventMngtDatagridVM.Dispose();
            this.settingAlarm_EventMngtDatagridVM.Dispose();
            this.warning_EventMngtDatagridVM.Dispose();
            this.information_EventMngtDatagridVM.Dispose();
            if (this.refreshTimer != null)
            {
                this.refreshTimer.Dispose();
            }

            this.systemAlarm_EventMngtDatagridVM = null;
            this.processAlarm_EventMngtDatagridVM = null;
            this.settingAlarm_EventMngtDatagridVM = null;
            this.warning_EventMngtDatagridVM = null;
            this.information_EventMngtDatagridVM = null;
            this.refreshTimer = null;
            GC.Collect();
        }

        /// <summary>
        /// Identify the current selected view model based on the index
        /// </summary>
        private void GetSelectedVM()
        {
            // The tab index is compared with EventType values cast to int, so tab order must
            // follow those values. An index with no match leaves selectedVM as it was.
            switch (this.SelectedTabIndex)
            {
                case (int)EventType.SystemAlarm:
                    this.selectedVM = this.systemAlarm_EventMngtDatagridVM;
                    break;

                case (int)EventType.ProcessAlarm:
                    this.selectedVM = this.processAlarm_EventMngtDatagridVM;
                    break;

                case (int)EventType.SettingsAlarm:
                    this.selectedVM = this.settingAlarm_EventMngtDatagridVM;
                    break;

                case (int)EventType.Warning:
                    this.selectedVM = this.warning_EventMngtDatagridVM;
                    break;

                case (int)EventType.Information:
                    this.selectedVM = this.information_EventMngtDatagridVM;
                    break;
            }
        }

        private void instantiateViewModels()
        {
            // All five grids share this invocation ID, UI component and FunctionContext, and
            // differ only in EventType.
            systemAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.SystemAlarm) { FunctionContext = this.FunctionContext };
            processAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.ProcessAlarm) { FunctionContext = this.FunctionContext };
            settingAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.SettingsAlarm) { FunctionContext = this.FunctionContext };
            warning_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.Warning) { FunctionContext = this.FunctionContext };
            information_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.Information) { FunctionContext = this.FunctionContext };

            // Hooks the grids only after all five exist.
            subscribeToViewModelEvents();
        }

        private void subscribeToViewModelEvents()
        {
            systemAlarm_EventMngtDatagridVM.PropertyChanged += new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            processAlarm_EventMngtDatagridVM.PropertyChanged += new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            settingAlarm_EventMngtDatagridVM.PropertyChanged += new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            warning_EventMngtDatagridVM.PropertyChanged += new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            information_EventMngtDatagridVM.PropertyChanged += new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
        }

        private void unSubscribeFromViewModelEvents()
        {
            systemAlarm_EventMngtDatagridVM.PropertyChanged -= new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            processAlarm_EventMngtDatagridVM.PropertyChanged -= new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            settingAlarm_EventMngtDatagridVM.PropertyChanged -= new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            warning_EventMngtDatagridVM.PropertyChanged -= new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
            information_EventMngtDatagridVM.PropertyChanged -= new PropertyChangedEventHandler(eventMngtDatagridVM_PropertyChanged);
        }

        /// <summary>
        /// The index is stored first, so the reload triggered below targets the new tab.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                selectedTabIndex = value;

                // The reload runs only when the combined flag is false. The inner test then passes
                // whenever at least one grid has no edits.
                if (!this.HasPendingChanges)
                {
                    if (!systemAlarm_EventMngtDatagridVM.HasPendingChanges
                    || !processAlarm_EventMngtDatagridVM.HasPendingChanges
                    || !settingAlarm_EventMngtDatagridVM.HasPendingChanges
                    || !warning_EventMngtDatagridVM.HasPendingChanges
                    || !information_EventMngtDatagridVM.HasPendingChanges)
                    {
                        // DO NOT refresh data if tabs have got pending modified values
                        this.RefreshAllEvents();
                    }
                }

                // Raised after any reload has already been started.
                this.OnPropertyChanged("SelectedTabIndex");
            }
        }

        public bool IsTabSwitchingEnabled
        {
            get { return isTabSwitchEnabled; }
            set
            {
                isTabSwitchEnabled = value;

                this.OnPropertyChanged("IsTabSwitchingEnabled");
            }
        }

        private bool hasPendingChanges;
        /// <summary>
        /// Combined flag: true while any grid has unapplied edits. It is kept current by
        /// eventMngtDatagridVM_PropertyChanged and ApplySettings.
        /// </summary>
        public bool HasPendingChanges
        {
            get { return hasPendingChanges; }
            set
            {
                hasPendingChanges = value;

                this.OnPropertyChanged("HasPendingChanges");
            }
        }

        private EventManagementDatagridViewModel systemAlarm_EventMngtDatagridVM;

        public EventManagementDatagridViewModel SystemAlarm_EventMngtDatagridVM
        {
            get
            {
                // If the field is null, as after Dispose, a new grid is built here. It has no
                // FunctionContext and no PropertyChanged subscription, so its edits do not reach
                // the combined flag.
                if (null == systemAlarm_EventMngtDatagridVM)
                {
                    systemAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.SystemAlarm);
                    systemAlarm_EventMngtDatagridVM.HasPendingChanges = false;
                }

                return systemAlarm_EventMngtDatagridVM;
            }
            set
            {
                // Replacing the grid does not move the PropertyChanged subscription to the new
                // instance.
                systemAlarm_EventMngtDatagridVM = value;
                this.OnPropertyChanged("SystemAlarm_EventMngtDatagridVM");
            }
        }

        private EventManagementDatagridViewModel processAlarm_EventMngtDatagridVM;

        public EventManagementDatagridViewModel ProcessAlarm_EventMngtDatagridVM
        {
            get
            {
                if (null == processAlarm_EventMngtDatagridVM)
                {
                    processAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.ProcessAlarm);
                    processAlarm_EventMngtDatagridVM.HasPendingChanges = false;
                }

                return processAlarm_EventMngtDatagridVM;
            }
            set
            {
                processAlarm_EventMngtDatagridVM = value;
                this.OnPropertyChanged("ProcessAlarm_EventMngtDatagridVM");
            }
        }

        private EventManagementDatagridViewModel settingAlarm_EventMngtDatagridVM;

        public EventManagementDatagridViewModel SettingAlarm_EventMngtDatagridVM
        {
            get
            {
                if (null == settingAlarm_EventMngtDatagridVM)
                {
                    settingAlarm_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.SettingsAlarm);
                    settingAlarm_EventMngtDatagridVM.HasPendingChanges = false;
                }

                return settingAlarm_EventMngtDatagridVM;
            }
            set
            {
                settingAlarm_EventMngtDatagridVM = value;
                this.OnPropertyChanged("SettingAlarm_EventMngtDatagridVM");
            }
        }

        private EventManagementDatagridViewModel warning_EventMngtDatagridVM;

        public EventManagementDatagridViewModel Warning_EventMngtDatagridVM
        {
            get
            {
                if (null == warning_EventMngtDatagridVM)
                {
                    warning_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.Warning);
                    warning_EventMngtDatagridVM.HasPendingChanges = false;
                }

                return warning_EventMngtDatagridVM;
            }
            set
            {
                warning_EventMngtDatagridVM = value;
                this.OnPropertyChanged("Warning_EventMngtDatagridVM");
            }
        }

        private EventManagementDatagridViewModel information_EventMngtDatagridVM;

        public EventManagementDatagridViewModel Information_EventMngtDatagridVM
        {
            get
            {
                if (null == information_EventMngtDatagridVM)
                {
                    information_EventMngtDatagridVM = new EventManagementDatagridViewModel(this.uiFunctionComponent, invokeID, EventType.Information);
                    information_EventMngtDatagridVM.HasPendingChanges = false;
                }

                return information_EventMngtDatagridVM;
            }
            set
            {
                information_EventMngtDatagridVM = value;
                this.OnPropertyChanged("Information_EventMngtDatagridVM");
            }
        }

        /// <summary>
        /// Every grid reports here, and only HasPendingChanges changes matter.
        /// </summary>
        private void eventMngtDatagridVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ("HasPendingChanges" == e.PropertyName)
            {
                // Stays set while any of the grids still has edits.
                this.HasPendingChanges = anyGridHasPendingChanges();
            }
        }

        /// <summary>
        /// True if any single grid has edits. Example: only the warning grid is edited, so this
        /// returns true until that grid is applied or reloaded.
        /// </summary>
        private bool anyGridHasPendingChanges()
        {
            return systemAlarm_EventMngtDatagridVM.HasPendingChanges
                || processAlarm_EventMngtDatagridVM.HasPendingChanges
                || settingAlarm_EventMngtDatagridVM.HasPendingChanges
                || warning_EventMngtDatagridVM.HasPendingChanges
                || information_EventMngtDatagridVM.HasPendingChanges;
        }

        /// <summary>
        /// Detaches from selectedVM as it is when the response arrives.
        /// </summary>
        private void EventMngtDatagridVM_RefreshCompleted(object sender, EventArgs e)
        {
            this.IsTabSwitchingEnabled = true;
            selectedVM.RefreshCompleted -= new RefreshCompletedEvent(EventMngtDatagridVM_RefreshCompleted);
        }

        /// <summary>
        /// Set by GetSelectedVM from the current tab index; read by the apply and refresh methods.
        /// </summary>
        IEventManagementDatagridViewModel selectedVM;
        Fdt.Dtm.IDtmUiMessaging dtmUiMessaging;
        Guid invokeID;
        System.Threading.Timer refreshTimer;
    }
}
