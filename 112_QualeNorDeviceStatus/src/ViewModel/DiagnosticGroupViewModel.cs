/*
 * Groups diagnostic item view models under one label and derives from them the group's worst
 * status, its visibility under the current filter and the list of items that pass the filter.
 * DeviceStatusViewModel drives it: RefreshStatus pulls item statuses, RefreshViewFilter applies
 * the filter to the items and then to the group, and the two collector methods add filtered alarms
 * or items to the caller's sets.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QualeNor.DeviceStatus.Model;
using WPF.MVVM.Componets;

namespace QualeNor.DeviceStatus.ViewModel
{
    public class DiagnosticGroupViewModel : ObservableObject
    {
        /// <summary>
        /// Plain list, so adding to it raises no collection notification; only replacing the whole
        /// list through the setter does.
        /// </summary>
        List<DiagnosticItemViewModel> items = new List<DiagnosticItemViewModel>();

        public List<DiagnosticItemViewModel> Items
        {
            get { return items; }
            set
            {
                items = value;
                RaisePropertyChanged("Items");
            }
        }

        ObservableCollection<DiagnosticItemViewModel> showItems;
        public ObservableCollection<DiagnosticItemViewModel> ShowItems
        {
            // Builds a new collection of the currently visible items on every read, so raising
            // ShowItems makes a binding fetch a fresh snapshot; changes made to a returned
            // collection are not kept.
            get
            {
                showItems = new ObservableCollection<DiagnosticItemViewModel>();
                foreach (DiagnosticItemViewModel item in Items)
                {
                    if (item.IsVisiable)
                        showItems.Add(item);
                }
                return showItems;
            }
        }
       
        public DeviceStatus.Status Status
        {
            // Worst item status: Error ends the scan, Warn holds unless an Error follows, and no
            // items gives None. Unknown items count as None here.
            get {
                Status result = DeviceStatus.Status.None;
                foreach (DiagnosticItemViewModel model in Items)
                {
                    if (model.Status == Status.Error)
                    {
                        result = DeviceStatus.Status.Error;
                        break;
                    }
                    else if (model.Status == Status.Warn)
                    {
                        result = DeviceStatus.Status.Warn;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Item statuses are refreshed before Status is re-raised, because Status is computed from
        /// them on each read.
        /// </summary>
        public void RefreshStatus()
        {
            foreach (DiagnosticItemViewModel model in Items)
            {
                model.Refresh();
            }
            RaisePropertyChanged("Status");
            RaisePropertyChanged("ShowItems");
        }

        bool isVisiable = true;
        public bool IsVisiable
        {
            get { return isVisiable; }
            set
            {
                isVisiable = value;
                RaisePropertyChanged("IsVisiable");
            }
        }

        bool isExpanded=false;

        public bool IsExpanded
        {
            get { return isExpanded; }
            set 
            { 
                isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }

        public string Label { get; set; }

        public void RefreshErrorString(DeviceStatus.ViewState viewState, ref HashSet<string> hsTable)
        {
            if (Items != null)
            {
                foreach (DiagnosticItemViewModel model in Items)
                {
                    model.RefreshErrorString(viewState, ref hsTable);
                }
            }
        }

        public void RefreshViewFilter(DeviceStatus.ViewState viewState)
        {
            if (Items != null)
            {
                foreach (DiagnosticItemViewModel model in Items)
                {
                    model.RefreshViewFilter(viewState);
                }
            }

            // Group visibility uses the aggregate status, not the items. With items None and Warn
            // under the filter Normal|Error, the group status is Warn, so the group is hidden
            // although its None item is marked visible.
            IsVisiable = ViewSettingViewModel.IsViewVisiable(this.Status, viewState);

            RaisePropertyChanged("ShowItems");
        }
        
        public void GetVisiableErrorItems(DeviceStatus.ViewState viewState, ref HashSet<object> hsTable)
        {
            if (Items != null)
            {
                foreach (DiagnosticItemViewModel model in Items)
                {
                    model.GetVisiableErrorItems(viewState, ref hsTable);
                }
            }
        }
    }
}
