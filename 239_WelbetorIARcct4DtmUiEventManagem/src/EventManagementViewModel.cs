/*
 * Wraps an event type tab control view model and forwards the refresh, status refresh and apply
 * operations to it. It also mirrors the tab control's HasPendingChanges flag into its own
 * notifying property by listening to PropertyChanged. The constructor subscribes to the instance
 * it is given, and the property setter moves that subscription when the instance is replaced.
 * Dispose disposes the wrapped instance and drops the reference.
 */
using System;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.ComponentModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement
{
    /// <summary>
    /// Signature of the callback that ApplySettings passes on unchanged to the tab control view
    /// model.
    /// </summary>
    public delegate void ApplyCompletedEvent(object sender, EventArgs e);
}

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel
{
    public class EventManagementViewModel : EventManagementViewModelBase, IDisposable
    {

        #region Constants
        #endregion //End of Constants

        #region Variables

        /// <summary>
        /// Every forwarding method dereferences this field, so it must stay non-null until Dispose
        /// sets it to null.
        /// </summary>
        private EventTypeTabControlViewModel eventTypeTabCtrlVM;
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        private Guid invokeID;
        /// <summary>
        /// Local copy of the tab control's flag, written only through the HasPendingChanges setter.
        /// </summary>
        private bool hasPendingChanges;        

        #endregion //End of Variables

        #region Constructors

        public EventManagementViewModel(Guid invokeId, IUserInterfaceFunctionComponent uiFunctionComponent, EventTypeTabControlViewModel tabControlVM)
            : base(uiFunctionComponent, invokeId)
        {
            this.uiFunctionComponent = uiFunctionComponent;
            this.invokeID = invokeId;
            this.eventTypeTabCtrlVM = tabControlVM;
            // This subscription keeps HasPendingChanges in step with the tab control. The argument
            // is not checked, so a null tabControlVM throws here.
            this.eventTypeTabCtrlVM.PropertyChanged += new PropertyChangedEventHandler(m_EventTypeTabCtrlVM_PropertyChanged);
        }       
       
        #endregion //End of Constructors

        #region Methods
        public void RefreshAllEvents()
        {
            eventTypeTabCtrlVM.RefreshAllEvents();
        }

        public void RefreshStatus()
        {
            eventTypeTabCtrlVM.EventStatusReferesh();
        }

        public void ApplySettings(ApplyCompletedEvent callback)
        {
            // The callback is not invoked here; the tab control view model receives it as given.
            eventTypeTabCtrlVM.ApplySettings(callback);            
        }
        #endregion //End of Methods

        #region Properties
        public bool HasPendingChanges
        {
            get { return hasPendingChanges; }
            set 
            { 
                hasPendingChanges = value;
                // The notification is raised on every set, including when the value does not
                // change.
                this.OnPropertyChanged("HasPendingChanges");
            }
        }

        public EventTypeTabControlViewModel EventTypeTabCtrlVM
        {
            get
            {
                if (this.eventTypeTabCtrlVM == null)
                {
                    // The new instance is built with the base class's FunctionContext, unlike the
                    // one supplied through the constructor.
                    this.eventTypeTabCtrlVM = new EventTypeTabControlViewModel(invokeID, uiFunctionComponent, this.FunctionContext);
                }
                return this.eventTypeTabCtrlVM;
            }
            set
            {
                // Replacing the instance moves the PropertyChanged subscription to the new
                // instance, so its pending-changes state is mirrored.
                if (this.eventTypeTabCtrlVM != null)
                {
                    // Unsubscribing from the old instance stops its later changes from overwriting
                    // the flag mirrored from the new one.
                    this.eventTypeTabCtrlVM.PropertyChanged -= m_EventTypeTabCtrlVM_PropertyChanged;
                }
                this.eventTypeTabCtrlVM = value;
                if (this.eventTypeTabCtrlVM != null)
                {
                    this.eventTypeTabCtrlVM.PropertyChanged += m_EventTypeTabCtrlVM_PropertyChanged;
                }
                this.OnPropertyChanged("EventTypeTabCtrlVM");
            }
        }
        #endregion //End of Properties

        #region Event Handlers

        private void m_EventTypeTabCtrlVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the pending-changes flag is mirrored; other property changes from the tab
            // control are ignored.
            if (e.PropertyName == "HasPendingChanges")
            {
                // The handler is attached only to tab control view models, so the sender is the
                // instance whose flag changed.
                this.HasPendingChanges = (sender as EventTypeTabControlViewModel).HasPendingChanges;
            }
        }

        #endregion //End of Event Handlers

        public void Dispose()
        {
            // After this, the forwarding methods would meet a null field, so Dispose has to be the
            // last call on this object.
            eventTypeTabCtrlVM.Dispose();
            eventTypeTabCtrlVM = null;
            GC.Collect();
        }
    }
}
