/*
 * Implements the TraceLogger contract without producing output: Start only stores the file name in
 * a static field shared by all instances, and Stop and Write write nothing.
 */
using System;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog
{
    public class DebugTraceLogger : TraceLogger
    {
        public static string FileNameBase = null;        

        public override void Start(string folderPath, string fileName)
        {
            FileNameBase = fileName;
        }

        public override void Stop()
        {
        }

        public override void Write(string log)
        {
            var logWriteTime = DateTime.Now.ToString("s");
        }
    }
}
