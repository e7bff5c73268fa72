using WPF.MVVM.Componets;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
  /// <summary>
  /// DRS ParameterInputModeViewModel class
  /// </summary>
  public class ParameterInputModeViewModel : ObservableObject
  {
    /// <summary>
    /// Gets or sets the selected parameter input mode.
    /// </summary>
    public ParameterModes SelectedMode
    {
        // Reads and writes go straight to the shared UIParameters singleton, so every view that
        // binds here sees the same mode.
        get { return UIParameters.Instance.Parameters.Mode; }

        set
        {
            // Change notification is raised only for a real change.
            if (SelectedMode != value)
            {
                UIParameters.Instance.Parameters.Mode = value;

                RaisePropertyChanged("SelectedMode");
            }    
        }
    }
  }
}
