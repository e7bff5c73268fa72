/*
 * Declares the contract for datagrid view models: refreshing data and event status, busy and
 * pending-changes flags, and a completion event for refreshes.
 */
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel
{
    public delegate void RefreshCompletedEvent(object sender, EventArgs e);

    public interface IEventManagementDatagridViewModel
    {        
        void RefreshData();
        void RefreshEventStatus();
        bool IsBusyState { get; set; }
        event RefreshCompletedEvent RefreshCompleted;
        bool HasPendingChanges { get; set; }        
    }
}
