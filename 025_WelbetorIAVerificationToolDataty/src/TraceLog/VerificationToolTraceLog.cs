using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Welbetor.IA.VerificationTool.Datatypes.TraceLog
{
    /// <summary>
    /// Extension of VerificationTool TraceLogger
    /// </summary>
    public class VerificationToolTraceLog : TraceLog
    {
        /// <summary>
        /// Write log switch
        /// </summary>
        public static bool WriteSwitch = true;

        /// <summary>
        /// Log file name
        /// </summary>
        public static String FileNameBase = null;

        /// <summary>
        /// Log file max size
        /// </summary>
        public static long MaxFileSize = 1 * 1024 * 1024; //1MB

        /// <summary>
        /// Log file counts
        /// </summary>
        public static int MaxFileCount = 10;

        /// <summary>
        /// Log file serial number width
        /// </summary>
        public static int NumberPartWidth = 3;

        /// <summary>
        /// Manage LogWriterThread
        /// </summary>
        private static Thread LogWriterThread = null;

        /// <summary>
        /// Log folder path for log writing
        /// </summary>
        private static string LogFolderPath = String.Empty;

        /// <summary>
        /// Log file extension
        /// </summary>
        private static string LogFileExtention = ".log";

        /// <summary>
        /// Store Log string using Queue
        /// </summary>
        private static Queue<String> LogOrderQueue = new Queue<string>();

        /// <summary>
        /// New log enqueue event
        /// </summary>
        private static AutoResetEvent NewLogEvent = new AutoResetEvent(false);

        /// <summary>
        /// Locked object
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Start log writer
        /// 
        /// </summary>
        /// <param name="fileNameBase">The file name base.</param>
        public override void Start(string fileNameBase)
        {
            // Set before the writer thread starts, because file name searches and new file names
            // are built from it.
            FileNameBase = fileNameBase;

            // Trailing backslash is needed because GetLogFileName concatenates the folder and file
            // name directly.
            LogFolderPath = VerificationToolFilePathUtility.GetVerificationToolFolderPath() + "\\";

            // Only one writer thread runs per process; a second Start only replaces the name base
            // and folder.
            if (LogWriterThread == null)
            {
                LogWriterThread = new Thread(LogWriter);
                LogWriterThread.IsBackground = true;
                LogWriterThread.Start();
            }
        }

        /// <summary>
        /// Writes the specified log.
        /// </summary>
        /// <param name="log">The log.</param>
        public override void Write(String log)
        {
            //trace log string
            StringBuilder conv = new StringBuilder(log, log.Length * 2);
            // Backslash is escaped first so the backslashes added for \r, \n and \t are not
            // escaped again; each entry stays on one line.
            conv.Replace("\\", "\\\\");
            conv.Replace("\r", "\\r");
            conv.Replace("\n", "\\n");
            conv.Replace("\t", "\\t");

            //Add timestamp
            String timeStamp;
            // Sortable local time, for example 2000-01-02T03:04:05, with no time zone.
            timeStamp = DateTime.Now.ToString("s");

            String sentence = timeStamp + ", " + conv;

            //Lock shared variable
            lock (locker)
            {
                LogOrderQueue.Enqueue(sentence);
            }

            // Wakes the writer if it is waiting; an AutoResetEvent keeps one pending signal, so a
            // Set before the wait is not lost.
            NewLogEvent.Set();
        }

        /// <summary>
        /// Stops this log writer.
        /// </summary>
        public override void Stop()
        {
            if (LogWriterThread != null && LogWriterThread.IsAlive)
            {
                // Abort raises ThreadAbortException in LogWriter, whose catch closes the open
                // file.
                LogWriterThread.Abort();

                LogWriterThread = null;
            }
        }

        /// <summary>
        /// Search max existing file number
        /// </summary>
        /// <returns></returns>
        private int GetMaxExistingFileNumber()
        {
            //Convert Pattern
            string pattern = FileNameBase + "-*" + LogFileExtention;

            //GetFile list
            string[] filePathes = Directory.GetFiles(LogFolderPath, pattern);

            //GetMaxExistingFileNumber
            int maxFileNum = 1;

            // With no existing files the result is 1, so the first file is base-001.log.
            FileInfo fileInfo;
            string fileNumberString;
            Int32 fileNumberInt;

            bool convertFlag;

            foreach (string filePath in filePathes)
            {
                fileInfo = new FileInfo(filePath);
                // Reads the digits right after "base-"; for base "Trace" and width 3,
                // "Trace-007.log" gives "007" and 7.
                fileNumberString = fileInfo.Name.Substring(FileNameBase.Length + 1, NumberPartWidth);
                convertFlag = Int32.TryParse(fileNumberString, out fileNumberInt);

                // Names whose digit part does not parse are skipped.
                if (convertFlag != false)
                {
                    maxFileNum = (maxFileNum < fileNumberInt) ? fileNumberInt : maxFileNum;
                }
            }

            return maxFileNum;
        }

        /// <summary>
        /// Convert File number to file Path
        /// </summary>
        /// <param name="fileNum">File number</param>
        /// <returns>File Path</returns>
        private String GetLogFileName(int fileNum)
        {
            // "D3" pads with zeros, so 7 becomes "007" and the files sort by name in number order.
            String format = "D" + NumberPartWidth.ToString();

            String logFileName;
            logFileName =
                LogFolderPath +
                FileNameBase +
                "-" +
                fileNum.ToString(format) +
                LogFileExtention;

            return logFileName;
        }

        /// <summary>
        /// Rotate Old log file
        /// </summary>
        /// <param name="logFile"></param>
        private void RotateLogFile(ref StreamWriter logFile)
        {
            //Close old file if switched
            if (logFile != null && logFile.BaseStream.Length > MaxFileSize)
            {
                // A file becomes full only after a write passes MaxFileSize, so a file can exceed
                // the limit by one entry.
                logFile.Close();
                logFile = null;
            }

            //Prepare new file
            if (logFile == null)
            {
                //Start rotate
                int maxExistedFileNum = this.GetMaxExistingFileNumber();
                String LogFileName = GetLogFileName(maxExistedFileNum);

                // Reopening the newest file continues it after a restart instead of starting a new
                // number.
                if (File.Exists(LogFileName))
                {
                    FileInfo oldFile = new FileInfo(LogFileName);

                    if (oldFile.Length > MaxFileSize)
                    {
                        maxExistedFileNum++;
                        // With MaxFileCount 10, file 11 is never made: file 1 is deleted, 2..10
                        // shift down to 1..9, and the new file is 10.
                        if (maxExistedFileNum > MaxFileCount)
                        {
                            File.Delete(GetLogFileName(1));
                            {
                                for (int i = 2; i <= MaxFileCount; i++)
                                {
                                    File.Move(GetLogFileName(i), GetLogFileName(i - 1));
                                }
                            }
                            maxExistedFileNum--;
                        }
                        LogFileName = GetLogFileName(maxExistedFileNum);
                    }
                }

                // Append keeps existing content; ReadWrite sharing lets other programs read the
                // log while it is open.
                var fo = new FileStream(LogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                logFile = new StreamWriter(fo);

                // A header row is written each time a file is opened, including when an existing
                // file is reopened.
                logFile.WriteLine(
                    "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "DateTime",
                    "Data Count/Result",
                    "Parameter Name",
                    "Data Value",
                    "Menu Top",
                    "Menu Nest 1",
                    "Menu Nest 2",
                    "Menu Nest 3",
                    "Menu Nest 4",
                    "Menu Nest 5",
                    "Menu Nest 6",
                    "Menu Nest 7");
                    

                // Each line is flushed at once, so the length checked by the next rotation
                // includes it.
                logFile.AutoFlush = true;
            }
        }

        /// <summary>
        /// Start log writing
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
                        // Runs on every loop, so the size check happens before each write.
                        RotateLogFile(ref logFile);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e.Message);
                        // On a file error the pending entries are dropped and the file is tried
                        // again when the next entry arrives.
                        lock (locker)
                        {
                            LogOrderQueue.Clear();
                        }
                        NewLogEvent.WaitOne();
                        continue;
                    }

                    // Count is read outside the lock; only this thread dequeues, so a non-zero
                    // count stays non-zero until the Dequeue.
                    if (LogOrderQueue.Count > 0)
                    {
                        string logOrder = null;

                        //Get top order
                        lock (locker)
                        {
                            logOrder = LogOrderQueue.Dequeue();
                        }

                        try
                        {
                            // Entries dequeued while WriteSwitch is false are dropped, not kept
                            // for later.
                            if (logOrder != null && WriteSwitch)
                            {
                                logFile.WriteLine(logOrder);
                            }
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(e.Message);
                            break;
                        }
                    }
                    else
                    {
                        //Wait until incoming the new log
                        NewLogEvent.WaitOne();
                    }
                }
            }
            catch (ThreadAbortException e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);

                //when shutdown
                if (logFile != null)
                {
                    logFile.Close();
                }

            }
        }
    }
}
