/*
 * Operation that reads one variable, which can be an ArrayVariable that stands for a whole array;
 * without a variable it fails.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;

namespace QualeNor.Service.Operations
{
    public class ReadOperation : IOperation
    {
        public Variable Variable { get; set; }

        public bool Excute()
        {
            if (Variable == null)
            {
                return false;
            }
            return Variable.Read();
        }
    }
}
