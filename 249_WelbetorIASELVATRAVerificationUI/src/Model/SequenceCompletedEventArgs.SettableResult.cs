using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// SequenceCompletedEventArgs
    /// </summary>
    /// <typeparam name="T">SequenceResultType</typeparam>
    public class SequenceCompletedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Sequence result</param>
        public SequenceCompletedEventArgs(T result)
        {
            // Result can be reassigned after construction because the setter is public.
            this.Result = result;
        }
        /// <summary>
        /// Result
        /// </summary>
        public T Result { get; set; }
    }
}
