/*
 * Writes log entries to size-limited, numbered files through one background thread. Write escapes
 * backslashes, line breaks and tabs, prefixes a timestamp, queues the entry under a lock and
 * signals an event; the thread started by Start wakes, checks whether the current file must be
 * rotated and writes queued entries one at a time. All state is static, so every instance shares
 * one queue, thread, folder and base name. Entries reach a file only after Start, and Stop aborts
 * the thread, which closes the open file.
 */
using System;

using System.IO;

using System.Collections.Generic;

using System.Text;

using System.Threading;

 

namespace Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog

{

 

    public class FileTraceLogger : TraceLogger

    {

        #region Override Methods

        /// <summary>
        /// Folder and base name are static, so a later Start changes them for all instances; the
        /// running writer picks them up only when it next opens a file, and no second thread is
        /// created.
        /// </summary>
        public override void Start(string folderPath, string fileName)

        {

            FileNameBase = fileName;

            LogFolderPath = folderPath;

 

            if (LogWriterThread == null)

            {

                LogWriterThread = new Thread(LogWriter);

                LogWriterThread.IsBackground = true;

                LogWriterThread.Start();

            }

        }

 

        public override void Write(string log)

        {

            // Capacity is doubled because each escape turns one character into two; a null log
            // throws here.
            StringBuilder sbLog = new StringBuilder(log, log.Length * 2);

            // Backslashes are escaped first so the backslashes added by the next three
            // replacements are not doubled; a line break becomes the two characters backslash and
            // n, keeping each entry on one line.
            sbLog.Replace("\\", "\\\\");

            sbLog.Replace("\r", "\\r");

            sbLog.Replace("\n", "\\n");

            sbLog.Replace("\t", "\\t");

            string logOrder = DateTime.Now.ToString("s") + ", " + sbLog;

 

            lock (locker)

            {

                LogOrderQueue.Enqueue(logOrder);

            }

 

            // AutoResetEvent holds at most one pending signal, which is enough because the writer
            // drains the queue until it is empty before waiting again.
            NewLogEvent.Set();

        }

 

        public override void Stop()

        {

            // Abort raises ThreadAbortException in the writer, whose handler closes the file;
            // entries still queued stay in the queue.
            if (LogWriterThread != null && LogWriterThread.IsAlive)

            {

                LogWriterThread.Abort();

                LogWriterThread = null;

            }

        }

        #endregion Override Methods

        #region File Log Check Methods

        /// <summary>

        /// Search LogFolderPath and returns the existing maximum file number that index is number part of log file path

        /// </summary>

        /// <returns>the existing maximum file number</returns>

        private int GetMaxExistingFileNumber()

        {

            // With base "trace" and width 3, the pattern trace-*.log matches trace-007.log, and
            // the three characters after the hyphen parse to 7; names whose number part does not
            // parse are skipped, and no match yields 1.
            string filter = FileNameBase + "-*" + LogFileExtention;

            string[] files = Directory.GetFiles(LogFolderPath, filter);

            int number = 1;

            foreach (var file in files)

            {

                int tmpNumber;

                if (int.TryParse(new FileInfo(file).Name.Substring(FileNameBase.Length + 1, NumberPartWidth), out tmpNumber))

                {

                    number = number < tmpNumber ? tmpNumber : number;

                }

            }

 

            return number;

        }

 

        /// <summary>

        /// Get Log File Absolute path

        /// </summary>

        /// <param name="fileNum">Log File Number</param>

        /// <returns>The Log File path in absolte</returns>

        private string GetLogFileName(int fileNum)

        {

            // "D3" pads with zeros, so 7 becomes 007; numbers above 999 keep all their digits.
            var strFormat = "D" + NumberPartWidth.ToString();

            return Path.Combine(LogFolderPath, FileNameBase + "-" + fileNum.ToString(strFormat) + LogFileExtention);

        }

 

        /// <summary>

        /// Check size of Log file and Rotate Log file

        /// </summary>

        /// <param name="logFile">input :current log file , ourput : new log file or current log file </param>

        private void RotateLogFile(ref StreamWriter logFile)

