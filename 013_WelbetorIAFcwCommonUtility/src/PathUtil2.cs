namespace Welbetor.IA.Fcw.Common.Utility
{
    using System;
    using System.IO;

    /// <summary>
    /// FCW compatibility gateway Path Util2 class
    /// </summary>
    public static class PathUtil2
    {
        /// <summary>
        /// Expand fcw ui
        /// </summary>
        public const string EXPAND_FCW_UI = "Welbetor.IA.ExpandFcw.UI.dll";

        /// <summary>
        /// Fcw calc
        /// </summary>
        public const string FCW_CALC = "Welbetor.IA.Fcw.Calculations.dll";

        /// <summary>
        /// Expand fcw ui agent
        /// </summary>
        public const string EXPAND_FCW_UI_AGENT = "Welbetor.IA.ExpandFcw.UI.UiUserControlAgent";

        /// <summary> Fcw calculations type</summary>
        public const string EXPAND_FCW_CALC_TYPE = "Welbetor.IA.Fcw.Calculations.FcwCalculations2";

        /// <summary>Fcw common directory</summary>
        public const string COMMON_DIRECTORY_PATH = "\\Welbetor\\DTM\\DTMev\\AdvancedUI\\FlowNavigator\\R2.01.00";

        /// <summary>
        /// Gets the path of the 32-bit Program Files directory
        /// </summary>
        /// <returns>Path of the 32-bit Program Files directory</returns>
        public static string Get32BitProgramFilesPath()
        {
            // On 64-bit Windows PROGRAMFILES(X86) points at the 32-bit folder; on 32-bit Windows
            // it is unset, so the fallback ProgramFiles is already the 32-bit folder.
            return (Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ??
                    Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
        }

        /// <summary>
        /// Gets the path of the Common Files directory
        /// </summary>
        /// <returns>Path of the Common Files directory</returns>
        public static string GetCommonFilesPath()
        {
            string folderPath = Get32BitProgramFilesPath();
            // Plain concatenation, not Path.Combine: the constant starts with a backslash, which
            // Path.Combine would treat as rooted and drop the base folder. Example: "C:\Program
            // Files (x86)" gives "C:\Program Files
            // (x86)\Welbetor\DTM\DTMev\AdvancedUI\FlowNavigator\R2.01.00".
            return folderPath + COMMON_DIRECTORY_PATH;
        }

        /// <summary>
        /// Gets the path of compatibility gateway UI assembly
        /// </summary>
        /// <returns>Path of compatibility gateway UI assembly</returns>
        public static string GetFcwUiPath()
        {
            string commonFolderPath = GetCommonFilesPath();
            // Path.Combine is fine here because the file name has no leading separator; the result
            // is only a path and the file is not checked for existence.
            return Path.Combine(commonFolderPath, EXPAND_FCW_UI);
        }

        /// <summary>
        /// Gets the path of compatibility gateway calculation assembly
        /// </summary>
        /// <returns>Path of compatibility gateway calculation assembly</returns>
        public static string GetFcwCalculationPath()
        {
            string commonFolderPath = GetCommonFilesPath();
            // Same folder as the UI library, so both always resolve side by side.
            return Path.Combine(commonFolderPath, FCW_CALC);
        }
    }
}
