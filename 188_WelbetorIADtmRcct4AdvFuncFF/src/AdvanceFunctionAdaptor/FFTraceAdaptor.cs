using Fdt.Frame;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// Trace sink that discards every event. Both overloads return without doing anything.
    /// </summary>
    public class FFTraceAdaptor : ITrace
    {
        /// <summary>
        /// Traces the event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="classification">The classification.</param>
        /// <param name="message">The message.</param>
        public void TraceEvent(TraceEventType eventType, string classification, string message)
        { }
        /// <summary>
        /// Traces the event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="classification">The classification.</param>
        /// <param name="message">The message.</param>
        /// <param name="data">The data.</param>
        public void TraceEvent(TraceEventType eventType, string classification, string message, params ISerializable[] data)
        { }

    }
}
