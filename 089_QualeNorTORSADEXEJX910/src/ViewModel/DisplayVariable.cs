using QualeNor.Model.Variables;
using QualeNor.TORSADEX.EJX910.Model;
using WPF.MVVM.Componets;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Display variable base class
    /// </summary>
    public class DisplayVariable : ObservableObject
    {
        /// <summary>
        /// Variable Information
        /// </summary>
        public virtual TORSADEXVariable Item { get; set; }
    }

    /// <summary>
    /// Display type drop-down list variable
    /// </summary>
    public class VariableComboxViewModel : DisplayVariable
    {
        /// <summary>
        /// Adds no members; the separate type lets the view pick a drop-down template for Enum
        /// display variables.
        /// </summary>
        public VariableComboxViewModel()
        { }
    }
}
