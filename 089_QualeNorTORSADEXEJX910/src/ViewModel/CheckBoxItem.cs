using WPF.MVVM.Componets;
using WPF.MVVM;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Check Box item
    /// </summary>
    public class CheckBoxItem : ObservableObject
    {
        /// <summary>
        /// Mask and Label are fixed at construction; only IsChecked changes afterwards.
        /// </summary>
        public CheckBoxItem(ulong mask, string label)
        {
            this.Mask = mask;
            this.Label = label;
        }

        /// <summary>
        /// Gets the mask.
        /// </summary>
        /// <value>
        /// The mask.
        /// </value>
        public ulong Mask { get; private set; }

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; private set; }

        private bool isChecked;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                // The change is raised even when the value is unchanged, so bound listeners may
                // see repeated notifications.
                isChecked = value;
                this.RaisePropertyChanged("IsChecked");
            }
        }
    }
}
