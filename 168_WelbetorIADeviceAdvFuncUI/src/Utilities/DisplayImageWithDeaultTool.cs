/*
 * Opens an existing file by starting a process on its path. It returns true only when the file
 * exists and Process.Start does not throw; any exception is swallowed and reported as false.
 */
using System.Diagnostics;
using System.IO;
using Welbetor.IA.Device.AdvFunc.UI;

namespace Welbetor.IA.Device.AdvFunc.UI.Utilities
{
    public static class DisplayImageWithDeaultTool
    {
        public static bool Display(string imagePath)
        {
            bool result = false;
            if (File.Exists(imagePath))
            {
                try
                {
                    ProcessStartInfo stateInfomation = new ProcessStartInfo(imagePath);
                    Process.Start(stateInfomation);
                    result = true;
                }
                catch
                {
                }

            }
            return result;
        }
    }
}
