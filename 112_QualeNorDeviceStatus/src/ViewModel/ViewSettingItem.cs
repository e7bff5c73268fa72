/*
 * One filter checkbox for a status, with a label, a checked state and flags for whether it can be
 * clicked or focused. Setting IsChecked notifies and then calls OnCheckedStateChanged.
 * UpdateIsCheckedTo changes the state and notifies without calling it, which lets a change handler
 * adjust another checkbox without re-entering itself.
 */
using WPF.MVVM.Componets;

namespace QualeNor.DeviceStatus.ViewModel
{
    public class ViewSettingItem : ObservableObject
    {
        public delegate void OnIsCheckedChangedEventHandler(object sender);
        public OnIsCheckedChangedEventHandler OnCheckedStateChanged;

        public string Label { get; set; }
        public Status Status { get; set; }

        /// <summary>
        /// Every filter starts checked, so all statuses are shown at first.
        /// </summary>
        bool isChecked = true;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");

                if (OnCheckedStateChanged != null)
                    OnCheckedStateChanged(this);
            }
        }

        public void UpdateIsCheckedTo(bool isChecked)
        {
            this.isChecked = isChecked;
            RaisePropertyChanged("IsChecked");
        }

        bool isTabStop = true;
        public bool IsTabStop
        {
            get { return isTabStop; }
            set
            {
                isTabStop = value;
                RaisePropertyChanged("IsTabStop");
            }
        }

        bool isHitTestVisible = true;
        public bool IsHitTestVisible
        {
            get { return isHitTestVisible; }
            set
            {
                isHitTestVisible = value;
                RaisePropertyChanged("IsHitTestVisible");
            }
        }
    }
}
