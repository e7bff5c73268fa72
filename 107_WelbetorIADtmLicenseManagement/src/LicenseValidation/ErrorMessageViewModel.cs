/*
 * Holds one error text for the error view and raises a change notification on every set, so the
 * bound display updates.
 */
using Welbetor.IA.Dtm.LicenseManagement.CommonDatatypes;

namespace Welbetor.IA.Dtm.LicenseManagement.LicenseValidation
{
    public class ErrorMessageViewModel : ViewModelBase
    {
        private string error;
        public string Error
        {
            get { return error; }
            set 
            {
                error = value;
                OnPropertyChanged("Error");
            }
        }
    }
}
