/*
 * Holds one input item for binding: its text value, a standard value, a name and a list of units
 * with a selected and a current unit. Each setter raises a change notification under the
 * property's name. Validation goes through IDataErrorInfo: every indexer lookup reruns
 * PerformValidation, which checks only InputValue and keeps the result for Error. Messages come
 * from the Errors resources under a key built from Name.
 */
namespace Welbetor.IA.Ofc.UI.Models
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Welbetor.IA.Ofc.Datatypes;
    using Welbetor.IA.Ofc.Resource.Properties;

 /// <summary>
 /// Property model for each item.
 /// </summary>
    public class GasModel : ViewModelBase, IDataErrorInfo
    {
        private string inputValue;
        private string error;
        private string name;
        private string standardInputValue;
        private ObservableCollection<UnitItemModel> units;
        private UnitItemModel selectedUnit;
        private UnitItemModel currentUnit;       
        /// <summary>
        /// differential pressure value
        /// </summary>        
        public string InputValue
        {
            get
            {
                return this.inputValue;
            }

            set
            {
                this.inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Standard differential pressure value
        /// </summary> 
        public string StandardInputValue
        {
            get
            {
                return this.standardInputValue;
            }

            set
            {
                this.standardInputValue = value;
                OnPropertyChanged("StandardInputValue");
            }
        }

        /// <summary>
        /// differential pressure value display format name
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// differential pressure unit list
        /// </summary>
        public ObservableCollection<UnitItemModel> Units
        {
            // Created empty on first read. GetUnit reads the field directly, so this getter must
            // have run before GetUnit is called.
            get
            {
                if (this.units == null)
                {
                    this.units = new ObservableCollection<UnitItemModel>();
                }

                return this.units;
            }
        }

        /// <summary>
        /// current differential pressure unit
        /// </summary>
        public UnitItemModel SelectedUnit
        {
            get
            {
                return this.selectedUnit;
            }

            set
            {
                this.selectedUnit = value;
                OnPropertyChanged("SelectedUnit");
            }
        }

        /// <summary>
        /// current differential pressure unit
        /// </summary>
        public UnitItemModel CurrentUnit
        {
            get
            {
                return this.currentUnit;
            }

            set
            {
                this.currentUnit = value;
                OnPropertyChanged("CurrentUnit");
            }
        }

        public GasModel()
        {
        }

        /// <summary>
        /// Returns null when no unit has this index and throws if more than one does, so indexes in
        /// Units must be unique.
        /// </summary>
        public UnitItemModel GetUnit(uint index)
        {
            return units.SingleOrDefault(x => x.Index == index);
        }

        public string Error
        {
            get { return this.error; }
        }

        /// <summary>
        /// The property name is ignored: every lookup reruns the same check on InputValue, so the
        /// UI gets the same message for any bound property.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation();
            }
        }
        /// <summary>
        /// Builds the resource key from Name plus a suffix. With Name "Flow", an empty input looks
        /// up "FlowErrorMessage3" and "abc" looks up "FlowErrorMessage4". A parsable value leaves
        /// the empty string, meaning no error.
        /// </summary>
        private string PerformValidation()
        {
            // Cleared first so that a value that now passes replaces an earlier message.
            this.error = string.Empty;
            float convValue;

            if (string.IsNullOrEmpty(this.InputValue))
            {
                this.error = Errors.ResourceManager.GetString(this.name + "ErrorMessage3");
            }
            else
            {
                // Parsing follows the current culture, so whether "1,5" passes depends on the
                // region's decimal separator.
                if (!float.TryParse(this.InputValue, out convValue))
                {
                    this.error = Errors.ResourceManager.GetString(this.name + "ErrorMessage4");
                }
            }

            return this.error;
        }

    }
}
