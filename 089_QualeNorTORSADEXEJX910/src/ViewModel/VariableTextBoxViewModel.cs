
/*
 * Adds nothing to DisplayVariable beyond a public parameterless constructor.
 */
namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    public class VariableTextBoxViewModel : DisplayVariable
    {
        public VariableTextBoxViewModel()
        {
        }
    }
}
