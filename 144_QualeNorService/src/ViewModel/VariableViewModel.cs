/*
 * Wraps model variables for display. DisplayVariableFactory picks a combo-box wrapper for
 * VariableEnum values and a text-box wrapper for any other variable; both wrappers expose the
 * variable as Item.
 */
using QualeNor.Model.Variables;
using System.Collections.Generic;

namespace QualeNor.Service.ViewModel
{
    /// <summary>
    /// Foundation class of DisplayVariable
    /// </summary>
    public class DisplayVariable
    {
        public DisplayVariable()
        {
        }
    }

    public class VariableTextBoxViewModel : DisplayVariable
    {
        public Variable Item { get; set; }
    }

    public class VariableComboxViewModel : DisplayVariable
    {
        public Variable Item { get; set; }
    }

    public static class DisplayVariableFactory
    {
        /// <summary>
        /// The is test also sends subclasses of VariableEnum to the combo-box wrapper.
        /// </summary>
        public static DisplayVariable Create(Variable variable)
        {
            return variable is VariableEnum ? new VariableComboxViewModel() { Item = variable } as DisplayVariable
                : new VariableTextBoxViewModel() { Item = variable } as DisplayVariable;
        }

        /// <summary>
        /// Produces one wrapper per variable, in the same order as the input list.
        /// </summary>
        public static List<DisplayVariable> Create(List<Variable> list)
        {
            List<DisplayVariable> ret = new List<DisplayVariable>();
            foreach (var item in list)
            {
                ret.Add(Create(item));
            }
            return ret;
        }
    }
}
