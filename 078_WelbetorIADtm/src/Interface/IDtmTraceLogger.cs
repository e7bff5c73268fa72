namespace Welbetor.IA.Dtm.Interface {
	using Fdt.Frame;
	
	/// <summary>
	/// Interface to be used by Tracing/Logging functionality 
	/// </summary>
	public interface IDtmTraceLogger {

		/// <summary>
		/// Gets or Sets the trace level
		/// </summary>
		TraceEventType TraceLevel { get; set; }

		/// <summary>
		/// Logs the information.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="message">The message.</param>
		void LogInfo(object context, string message);

		/// <summary>
		/// Logs the warning.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="message">The message.</param>
		void LogWarning(object context, string message);

		/// <summary>
		/// Logs the error.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="message">The message.</param>
		void LogError(object context, string message);

		/// <summary>
		/// Logs the critical information about a given message
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="message">The message.</param>
		void LogCritical(object context, string message);

		/// <summary>
		/// Logs the verbose information (flow) about a given message
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="message">The message.</param>
		void LogVerbose(object context, string message);
	}
}
