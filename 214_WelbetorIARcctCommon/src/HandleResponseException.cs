using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// <see cref="HandleResponseException"/> Class
    /// </summary>
    [Serializable()]
    public class HandleResponseException : Exception
    {
        /// <summary>
        /// Message is overridden to return this field. The parameterless constructor leaves it
        /// null, so Message is then null.
        /// </summary>
        private string mMessage;

        /// <summary>
        /// <see cref="HandleResponseException"/> Class Constructor
        /// </summary>
        public HandleResponseException()
            : base()
        { }

        /// <summary>
        /// <see cref="HandleResponseException"/> Class Constructor
        /// </summary>
        /// <param name="message">The exception message</param>
        public HandleResponseException(string message) : base(message)
        {
            this.mMessage = message;
        }

        /// <summary>
        /// <see cref="HandleResponseException"/> Class Constructor
        /// </summary>
        /// <param name="message">The exception message</param>
        /// <param name="innerException">The inner exception</param>
        public HandleResponseException(string message, Exception innerException)
            : base(message, innerException)
        {
            this.mMessage = message;
        }


        /// <summary>
        /// <see cref="HandleResponseException"/> Class Constructor
        /// </summary>
        /// <param name="info">The serialization information</param>
        /// <param name="context">The streaming context</param>
        protected HandleResponseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the "Message" entry written by the base GetObjectData, so the overridden
            // Message still works after a serialization round trip.
            this.mMessage = info.GetString("Message");
        }



        /// <summary>
        /// Gets object information for serialization
        /// </summary>
        /// <param name="info">The serialization information</param>
        /// <param name="context">The streaming context</param>
        #region SecurityPermissionAttribute

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]

        #endregion
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns the stored field rather than the base message.
        /// </summary>
        public override string Message
        {
            get { return this.mMessage; }
        }
    }
}
