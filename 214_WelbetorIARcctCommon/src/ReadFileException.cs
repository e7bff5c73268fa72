using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Class <c>ReadFileException</c>
    /// Subclass of Exception. Raised when reading from XML file fails.
    /// </summary>
    [Serializable]
    public class ReadFileException : Exception
    {
        #region Private Members
        /// <summary>
        /// Contains the Custom Message variable
        /// </summary>
        string mMessage;
        #endregion Private Members

        #region Constructors
        /// <summary>
        ///  Creates object
        /// </summary>
        public ReadFileException() { }
        /// <summary>
        ///  Creates object
        /// </summary>
        /// <param name="message">Custom Message</param>
        public ReadFileException(string message) : base(message) { mMessage = message; }
        /// <summary>
        /// Creates object
        /// </summary>
        /// <param name="message">Custom Message</param>
        /// <param name="innerException">Actual Exception.</param>
        public ReadFileException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        ///  Creates object
        /// </summary>
        /// <param name="info">the object that holds the serialized object data.</param>
        /// <param name="context">the contextual information about the source or destination.</param>
        protected ReadFileException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <c>info</c> parameter is a null reference (Nothing in Visual Basic).</exception>
        /// <filterpriority>1</filterpriority>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, 
        /// PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter" />
        /// </PermissionSet>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before any AddValue call, so a null info fails with ArgumentNullException
            // naming the parameter.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("ReadFileException.Message", mMessage);

            // MUST call through to the base class to let it save its own state
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <seealso cref="Message">Message</seealso>
        /// <returns>The error message that explains the reason for the exception.</returns>
        /// <filterpriority>1</filterpriority>
        public override string Message
        {
            // Returns the text kept by the single-string constructor. Otherwise the message held
            // by the base is returned.
            get { return mMessage ?? base.Message; }
        }

        #endregion Public Members

    }
}
