/*
 * Wraps one DiagnosticItem for display, copying its label, help, alarm text and status. From the
 * status and a ViewState filter it decides whether the item is shown and whether it counts toward
 * the error string and the set of visible errors. Only the status is re-read from the model later,
 * through Refresh.
 */
using System.Collections.Generic;
using QualeNor.DeviceStatus.Model;
using WPF.MVVM.Componets;


namespace QualeNor.DeviceStatus.ViewModel
{
    public class DiagnosticItemViewModel : ObservableObject
    {
        DiagnosticItem variable;
        public DiagnosticItem Variable
        {
            get { return variable; }
            // Assigning an item copies all four values; assigning null keeps the previous values,
            // and Refresh then does nothing.
            set
            {
                variable = value;
                if (variable != null)
                {
                    Label = variable.Label;
                    Help = variable.Help;
                    Alarm = variable.Alarm;
                    Status = variable.Status;
                }
            }
        }

        public void Refresh()
        {
            if (variable != null)
                Status = variable.Status;
        }
        
        string label;
        public string Label
        {
            get { return label; }
            set
            {
                label = value;
                RaisePropertyChanged("Label");
            }
        }

        string help;
        public string Help
        {
            get { return help; }
            set
            {
                help = value;
                RaisePropertyChanged("Help");
            }
        }

        string alarm;
        public string Alarm
        {
            get { return alarm; }
            set
            {
                alarm = value;
                RaisePropertyChanged("Alarm");
            }
        }

        Status status;
        public Status Status
        {
            get { return status; }
            set
            {
                // Notifies only on an actual change, so a Refresh that finds the same status
                // raises nothing.
                if (status != value)
                {
                    status = value;
                    RaisePropertyChanged("Status");
                }
            }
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

        public void RefreshViewFilter(DeviceStatus.ViewState viewState)
        {
            // Unknown matches no filter flag, so such an item is always hidden.
            IsVisiable = ViewSettingViewModel.IsViewVisiable(this.Status, viewState);
        }

        /// <summary>
        /// Adds the alarm text only for Warn or Error items whose flag is set in the filter. None
        /// items and items without alarm text add nothing, and equal texts from different items
        /// collapse to one entry.
        /// </summary>
        public void RefreshErrorString(DeviceStatus.ViewState viewState, ref HashSet<string> hsTable)
        {
            if (!string.IsNullOrEmpty(Alarm))
            {
                if (Status == DeviceStatus.Status.Warn && (viewState & DeviceStatus.ViewState.Warn) != 0)
                {
                    hsTable.Add(Alarm);
                }
                else if (Status == DeviceStatus.Status.Error && (viewState & DeviceStatus.ViewState.Error) != 0)
                {
                    hsTable.Add(Alarm);
                }
            }
        }

        /// <summary>
        /// Uses the same test as RefreshErrorString but adds the item itself and ignores the alarm
        /// text, so an item with no alarm text still counts as a visible error.
        /// </summary>
        public void GetVisiableErrorItems(DeviceStatus.ViewState viewState, ref HashSet<object> hsTable)
        {
            if (Status == DeviceStatus.Status.Warn && (viewState & DeviceStatus.ViewState.Warn) != 0)
            {
                hsTable.Add(this);
            }
            else if (Status == DeviceStatus.Status.Error && (viewState & DeviceStatus.ViewState.Error) != 0)
            {
                hsTable.Add(this);
            }
        }
    }
}
