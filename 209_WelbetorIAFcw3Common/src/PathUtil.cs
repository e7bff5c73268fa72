namespace Welbetor.IA.Fcw3.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// The path utility.
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// FCW3 UI.
        /// </summary>
        public const string FCW3_UI = "Welbetor.IA.Fcw3.UI.dll";

        /// <summary>
        /// FCW3 calculation.
        /// </summary>
        public const string FCW_CALC = "Welbetor.IA.Fcw.Calculations.dll";

        /// <summary>
        /// FCW3 UI agent.
        /// </summary>
        public const string FCW3_UI_AGENT = "Welbetor.IA.Fcw3.UI.UiUserControlAgent";

        /// <summary>
        /// FCW3 calculation type.
        /// </summary>
        public const string FCW3_CALC_TYPE = "Welbetor.IA.Fcw.Calculations.FcwCalculations3";

        /// <summary>
        /// Common files directory path.
        /// </summary>
        public const string COMMON_DIRECTORY_PATH = "\\Welbetor\\DTM\\DTMev\\AdvancedUI\\FlowNavigator\\R2.01.00";

        /// <summary>
        /// Gets the 32-bit program files path.
        /// </summary>
        /// <returns>32-bit program files path.</returns>
        public static string Get32BitProgramFilesPath()
        {
            // On 64-bit Windows this variable points at the 32-bit folder; on 32-bit Windows it is
            // unset, and the plain program files folder is already the 32-bit one.
            return Environment.GetEnvironmentVariable(@"PROGRAMFILES(X86)") ?? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// Gets the common files path.
        /// </summary>
        /// <returns>The common files path.</returns>
        public static string GetCommonFilesPath()
        {
            // Plain concatenation is used because the constant begins with a separator;
            // Path.Combine would treat that rooted segment as the whole result and drop the base
            // folder.
            return Get32BitProgramFilesPath() + COMMON_DIRECTORY_PATH;
        }

        /// <summary>
        /// Gets The FCW UI path.
        /// </summary>
        /// <returns>The FCW UI path.</returns>
        public static string GetFcwUiPath()
        {
            // The file name here must match the assembly that contains FCW3_UI_AGENT.
            return Path.Combine(GetCommonFilesPath(), FCW3_UI);
        }

        /// <summary>
        /// Gets the FCW calculation path.
        /// </summary>
        /// <returns>The FCW calculation path.</returns>
        public static string GetFcwCalculationPath()
        {
            // The file name here must match the assembly that contains FCW3_CALC_TYPE.
            return Path.Combine(GetCommonFilesPath(), FCW_CALC);
        }
    }
}
