/*
 * Backs one event-type grid. It loads that type's event rows through ProcessMessage requests,
 * tracks the user's edits, and lets callers refresh only the active and acknowledge status. After
 * each load it hooks PropertyChanged on the three settings objects of every row. Any change to
 * those objects marks the row, the edited cell and the whole grid as pending. Setting
 * HasPendingChanges back to false clears those marks again. IsBusyState guards full reloads and
 * IsStatusRefresh guards status refreshes, so each kind of request has at most one in flight at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel
{
    public class EventManagementDatagridViewModel : EventManagementViewModelBase, IEventManagementDatagridViewModel, IDisposable
    {
        /// <summary>
        /// Holds the grid's rows. Both refresh paths replace it with a new collection rather than
        /// editing it in place.
        /// </summary>
        private ObservableCollection<RCCTEventParametersInfo> events;
        /// <summary>
        /// Sent with every request this grid makes.
        /// </summary>
        private Guid invokeID;
        /// <summary>
        /// Picks which event category each list request and status request asks for.
        /// </summary>
        private EventType eventType;
        private EventSettingData selectedEventSetting;
        private bool hasPendingChanges;

        /// <summary>
        /// Raised only by RefreshData, after its response arrives, with this object as sender and
        /// null arguments.
        /// </summary>
        public event RefreshCompletedEvent RefreshCompleted;

        /// <summary>
        /// Used after an error message to send a close request for the function.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        private bool isBusyState;
        private bool isStatusRefresh;
        private RCCTEventParametersInfo selectedItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uiFunctionComponent"></param>
        /// <param name="invokeId"></param>
        /// <param name="type"></param>
        public EventManagementDatagridViewModel(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId, EventType type) : base(uiFunctionComponent, invokeId)
        {
            invokeID = invokeId;
            this.uiFunctionComponent = uiFunctionComponent;

            this.eventType = type;
            events = new ObservableCollection<RCCTEventParametersInfo>();

            // Fills the dropdown source lists before any binding reads them.
            populateEventBehaviorLists();

            this.selectedEventSetting = new EventSettingData();
        }

        /// <summary>
        /// Populates the Behavior, HoldBehavior and Eventsettings for the Behavior and Event settings dropdownlists
        /// </summary>
        private void populateEventBehaviorLists()
        {
            Behavior behav = new Behavior();
            EventSetting evtSettings = new EventSetting();

            behaviorList = behav.GetBehaviors();
            // The property name strings must match the property names exactly, or bound dropdowns
            // will not reload.
            OnPropertyChanged("BehaviorList");

            eventSettingList = evtSettings.GetEventSettings();
            OnPropertyChanged("EventSettingsList");

            holdBehaviorList = behav.GetHoldBehaviors();
        }

        private void subscribeToPropertyChangeEvents()
        {
            // Queued on the dispatcher of the calling thread, so the loop reads Events when the
            // queued action runs, not when it is queued. Because of that, the handlers attach to
            // whatever collection is current at that moment.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in this.Events)
                {
                    // Each row has three settings objects, and all three report to the same
                    // handler.
                    item.AckBehavior.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
                    item.DeviceBehavior.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
                    item.EventSetting.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
                }
            }));
        }

        private void unSubscribeFromPropertyChangeEvents()
        {
            // Also queued and run later, so it detaches from the rows that are current when it
            // runs. Removing a newly created delegate works because delegates compare equal by
            // target and method.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in this.Events)
                {
                    item.AckBehavior.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
                    item.DeviceBehavior.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
                    item.EventSetting.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
                }
            }));
        }

        /// <summary>
        ///  Method to Update the rows with new events
        /// </summary>
        public void RefreshData()
        {
            // A reload already in flight makes further calls return at once.
            if (IsBusyState)
            {
                return;
            }

            IsBusyState = true; //Set the datagrid to busy state

            // The callback runs when the response arrives. It assumes the response is an
            // EventParameterListResponse.
            ProcessMessage(new EventParameterListRequest(invokeID, eventType), (r) =>
            {
                List<RCCTEventParametersInfo> list =
                    (r as EventParameterListResponse).ParameterList;

                // A null or empty list becomes an empty list, so Events is never null after a
                // reload.
                if (list == null || list.Count == 0)
                {
                    list = new List<RCCTEventParametersInfo>();
                }

                Events = new ObservableCollection<RCCTEventParametersInfo>(list);

                subscribeToPropertyChangeEvents();

                // Raised before the error check. Listeners, such as the tab control that
                // re-enables tab switching, therefore hear about it on failure too.
                if (RefreshCompleted != null)
                {
                    RefreshCompleted(this, null);
                }

                // On error, IsBusyState stays true, so every later RefreshData call returns
                // without sending a request.
                if ((r as EventParameterListResponse).HasError)
                {
                    System.Action showMessageBoxDelegate = delegate()
                    {
                        frameUi.ShowMessageBox(
                            Resources.MESSAGE_ERROR,
                            Resources.MESSAGE_CAPTION_ROTAMASS,
                            System.Windows.MessageBoxButton.OK,
                            MessageBoxImage.Error);

                        this.uiFunctionComponent.Function.SendCloseRequest();
                    };

                    // Runs the message box and the close request asynchronously on a thread-pool
                    // thread, so the response callback returns immediately.
                    showMessageBoxDelegate.BeginInvoke(null, null);
                }
                else
                {
                    IsBusyState = false; //Set datatgrid to not busy
                    // The rows were just loaded, so clearing the flag here also clears every row
                    // and cell mark.
                    HasPendingChanges = false;
                }
            });
        }

        /// <summary>
        /// Method to update only the Active and Acknowledge status
        /// </summary>
        public void RefreshEventStatus()
        {
            // This uses its own flag, separate from IsBusyState, so a status refresh can overlap a
            // full reload.
            if (this.IsStatusRefresh)
            {
                return;
            }

            this.IsStatusRefresh = true; //Set the datagrid to busy state

            // request for event status
            ProcessMessage(new EventStatusRequestMessage(invokeID, eventType, Events.ToList()), (r) =>
            {
                List<RCCTEventParametersInfo> list =
                    (r as EventStatusResponseMessage).ParameterList;

                if (list == null || list.Count == 0)
                {
                    list = new List<RCCTEventParametersInfo>();
                }

                Events = new ObservableCollection<RCCTEventParametersInfo>(list);

                subscribeToPropertyChangeEvents();

                // This path raises no RefreshCompleted and leaves HasPendingChanges as it was. On
                // error, IsStatusRefresh stays true, which blocks later status refreshes.
                if ((r as EventStatusResponseMessage).HasError)
                {
                    System.Action showMessageBoxDelegate = delegate()
                    {
                        frameUi.ShowMessageBox(
                            Resources.MESSAGE_ERROR,
                            Resources.MESSAGE_CAPTION_ROTAMASS,
                            System.Windows.MessageBoxButton.OK,
                            MessageBoxImage.Error);

                        this.uiFunctionComponent.Function.SendCloseRequest();
                    };

                    showMessageBoxDelegate.BeginInvoke(null, null);
                }
                else
                {
                    this.IsStatusRefresh = false; //Set datatgrid to not busy
                }
            });
        }

        /// <summary>
        /// The unsubscribe is only queued, so GC.Collect runs before the handlers are actually
        /// removed.
        /// </summary>
        public void Dispose()
        {
            unSubscribeFromPropertyChangeEvents();
            GC.Collect();
        }

        /// <summary>
        /// The argument is ignored and the call does the same as Dispose().
        /// </summary>
        public void Dispose(bool dispose)
        {
            this.Dispose();
        }

        public bool IsBusyState
        {
            get { return isBusyState; }
            set
            {
                isBusyState = value;
                this.OnPropertyChanged("IsBusyState");
            }
        }

        public bool IsStatusRefresh
        {
            get { return isStatusRefresh; }
            set
            {
                isStatusRefresh = value;
                this.OnPropertyChanged("IsStatusRefresh");
            }
        }

        public RCCTEventParametersInfo SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                this.OnPropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<RCCTEventParametersInfo> Events
        {
            get { return events; }
            set
            {
                events = value;
                this.OnPropertyChanged("Events");
            }
        }

        /// <summary>
        /// Setting true only raises the notification. Setting false also queues a pass that clears
        /// the flag on every row and its three cells. Example: after a successful reload, a row
        /// whose AckBehavior cell was edited loses both its row mark and its cell mark.
        /// </summary>
        public bool HasPendingChanges
        {
            get { return hasPendingChanges; }
            set
            {
                hasPendingChanges = value;
                this.OnPropertyChanged("HasPendingChanges");

                if (!value)
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            foreach (RCCTEventParametersInfo info in Events)
                            {
                                info.HasPendingChange = value;
                                info.AckBehavior.SettingHasPendingChange = value;
                                info.DeviceBehavior.SettingHasPendingChange = value;
                                info.EventSetting.SettingHasPendingChange = value;
                            }
                        }));
                }
            }
        }

        /// <summary>
        /// The three dropdown sources are filled once, in the constructor.
        /// </summary>
        private List<Behavior> behaviorList = new List<Behavior>();

        public List<Behavior> BehaviorList
        {
            get { return behaviorList; }
        }

        private List<EventSetting> eventSettingList = new List<EventSetting>();

        public List<EventSetting> EventSettingsList
        {
            get { return eventSettingList; }
        }

        private List<Behavior> holdBehaviorList = new List<Behavior>();

        public List<Behavior> HoldBehaviorList
        {
            get { return holdBehaviorList; }
        }

        /// <summary>
        /// Changes to the SettingHasPendingChange flag itself are skipped. That way the writes to
        /// that flag below, and in HasPendingChanges, cannot mark the grid as changed.
        /// </summary>
        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SettingHasPendingChange")
            {
                // Setting this raises HasPendingChanges, which the tab control listens to for its
                // combined flag.
                this.HasPendingChanges = true; //Set the HasPendingChange flag to True when any column changes
            }

            if (e.PropertyName == "Value")
            {
                // Assumes every object subscribed above is an EventSettingData. Any other type
                // would make this cast throw.
                EventSettingData setData = (EventSettingData)sender;
                setData.SettingHasPendingChange = true; // Update the perticular cell with change

                // get event data corresponding to the changed cell
                RCCTEventParametersInfo pendingEvent = this.events.FirstOrDefault(p => (p != null) && (p.AlarmID == setData.ParentAlarmID));

                if (pendingEvent != null)
                {
                    pendingEvent.HasPendingChange = true; // Update the perticular row with change
                }
            }
        }
    }
}
