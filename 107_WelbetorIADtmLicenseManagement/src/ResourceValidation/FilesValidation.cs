/*
 * Checks that a fixed set of DLLs exists in one hard-coded install folder under Program Files. The
 * static constructor builds the folder path and the file list once. HasRequiredFiles then lists
 * the folder's DLLs and requires each listed name to appear among them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.Dtm.LicenseManagement.ResourceValidation
{
    public static class FilesValidation
    {
        private static string location;
        private static List<string> filesRequired;

        static FilesValidation()
        {
            if (filesRequired == null)
            {
                location = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WELBETOR\DTM\DTMev\AdvancedUI\FlowNavigator\R2.01.00");

                filesRequired = new List<string>();
                PopulateRequiredFiles();
            }
        }

        private static void PopulateRequiredFiles()
        {
            filesRequired.Add("MVTL_AGA.dll");
            filesRequired.Add("MVTL_DIPPR.dll");
            filesRequired.Add("MVTL_IAPWS.dll");
            filesRequired.Add("MVTL_Math.dll");
            filesRequired.Add("WPFToolkit.dll");
            filesRequired.Add("Welbetor.IA.Fcw.Calculations.Commons.dll");
            filesRequired.Add("Welbetor.IA.Fcw.Calculations.dll");
        }

        /// <summary>
        /// Indicator whether all the files needed exist in the default install directory
        /// </summary>
        public static bool HasRequiredFiles()
        {
            bool temp = true;
            if (Directory.Exists(location))
            {
                string[] dllFiles = null;
                try 
                {
                    dllFiles = Directory.GetFiles(location, "*.dll");
                } 
                catch(Exception)
                {
                }

                if (filesRequired != null && dllFiles != null)
                {
                    foreach (string filename in filesRequired)
                    {
                        // This is an exact, case-sensitive comparison of full paths, so a file
                        // whose name differs only in case from the list counts as missing.
                        if (!Array.Exists(dllFiles, element => element == Path.Combine(location, filename)))
                        {
                            // The loop keeps going after a miss; the result is false if any listed
                            // file is absent.
                            temp = false;
                        }
                    }
                }
            }
            else
            {
                // A missing folder counts the same as missing files.
                temp = false;
            }

            return temp;
        }
    }
}
