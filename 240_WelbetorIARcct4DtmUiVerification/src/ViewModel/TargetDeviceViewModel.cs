/*
 * Holds the tag, device id, vendor and model labels for the target device. Each setter raises a
 * property change under its own property name so bound views refresh.
 */
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    public class TargetDeviceViewModel:ViewModelBase
    {
        #region Private member
        /// <summary>
        /// These initial values stay in place until a setter assigns a new one.
        /// </summary>
        private string tag = "xxxxx";
        private string deviceId = "xxxxx";
        private string vendor = "Welbetor";
        private string model = "xxxxx";
        #endregion

        #region Public Property :Label
        /// <summary>
        /// Gets or sets the model
        /// </summary>
        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                // The string passed must match the property name exactly, because bindings are
                // matched by this name; renaming the property without updating the string stops
                // updates.
                OnPropertyChanged("Model");
            }
        }
        /// <summary>
        /// Gets or sets the vendor
        /// </summary>
        public string Vendor
        {
            get
            {
                return vendor;
            }
            set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                vendor = value;
                OnPropertyChanged("Vendor");
            }
        }
        /// <summary>
        /// Gets or sets the device id
        /// </summary>
        public string DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                deviceId = value;
                OnPropertyChanged("DeviceId");
            }
        }
        /// <summary>
        /// Gets or sets the tag
        /// </summary>
        public string Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
                OnPropertyChanged("Tag");
            }
        }
        #endregion
    }
}
