/*
 * Event arguments carrying one result of type T, fixed by the constructor and readable through
 * Result, with no setter afterwards.
 */
using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public class SequenceCompletedEventArgs<T> : EventArgs
    {
        #region Constructor
        public SequenceCompletedEventArgs(T result)
        {
            this.result = result;
        }


        #endregion

        #region Property
        T result;
        public T Result
        {
            get { return result; }
        }
        #endregion
    }
}
