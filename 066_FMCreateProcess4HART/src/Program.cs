/*
 * Starts FMAddRegistryKey4HART.exe from the folder above this program's Bootstrap folder, with no
 * window, and exits without waiting for it.
 */
using System;
using System.Reflection;

namespace FMCreateProcess4HART
{
    class Program
    {
        static void Main(string[] args)
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            string fullpath = assembly.Location;

            // For example, C:\App\Bootstrap\FMCreateProcess4HART.exe becomes
            // C:\App\FMAddRegistryKey4HART.exe.
            fullpath = fullpath.Replace("Bootstrap\\FMCreateProcess4HART.exe", "FMAddRegistryKey4HART.exe");
            // An unchanged path means the program was run from somewhere else, so nothing is
            // started.
            if (string.Equals(fullpath, assembly.Location, StringComparison.OrdinalIgnoreCase))
                return;

            System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo();
            ps.FileName = fullpath;
            ps.CreateNoWindow = true;
            ps.UseShellExecute = false;
            System.Diagnostics.Process.Start(ps);
        }
    }
}
