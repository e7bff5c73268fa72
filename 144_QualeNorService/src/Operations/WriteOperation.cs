/*
 * Operation that writes one variable, possibly a whole ArrayVariable; without a variable it
 * returns false.
 */
using QualeNor.Model.Variables;

namespace QualeNor.Service.Operations
{
    public class WriteOperation : IOperation
    {
        public Variable Variable { get; set; }

        public bool Excute()
        {
            if (Variable == null)
            {
                return false;
            }
            return Variable.Write();
        }
    }
}
