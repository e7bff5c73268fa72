/*
 * Exception whose Message returns exactly the string passed to its constructor, held in its own
 * field, so a null argument gives a null Message.
 */
using System;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Deserialization Exception
    /// </summary>
    public class DeserializationException : Exception
    {
        private string mMessage = null;

        public DeserializationException(string message)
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
