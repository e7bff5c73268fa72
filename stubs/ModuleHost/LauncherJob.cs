// Stands in for the old frame's module host: the job of the process launcher (part 066, FMCreateProcess4HART.exe).
// The launcher sits in the Bootstrap folder of the install folder and starts FMAddRegistryKey4HART.exe of the install
// folder, which it finds by replacing "Bootstrap\FMCreateProcess4HART.exe" in its own path: a Windows path, whose
// separator is a backslash. The host lays out an install folder (input; default a new temporary folder, removed
// afterwards) with the launcher in Bootstrap and, for FMAddRegistryKey4HART.exe (not in the repository), a shell script
// that prints the path it was started by. It starts the launcher with mono by the Windows form of its path
// ("<folder>/Bootstrap\FMCreateProcess4HART.exe": mono opens Bootstrap/FMCreateProcess4HART.exe and keeps the path as
// given as the assembly's location) and prints what the started program printed to the same output. Started by a path
// with a slash before its name the launcher finds no "Bootstrap\" and ends without starting anything; the host
// never starts it so.
namespace ModuleHost
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    public class LauncherJob : ModuleJob
    {
        public override Control CreatePage()
        {
            return null;
        }

        public override void Start()
        {
            string folder = Input ?? Path.Combine(Path.GetTempPath(), "FMCreateProcess4HART-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Bootstrap"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FMCreateProcess4HART.exe"),
                Path.Combine(folder, "Bootstrap", "FMCreateProcess4HART.exe"), true);
            string target = Path.Combine(folder, "FMAddRegistryKey4HART.exe");
            File.WriteAllText(target, "#!/bin/sh\necho \"FMAddRegistryKey4HART.exe started as $0 with $# arguments\"\n");
            Process.Start("chmod", "+x \"" + target + "\"").WaitForExit();
            string launcher = folder + "/Bootstrap\\FMCreateProcess4HART.exe";
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            try
            {
                using (var process = Process.Start(start))
                {
                    // The started program inherits the launcher's output, so the read ends when both have ended.
                    var output = process.StandardOutput.ReadToEndAsync();
                    if (!output.Wait(30000) || !process.WaitForExit(1000))
                    {
                        Finish(false, "launcher: no end after 30 s");
                        return;
                    }
                    Result.Add("launcher: " + launcher + " exited with " + process.ExitCode);
                    foreach (string line in output.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        Result.Add("launcher: " + line);
                    Finish(process.ExitCode == 0);
                }
            }
            finally
            {
                if (Input == null)
                    Directory.Delete(folder, true);
            }
        }
    }
}
