#region Using Directives
using System;
#endregion Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// Path util.
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// FcwUi.dll path.
        /// </summary>
        public const string FCW_UI = "Welbetor.IA.Fcw.UI.dll";

        /// <summary>
        /// FcwCalculation.dll path.
        /// </summary>
        public const string FCW_CALC = "Welbetor.IA.Fcw.Calculations.dll";

        /// <summary>
        /// FcwUi class type.
        /// </summary>
        public const string FCW_UI_AGENT = "Welbetor.IA.Fcw.UI.UiUserControlAgent";

        /// <summary>
        /// FcwCalc class type.
        /// </summary>
        public const string FCW_CALC_TYPE = "Welbetor.IA.Fcw.Calculations.FcwCalculations";

        /// <summary>
        /// Common path.
        /// </summary>
        public const string COMMON_DIRECTORY_PATH = "\\Welbetor\\DTM\\DTMev\\AdvancedUI\\FlowNavigator\\R2.01.00";

        /// <summary>
        /// Return the Program Files (x86) directory.
        /// </summary>
        /// <returns>Program Files path.</returns>
        public static string Get32BitProgramFilesPath()
        {
            // PROGRAMFILES(X86) only exists on 64-bit Windows. On 32-bit Windows the plain Program
            // Files folder is used, so both resolve to the 32-bit install location.
            return Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Get the share directory path based on 32bit machine.
        /// </summary>
        /// <returns> The share path. </returns>
        public static string GetCommonFilesPath()
        {
            // This is plain concatenation, not Path.Combine. That is why COMMON_DIRECTORY_PATH has
            // to begin with a backslash; without it the folder names would run together.
            return Get32BitProgramFilesPath() + COMMON_DIRECTORY_PATH;
        }

        /// <summary>
        /// Get the FCW UI path based on 32bit machine.
        /// </summary>
        /// <returns> The Fcw.UI path. </returns>
        public static string GetFcwUiPath()
        {
            // The UI and calculation DLLs are expected directly in the shared folder, the same
            // place AssemblyUtil.OnAssemblyResolve searches.
            return System.IO.Path.Combine(GetCommonFilesPath(), FCW_UI);
        }

        /// <summary>
        /// Get the FCW Measurement path based on 32bit machine.
        /// </summary>
        /// <returns> The Fcw.Calculations path. </returns>
        public static string GetFcwCalculationPath()
        {
            return System.IO.Path.Combine(GetCommonFilesPath(), FCW_CALC);
        }
    }
}
