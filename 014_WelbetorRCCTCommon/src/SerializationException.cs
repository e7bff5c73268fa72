using System;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// This is used when there is exception in XML Serialization or Deserilzation.
    /// </summary>
    public class SerializationException : Exception
    {
        /// <summary>
        /// Message comes only from this field; the base Exception is built without a message and
        /// there is no inner exception.
        /// </summary>
        private string mMessage;

        /// <summary>
        /// Constructor for the SerializationException Class.
        /// </summary>
        /// <param name="message">
        /// The error message that describes the information about exception.
        /// </param>
        public SerializationException(string message)
        {
            this.mMessage = message;
        }

        /// <summary>
        /// Gets the message that describes the information about exception.
        /// </summary>
        public override string Message
        {
            get { return this.mMessage; }
        }
    }
}
