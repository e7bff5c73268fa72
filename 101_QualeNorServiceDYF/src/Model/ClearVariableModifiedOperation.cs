/*
 * Operation whose Excute calls ResetVariable(false) on the assigned Variable when one is set, and
 * returns true in every case.
 */
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;

namespace QualeNor.Service.DYF.Model
{
    public class ClearVariableModifiedOperation:IOperation
    {
        public Variable Variable { get; set; }

        public bool Excute()
        {
            if (Variable != null)
            {
                Variable.ResetVariable(false);
            }
            return true;
        }
    }
}
