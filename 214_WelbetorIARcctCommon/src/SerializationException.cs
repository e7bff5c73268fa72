/*
 * Serializable exception that keeps its own copy of the message and returns that copy from
 * Message. GetObjectData writes the copy under the key CustomMessage, and the deserialization
 * constructor reads it back.
 */
namespace Welbetor.IA.Rcct.Common
{
    using System;
    using System.Text;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    [Serializable]
    public class SerializationException : Exception
    {
        string mMessage;

        /// <summary>
        /// The parameterless constructor leaves the copy null, so Message returns null instead of
        /// the base default text.
        /// </summary>
        public SerializationException() { }
        public SerializationException(string message) : base(message) 
        {
            mMessage = message;
        }

        public SerializationException(string message, Exception innerException)
            : base(message, innerException)
        {
            mMessage = message;
        }

        protected SerializationException(SerializationInfo info, StreamingContext context) : base(info,context)
        {
            // GetString throws if the key is absent, so the data must have been written by this
            // type's GetObjectData.
            mMessage = info.GetString("CustomMessage");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("CustomMessage", this.mMessage);
            base.GetObjectData(info, context);
        }        

        public override string Message
        {
            get
            {
                return this.mMessage;
            }
	    }
    }
}
