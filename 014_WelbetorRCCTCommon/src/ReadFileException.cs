/*
 * Exception whose Message returns exactly the string passed to its constructor, held in its own
 * field, so a null argument gives a null Message.
 */
using System;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Read File Exception
    /// </summary>
    public class ReadFileException : Exception
    {
        private string mMessage = null;
        
        public ReadFileException(string message)
        {
            mMessage = message;
        }

        public override string Message
        {
            get
            {
                return mMessage;
            }
        }
    }
}
