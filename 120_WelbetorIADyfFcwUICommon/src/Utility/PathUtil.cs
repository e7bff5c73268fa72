namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// The Path Util.
    /// </summary>
    public class PathUtil
    {
        /// <summary>
        /// Gets the executing path for current Assembly.
        /// </summary>
        /// <returns>The executing path.</returns>
        public static string GetExecutingPath()
        {
            string executingPath = string.Empty;
            Assembly assembly = Assembly.GetExecutingAssembly();
            // No extra guard is needed here; in practice GetExecutingAssembly returns the assembly
            // that contains this code.
            if (assembly == null)
            {
                return executingPath;
            }

            // Location is an empty string for assemblies loaded from bytes, and GetDirectoryName
            // then fails.
            executingPath = Path.GetDirectoryName(assembly.Location);
            return executingPath;
        }
    }
}
