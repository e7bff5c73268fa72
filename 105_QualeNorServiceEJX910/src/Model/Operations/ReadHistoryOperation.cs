/*
 * While holding the shared lock, writes every variable in PreReadWriteOperations in order and
 * stops at the first write that fails. Variable is read only if all writes succeed, so an empty
 * list leads straight to the read. The result is the last success flag.
 */
using System.Diagnostics;
using System.Collections.Generic;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;
namespace QualeNor.Service.EJX910.Model.Operations
{
    public class ReadHistoryOperation : IOperation
    {
        public Variable Variable { get; set; }
        /// <summary>
        /// This returns a single list created with the object and has no setter, so callers fill it
        /// in place.
        /// </summary>
        public List<Variable> PreReadWriteOperations
        {
            get { return preReadWriteOperations; }
        }
        public bool Excute()
        {
            bool isSucceed = true;
            lock (OperationLockObject.LockObject)
            {
                Trace.WriteLine(string.Format("1    Start read history variable***************"));
                foreach (Variable vari in PreReadWriteOperations)
                {
                    isSucceed = vari.Write();
                    if (!isSucceed)
                    {
                        break;
                    }
                }
                if (isSucceed)
                {
                    // The read happens only after every pre-write has succeeded.
                    isSucceed = Variable.Read();

                }
                Trace.WriteLine(string.Format("2    End read history variable***************"));
                return isSucceed;
            }
        }
        private List<Variable> preReadWriteOperations = new List<Variable>();

    }
}