        {

            // Size is compared with greater-than after writing, so a file can exceed MaxFileSize
            // by the last line written; AutoFlush keeps BaseStream.Length current.
            if (logFile != null && logFile.BaseStream.Length > MaxFileSize)

            {

                logFile.Close();

                logFile = null;

            }

 

            if (logFile == null)

            {

                int fileNumber = GetMaxExistingFileNumber();

                string logFilePath = GetLogFileName(fileNumber);

 

                if (File.Exists(logFilePath))

                {

                    if (new FileInfo(logFilePath).Length > MaxFileSize)

                    {

                        fileNumber += 1;

                        // With MaxFileCount 10 and file 010 full, number 11 is over the limit: 001
                        // is deleted, 002 to 010 move down one, and writing continues in a new
                        // 010.
                        if (fileNumber > MaxFileCount)

                        {

                            File.Delete(GetLogFileName(1));

                            // The shift expects every number from 2 to MaxFileCount to exist; a
                            // missing one makes File.Move throw, which LogWriter catches.
                            for (int loop = 2; loop <= MaxFileCount; loop++)

                            {

                                File.Move(GetLogFileName(loop), GetLogFileName(loop - 1));

                            }

                            fileNumber -= 1;

                        }

                        logFilePath = GetLogFileName(fileNumber);

                    }

                }

 

                // Append mode creates the file if it is absent; FileShare.ReadWrite lets others
                // open it while the logger writes.
                FileStream logStream = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

                logFile = new StreamWriter(logStream);

 

                logFile.AutoFlush = true;

            }

 

        }

 

        #endregion File Log Check Methods

 

        #region Log Write Thread

        /// <summary>

        /// Logging Thread를 수행한다.

        /// </summary>

        private void LogWriter()

        {

            StreamWriter logFile = null;

            try

            {

                while (true)

                {

                    try

                    {

                        RotateLogFile(ref logFile);

                    }

                    catch (Exception ex)

                    {

                        System.Diagnostics.Trace.WriteLine(ex.Message);

                        // On a file error the pending entries are dropped and the file is tried
                        // again when the next entry arrives.
                        lock (locker)

                        {

                            LogOrderQueue.Clear();

                        }

                        NewLogEvent.WaitOne();

                        continue;

                    }

 

                    // Only this thread removes entries, so a non-zero Count still has an entry
                    // when Dequeue runs under the lock.
                    if (LogOrderQueue.Count > 0)

                    {

                        string strLog = null;

                        lock (locker)

                        {

                            strLog = LogOrderQueue.Dequeue();

                        }

 

                        try

                        {

                            // When WriteSwitch is false the entry is dequeued and discarded.
                            if (strLog != null && WriteSwitch == true)

                            {

                                logFile.WriteLine(strLog);

                            }

                        }

                        catch (Exception e)

                        {

                            System.Diagnostics.Trace.WriteLine(e.Message);

                            // A failed write ends the loop and the thread; only the abort handler
                            // below closes the file.
                            break;

                        }

                    }

                    else

                    {

                        NewLogEvent.WaitOne();

                    }

                }

            }

            catch (ThreadAbortException e)

            {

                // Reached when Stop aborts the thread; after this handler the runtime rethrows the
                // abort, ending the thread.
                System.Diagnostics.Trace.WriteLine(e.Message);

                if (logFile != null)

                {

                    logFile.Close();

                }

            }

        }

 
        /// <summary>
        /// These settings are static and shared by all instances; changing NumberPartWidth after
        /// files exist changes which characters are parsed as file numbers.
        /// </summary>
        public static bool WriteSwitch = true;

 
        public static string FileNameBase= null;

                

        public static long MaxFileSize = 1024 * 1024;

        public static int MaxFileCount = 10;

        public static int NumberPartWidth = 3;

 

        private static Thread LogWriterThread = null;

        private static string LogFolderPath = "";

        private static string LogFileExtention = ".log";

 

        private static Queue<string> LogOrderQueue = new Queue<string>();

        private static AutoResetEvent NewLogEvent = new AutoResetEvent(false);

        private static object locker = new object();
        #endregion Log Write Thread

 

    }

 

}
