/*
 * Appends a message, followed by a blank line, to Log.txt inside the given folder, creating the
 * folder first when it is missing.
 */
using System;
using System.IO;

namespace QualeNor.Common.WN100.Common
{
    public static class Log
    {
        public static void WriteMessage(string path, string message)
        {
            if (!(new DirectoryInfo(path)).Exists)
            {
                Directory.CreateDirectory(path);
            }
            path += @"\Log.txt";
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // OpenOrCreate starts at offset zero, so without this seek earlier entries
                    // would be overwritten.
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine("{0}\n", message, DateTime.Now);
                    sw.Flush();
                }
            }
        }
    }
}
