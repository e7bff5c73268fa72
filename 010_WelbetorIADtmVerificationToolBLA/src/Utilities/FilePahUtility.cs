/*
 * Builds a path to a file beside the executing assembly. If finding the directory or combining the
 * path throws, it returns an empty string instead.
 */
using System;
using System.IO;
using System.Reflection;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities
{
    public class FilePahUtility
    {
        public static string GetGetExecutingRelatedPath(string fileName)
        {
            try
            {
                string directoryPathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Path.Combine returns fileName unchanged when it is already an absolute path.
                return Path.Combine(directoryPathName, fileName);
            }
            catch (Exception e)
            {
                e.GetType();
            }
            return string.Empty;
        }
    }
}
