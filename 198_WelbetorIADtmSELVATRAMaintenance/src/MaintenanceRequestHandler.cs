using System.Collections.Concurrent;
using System.Collections.Generic;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using AdvFuncMessageRequestHandler = Welbetor.IA.Dtm.Device.AdvFunc.BL.AdvFuncMessageRequestHandler;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Maintenance request handler.
    /// </summary>
    public abstract class MaintenanceRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets or sets the component Adaptor.
        /// </summary>
        public IFunctionComponentAdaptor ComponentAdaptor { get; protected set; }

        /// <summary>
        /// Gets the trace logger.
        /// </summary>
        protected Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog.TraceLogger TraceLogger
        {
            get
            {
                // A null adaptor yields a null logger instead of throwing, so every logging helper
                // below must check for null before use.
                if (this.ComponentAdaptor!=null)
                {
                    return this.ComponentAdaptor.TraceLogger;
                }
                return null;
            }
        }
        #region Write log

        /// <summary>
        /// The read parameters log.
        /// </summary>
        /// <param name="ids">
        /// The id list.
        /// </param>
        protected virtual void ReadParametersLog(List<string> ids)
        {
            // Logging is skipped entirely without a logger. When a logger is present, ids must not
            // be null, or the foreach throws.
            if (this.TraceLogger != null)
            {
                this.TraceLogger.Write("Start to Read Parameters:");
                foreach (var id in ids)
                {
                    // Each id is written on its own line after two tabs, under the header line.
                    // For example, "A1" becomes "\t\tA1".
                    this.TraceLogger.Write(string.Format("\t\t{0}", id));
                }
            }
        }

        /// <summary>
        /// The write parameters log.
        /// </summary>
        /// <param name="values">
        /// the value list
        /// </param>
        protected virtual void WriteParametersLog(List<KeyValuePair<string, string>> values)
        {
            // This behaves the same way as the read log. When a logger exists, values must be
            // non-null, and each pair is written as key:value.
            if (this.TraceLogger != null)
            {
                this.TraceLogger.Write("Start to Write Parameters:");
                foreach (var kp in values)
                {
                    this.TraceLogger.Write(string.Format("\t\t{0}:{1}", kp.Key, kp.Value));
                }
            }
        }
        
        /// <summary>
        /// The write log.
        /// </summary>
        /// <param name="log">
        /// The log.
        /// </param>
        protected virtual void WriteLog(string log)
        {
            if (this.TraceLogger != null)
            {
                this.TraceLogger.Write(log);
            }
        }

        /// <summary>
        /// The parameter value log.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        protected virtual void ParameterValueLog(string name, string value)
        {
            // This goes through WriteLog, so it inherits the null-logger check. For example, name
            // "X" and value "3" log "X = 3".
            this.WriteLog(string.Format("{0} = {1}", name, value));
        }
        #endregion
    }
}
