using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Serializable together with the protected serialization constructor lets this exception be
    /// written and rebuilt by the runtime serializers.
    /// </summary>
    [Serializable]
    public class DeserializationException : Exception
    {
        /// <summary>
        /// Holds the text that Message returns. The parameterless constructor leaves it null, so
        /// Message is then null rather than the base default text.
        /// </summary>
        private string mMessage;

        public DeserializationException()
        {
        }

        // Create a new DeserializationException object using the
        // constructor of the base Exception class.
        public DeserializationException(string message)
            : base(message)
        {
            mMessage = message;
        }

        // Create a new DeserializationException object using the
        // constructor of the base Exception class.
        public DeserializationException(string message, Exception innerException)
            : base(message, innerException)
        {
            mMessage = message;
        }

        // Serialization constructor. 
        protected DeserializationException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            mMessage = info.GetString("DeserializationMessage");
        }

        // Because the Exception class implements the ISerializable interface, 
        // you have to be sure that your custom exception class knows how to serialize  
        // its instance members, and that it knows how to deserialize those 
        // members. First, you need to override the GetObjectData method. 
        // As with other serialization scenarios, you need to call the base class's 
        // version of GetObjectData at the end of your own code. 
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            info.AddValue("DeserializationMessage", mMessage);
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Message comes only from the stored field, never from the base Exception, so it reflects
        /// whatever the constructors assigned to mMessage.
        /// </summary>
        public override string Message 
        { 
            get { return mMessage; } 
        }
    }
}
