using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.FlowNavigator.Help;
using System.Collections.ObjectModel;

namespace Welbetor.IA.Dyf.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// This class defines the properties that bind to the user interface.
    /// </summary>
    public class MoleComponentViewModel : ViewModelBase
    {
        /// <summary>
        /// Replaced as a whole through the setter, which raises change notification; edits inside
        /// the collection notify through the collection itself.
        /// </summary>
        private ObservableCollection<MoleViewModel> moleComponent;

        private bool isReadOnly;

        /// <summary>
        /// Gets or sets the NaturalGas set total mole component.
        /// </summary>
        [Validate("MoleComponent")]
        public ObservableCollection<MoleViewModel> MoleComponent
        {
            get
            {
                return this.moleComponent;
            }
            set
            {
                this.moleComponent = value;
                // The string must match the property name exactly, or bindings to MoleComponent
                // will not refresh.
                OnPropertyChanged("MoleComponent");
            }
        }

        /// <summary>
        /// Gets or sets setting datagrid state
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this.isReadOnly;
            }
            set
            {
                this.isReadOnly = value;
                // Bound to the grid's read-only state.
                OnPropertyChanged("IsReadOnly");
            }
        }
    }
}
