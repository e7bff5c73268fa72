using System;
using System.IO;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
    /// <summary>
    /// Helper class.
    /// </summary>
    public static class PathUtil
    {
        #region const member

        /// <summary>
        /// FCW_UI
        /// </summary>
        public const string FCW_UI = "Welbetor.IA.Dyf.Fcw.UI.dll";

        /// <summary>
        /// FCW_MANUAL
        /// </summary>
        public const string FCW_MANUAL = "EJXMVTool_Manual.pdf";

        /// <summary>
        /// FCW_CALC
        /// </summary>
        public const string FCW_CALC = "Welbetor.IA.Dyf.Fcw.Calculations.dll";

        /// <summary>
        /// FCW_UI_AGENT
        /// </summary>
        public const string FCW_UI_AGENT = "Welbetor.IA.Dyf.Fcw.UI.UiUserControlAgent";

        /// <summary>
        /// FCW_CALC_TYPE
        /// </summary>
        public const string FCW_CALC_TYPE = "Welbetor.IA.Dyf.Fcw.Calculations.FcwCalculations";


        /// <summary>
        /// FCW_RESOURCE
        /// </summary>		
        public const string FCW_RESOURCE = "Welbetor.IA.Dyf.Fcw.Resource.resources.dll";

        /// <summary>
        /// COMMON_DIRECTORY_PATH
        /// </summary>
        public const string COMMON_DIRECTORY_PATH = @"WELBETOR\DTM\DTMev\AdvancedUI\FlowNavigator\R2.01.00";


        #endregion

        /// <summary>
        /// Returns the 32-bit Program Files directory.
        /// </summary>
        /// <returns>Program files path.</returns>
        public static string Get32BitProgramFilesPath()
        {
            // PROGRAMFILES(X86) exists only on 64-bit Windows; on 32-bit Windows the regular
            // Program Files folder is already the 32-bit one.
            return Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ??
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Get Common files path.
        /// </summary>
        /// <returns>assembly path</returns>
        public static string GetCommonFilesPath()
        {
            // COMMON_DIRECTORY_PATH must stay relative, because a rooted path would make
            // Path.Combine discard the Program Files part. For example, "C:\Program Files (x86)"
            // joined with it gives the plug-in folder.
            return Path.Combine(Get32BitProgramFilesPath(), COMMON_DIRECTORY_PATH);
        }

        /// <summary>
        /// Get FCW_UI  full path.
        /// </summary>
        /// <returns>FCW_UI full path</returns>
        public static string GetFcwUiPath()
        {
            // Existence is not checked here; AssemblyUtil tests the path with File.Exists before
            // loading.
            return Path.Combine(GetCommonFilesPath(), FCW_UI);
        }

        /// <summary>
        /// Get FCW_CALC  full path.
        /// </summary>
        /// <returns>FCW_CALC full path</returns>
        public static string GetFcwCalculationPath()
        {
            return Path.Combine(GetCommonFilesPath(), FCW_CALC);
        }

        /// <summary>
        /// Get FCW_MANUAL full path.
        /// </summary>
        /// <returns>FCW_MANUAL path</returns>
        public static string GetFcwManualPath()
        {
            return Path.Combine(GetCommonFilesPath(), FCW_MANUAL);
        }
    }
}
