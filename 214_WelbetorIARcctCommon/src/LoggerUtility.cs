using System;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.Rcct.Common
{
    public static class LoggerUtility
    {
        /// <summary>
        /// This static constructor runs once, before the first Log call. The folder under
        /// CommonApplicationData is created here, so every user writes to the same rcct.log.
        /// </summary>
        static LoggerUtility()
        {
            mSyncObject = null;
            //Get the common application data folder using this enumeration - provides support for both Windows XP and Vista. 
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Welbetor\AdvanceFunctions\RCCT\logs\");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            logPath = Path.Combine(dir, "rcct.log");
        }

        /// <summary>
        /// Handles the logging to user application log for Exception data.
        /// </summary>
        /// <param name="message">Log Message.</param>
        /// <param name="stackTrace">Stack Trace parameter is the eventArgs containing the stacktrace.</param>
        public static void Log(string message, string stackTrace)
        {
            // The lock object is created on the first call rather than in the static constructor.
            if (mSyncObject == null)
            {
                mSyncObject = new object();
            }
            Log(message, stackTrace, mSyncObject);
        }

        /// <summary>
        /// Handles the logging to user application log.
        /// </summary>
        /// <param name="logMessage">Log Message.</param>
        /// <param name="stackTrace">Stack Trace parameter is the eventArgs containing the stacktrace.</param>
        private static void Log(string logMessage, string stackTrace, object syncObject)
        {
            // The lock serialises writers inside this process only. It does not coordinate other
            // processes that use the same file.
            lock (syncObject)
            {
                //Pass the filepath and filename to the StreamWriter Constructor
                StreamWriter sw = new StreamWriter(logPath, true);
                try
                {
                    // Each entry holds the time, the date, the message, the stack trace and a
                    // separator line, in that order.
                    sw.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                        DateTime.Now.ToLongDateString());

                    sw.WriteLine("Message: {0}", logMessage);

                    sw.WriteLine("Stack Trace: {0}", stackTrace);

                    sw.WriteLine("--------------------------------------------------------------------");
                    //Flush the buffers to the underlying stream.
                    sw.Flush();
                }
                finally
                {
                    //Close StreamWriter
                    sw.Dispose();
                }
            }
        }

        private static object mSyncObject;
        private static string logPath;
    }

}
