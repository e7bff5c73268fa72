using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Class <c>WriteStreamException</c>
    /// Subclass of Exception. Raised when writing a model to a file or stream fails; the
    /// counterpart of <see cref="ReadFileException"/>.
    /// </summary>
    [Serializable]
    public class WriteStreamException : Exception
    {
        /// <summary>
        ///  Creates object
        /// </summary>
        public WriteStreamException() { }
        /// <summary>
        ///  Creates object
        /// </summary>
        /// <param name="message">Custom Message</param>
        public WriteStreamException(string message) : base(message) { }
        /// <summary>
        /// Creates object
        /// </summary>
        /// <param name="message">Custom Message</param>
        /// <param name="innerException">Actual Exception.</param>
        public WriteStreamException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        ///  Creates object
        /// </summary>
        protected WriteStreamException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
