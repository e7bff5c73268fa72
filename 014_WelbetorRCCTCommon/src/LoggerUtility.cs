/*
 * Appends timestamped entries to rcct.log in the folder holding this assembly. The public Log
 * creates a shared lock object on first use and passes it to the private overload, which locks it
 * so calls within the process write whole entries one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Logger Utility
    /// </summary>
    public static class LoggerUtility
    {
        private static object mSyncObject = null;
        /// <summary>
        /// Log
        /// </summary>
        /// <param name="message"></param>
        /// <param name="stackTrace"></param>
        public static void Log(string message, string stackTrace)
        {
            if (mSyncObject == null)
                mSyncObject = new object();

            Log(message, stackTrace, mSyncObject);
        }

        private static void Log(string logMessage, string stackTrace, object syncObject)
        {
            lock (syncObject)
            {
                // Append mode creates the file when absent and otherwise adds to its end; the
                // writer is closed after every entry.
                using (StreamWriter logWriter = new StreamWriter(Path.GetDirectoryName(Assembly.GetAssembly ( typeof(LoggerUtility) ).Location ) + "\\rcct.log", true))
                {
                    // Each entry is four lines: time then date, message, stack trace and a dashed
                    // separator.
                    logWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                    logWriter.WriteLine("Message: {0}", logMessage);
                    logWriter.WriteLine("Stack Trace: {0}", stackTrace);
                    logWriter.WriteLine("--------------------------------------------------------------------");
                    logWriter.Flush();
                }
            }
        }
    }
}
