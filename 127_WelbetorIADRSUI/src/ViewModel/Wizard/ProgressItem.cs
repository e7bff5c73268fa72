/*
 * One step in the wizard's progress display: its name and whether it is the current step. Each
 * setter raises its change on every assignment, even when the value is unchanged.
 */
using WPF.MVVM.Componets;

namespace Welbetor.IA.DRS.UI.ViewModel.Wizard
{

    public class ProgressItem : ObservableObject
    {
        private string name;
        private bool isCurrent;
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public bool IsCurrent
        {
            get { return isCurrent; }

            set
            {
                isCurrent = value;
                RaisePropertyChanged("IsCurrent");
            }
        }
    }
}
