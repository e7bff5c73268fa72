/*
 * Operation whose work is whatever delegate is assigned; with none set, Excute returns false
 * rather than throwing.
 */
using QualeNor.Model.Variables;

namespace QualeNor.Service.Operations
{
    public delegate bool OperationExcuteDelegate();

    public class Operation:IOperation
    {
        public OperationExcuteDelegate ExcuteAction { get; set; }

        public bool Excute()
        {
            return ExcuteAction != null && ExcuteAction.Invoke();
        }
    }
}
