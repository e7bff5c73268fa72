using System;
using Fdt.Dtm.CommonComponent.Contract;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IDtmLogger whose members all throw NotImplementedException. FunctionAdaptor.DtmLogger throws
    /// NotSupportedException instead of returning this type.
    /// </summary>
    public class FFDtmLoggerAdaptor : IDtmLogger
    {
        /// <summary>
        /// Gets a value indicating whether this instance is log error enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is log error enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLogErrorEnabled
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is log information enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is log information enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLogInfoEnabled
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is log verbose enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is log verbose enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLogVerboseEnabled
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is log warning enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is log warning enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLogWarningEnabled
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogError(object context, Exception exception, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogError(object context, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        public void LogError(object context, Exception exception, string message)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="message">The message.</param>
        public void LogError(object context, string message)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogInfo(object context, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="message">The message.</param>
        public void LogInfo(object context, string message)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the verbose.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogVerbose(object context, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the verbose.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="message">The message.</param>
        public void LogVerbose(object context, string message)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogWarning(object context, Exception exception, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="messageFormat">The message format.</param>
        /// <param name="args">The arguments.</param>
        public void LogWarning(object context, string messageFormat, params object[] args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        public void LogWarning(object context, Exception exception, string message)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Logs the warning.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="message">The message.</param>
        public void LogWarning(object context, string message)
        {
            throw new NotImplementedException();
        }
    }
}
