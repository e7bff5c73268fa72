using System;
using System.IO;

namespace Welbetor.IA.Ofc.Common.Utility
{
    /// <summary>
    /// Provides utility to Path
    /// </summary>
    public static class PathUtil
    {
        #region Constant definitions

        /// <summary>
        /// OFC UI assembly name
        /// </summary>
        public const string OFC_UI = "Welbetor.IA.Ofc.UI.dll";

        /// <summary>
        /// The type name of the UI User Control Agent.
        /// </summary>
        public const string OFC_UI_AGENT = "Welbetor.IA.Ofc.UI.UiUserControlAgent";

        /// <summary>
        /// Data directory path
        /// </summary>
        public const string COMMON_DIRECTORY_PATH = "\\Welbetor\\DTM\\DTMev\\AdvancedUI\\FlowNavigator\\R2.01.00";

        /// <summary>
        /// HART request parameters resource name
        /// </summary>
        public const string HART_REQUEST_PARAMETERS = "Welbetor.IA.Dtm.Ofc.Functions.Resources.HartRequestParameters.xml";

        /// <summary>
        /// FF parameters resource name
        /// </summary>
        public const string FF_PARAMETERS = "Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.Resources.FFParameters.xml";

        /// <summary>
        /// FF request parameters resource name
        /// </summary>
        public const string FF_REQUEST_PARAMETERS = "Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.Resources.FFRequestParameters.xml";

        #endregion

        #region Public Methods

        /// <summary>
        /// Get 32bit program file path
        /// </summary>
        /// <returns>Return 32bit program file path</returns>
        public static string Load32BitProgramFilesPath()
        {
            // The variable exists only on 64-bit Windows and points to the 32-bit folder; on a
            // 32-bit system the plain Program Files folder is already the 32-bit one.
            return Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ??
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Get Common Files path
        /// </summary>
        /// <returns>Return Common Files path</returns>
        public static string LoadCommonFilesPath()
        {
            // Plain concatenation, not Path.Combine, because COMMON_DIRECTORY_PATH starts with a
            // backslash and Path.Combine would treat it as rooted and drop the Program Files part.
            return Load32BitProgramFilesPath() + COMMON_DIRECTORY_PATH;
        }

        /// <summary>
        /// Get OFC UI assembly path from Program Files (x86) folder
        /// </summary>
        /// <returns>Return OFC UI assembly path</returns>
        public static string LoadOfcUiPath()
        {
            // Gives something like "C:\Program Files
            // (x86)\Welbetor\...\R2.01.00\Welbetor.IA.Ofc.UI.dll".
            return Path.Combine(LoadCommonFilesPath(), OFC_UI);
        }

        #endregion
    }
}
