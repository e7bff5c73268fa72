using System;
using System.IO;
using System.Text;

namespace Welbetor.IA.SELVATRA.Verification.UI.Utility
{
    /// <summary>
    /// Trace log of the verification: one line per entry, with a time stamp, appended to
    /// "&lt;file name&gt;.log" in the folder given to Start. Before Start and after Stop entries are
    /// dropped.
    /// </summary>
    public class VFTraceLog
    {
        private static VFTraceLog instance = new VFTraceLog();

        private readonly object locker = new object();

        private StreamWriter writer;

        /// <summary>
        /// The log the verification writes to; the verification function sets its own while open.
        /// </summary>
        public static VFTraceLog Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        /// <summary>
        /// Opens (appends to) folderPath\fileName.log; a log already open is closed first.
        /// </summary>
        public void Start(string folderPath, string fileName)
        {
            lock (this.locker)
            {
                this.CloseWriter();
                try
                {
                    Directory.CreateDirectory(folderPath);
                    var stream = new FileStream(Path.Combine(folderPath, fileName + ".log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    this.writer = new StreamWriter(stream, Encoding.UTF8) { AutoFlush = true };
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.Message);
                    this.writer = null;
                }
            }
        }

        public void Stop()
        {
            lock (this.locker)
            {
                this.CloseWriter();
            }
        }

        /// <summary>
        /// Writes "yyyy-MM-ddTHH:mm:ss, text" as one line.
        /// </summary>
        public void Write(string log)
        {
            lock (this.locker)
            {
                if (this.writer != null)
                {
                    this.writer.WriteLine(DateTime.Now.ToString("s") + ", " + log);
                }
            }
        }

        private void CloseWriter()
        {
            if (this.writer != null)
            {
                this.writer.Close();
                this.writer = null;
            }
        }
    }
}
