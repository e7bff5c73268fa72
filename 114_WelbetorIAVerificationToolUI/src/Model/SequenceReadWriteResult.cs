/*
 * Holds the outcome of a read/write sequence and wraps any value as an event argument, so a
 * completion handler reads it through Result.
 */
using System;
using System.Windows;

using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class SequenceReadWriteResult
    {
        public SequenceResultType Result{get;set;}
        /// <summary>
        /// Starts true, so a new result reports IsOnlyReaded until someone sets it false.
        /// </summary>
        private bool isOnlyReaded = true;
        public bool IsOnlyReaded {
            get { return isOnlyReaded; }
            set { isOnlyReaded = value; }
        }
    }

    public class SequenceCompletedEventArgs<T> : EventArgs
    {
        public SequenceCompletedEventArgs(T result)
        {
            this.Result = result;
        }

        public T Result { get; set; }
    }
}
