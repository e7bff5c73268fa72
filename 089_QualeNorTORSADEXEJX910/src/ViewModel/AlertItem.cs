/*
 * Pairs a 64-bit mask with a label and raises a change notice whenever its alert status is set.
 */
using WPF.MVVM.Componets;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    public class AlertItem : ObservableObject
    {

        /// <summary>
        /// Alert for Device
        /// </summary>
        private AlertStatus status = AlertStatus.Skip;
        /// <summary>
        /// The setter raises the notice on every set, even when the value is unchanged; Mask and
        /// Label raise none.
        /// </summary>
        public AlertStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                this.RaisePropertyChanged("Status");
            }
        }

        public ulong Mask
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="AlertItem"/> class.
        /// </summary>
        public AlertItem(ulong mask, string label)
        {
            this.Mask = mask;
            this.Label = label;
        }

        /// <summary>
        /// Leaves Mask at zero and Label null, with Status still Skip.
        /// </summary>
        public AlertItem()
        {
        }

    }
}
