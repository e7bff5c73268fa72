namespace Welbetor.IA.Dtm.FlowNavigator.FF.Functions
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Represents the path util.
    /// </summary>
    internal static class PathUtil
    {
        /// <summary>
        /// Holds the flow navigator path.
        /// </summary>
        private const string FLOWNAVI_PATH = @"Welbetor\DTM\DTMev\AdvancedUI\FlowNavigator\R2.01.00";

        /// <summary>
        /// Gets the 32 bits the program files path.
        /// </summary>
        /// <returns>
        /// returns the 32 bit program path.
        /// </returns>
        internal static string Get32BitProgramFilesPath()
        {
            // On 64-bit Windows the variable points to the 32-bit Program Files folder. On 32-bit
            // Windows it is missing, and the normal Program Files folder is used.
            return Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Gets the current directory.
        /// </summary>
        /// <returns>
        /// returns the current directory.
        /// </returns>
        internal static string GetCurrentDirectory()
        {
            // Location can be empty, for example for an assembly loaded from bytes. In that case
            // an empty string is returned.
            string fullPath = Assembly.GetExecutingAssembly().Location;
            string directory = string.Empty;

            if (string.IsNullOrEmpty(fullPath) == false)
            {
                directory = Path.GetDirectoryName(fullPath);
            }

            return directory;
        }

        /// <summary>
        /// Gets the Flow navigator Path.
        /// </summary>
        /// <returns>
        /// Returns Flow Navigator Path.
        /// </returns>
        internal static string GetFlowNavigatorPath()
        {
            // The add-on folder sits under the 32-bit Program Files root on both 32-bit and 64-bit
            // systems.
            return Path.Combine(Get32BitProgramFilesPath(), FLOWNAVI_PATH);
        }
    }
}
