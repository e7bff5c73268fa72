// Stands in for the old frame's module host: the program. `ModuleHost.exe <module> [input...]` makes the host (SDK
// manager over the field device stand-in, data path Data\ beside the program), puts the module's page in a Form,
// runs the module's job and prints its result; the exit code is 0 when the job succeeded.
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public static class Program
    {
        /// <summary>
        /// The modules the host runs, by the name given on the command line.
        /// </summary>
        public static readonly Dictionary<string, Func<ModuleJob>> Jobs = new Dictionary<string, Func<ModuleJob>>
        {
            { "looptest", () => new LoopTestJob() },
            { "pulselooptest", () => new PulseStatusLoopTestJob() },
            { "memory", () => new MemoryReadJob() },
            { "diagnosis", () => new DiagnosisJob() },
            { "axf", () => new AxfServiceJob() },
            { "ytapv", () => new YtaPvJob() },
            { "devicestatus", () => new DeviceStatusJob() },
            { "parlist", () => new ParListJob() },
            { "ejaservice", () => new EjaServiceJob() },
            { "ejxservice1", () => new EjxService1Job() },
            { "ejxservice2", () => new EjxService2Job() },
            { "torsadex", () => new TorsadexJob() },
            { "calib", () => new CalibWriteProtectJob() },
            { "launcher", () => new LauncherJob() },
        };

        /// <summary>
        /// The host for the jobs: the field device stand-in and a manager with the frame's user level (2,
        /// maintenance) and refresh time (1 s).
        /// </summary>
        public static SdkManager CreateManager()
        {
            var manager = new SdkManager(HostDevice.Create(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"));
            manager.SetValue("__DDC__FDTUserLevel", 2);
            manager.SetValue("__DDC__DynAvailTime", 1);
            return manager;
        }

        /// <summary>
        /// Runs a job: its page in a Form with its own message loop on the calling thread (an STA thread), until the
        /// job finishes or timeout ms have passed; returns whether the job succeeded (its lines are in job.Result).
        /// </summary>
        public static bool Run(ModuleJob job, int timeout = 60000)
        {
            var page = job.CreatePage();
            if (page == null)
            {
                // A module whose page does not run here (WPF): the job runs its parts without a Form.
                job.Start();
                return job.Succeeded;
            }
            var form = new Form { Text = "Module host", Width = 640, Height = 520 };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            job.Finished = () => form.BeginInvoke(new Action(form.Close));
            form.Shown += (s, e) => job.Start();
            // An exception that a module's handler lets out ends in the job's result instead of a dialog.
            System.Threading.ThreadExceptionEventHandler report = (s, e) => job.Result.Add("exception in the module: " + e.Exception);
            Application.ThreadException += report;
            var watchdog = new Timer { Interval = timeout };
            watchdog.Tick += (s, e) =>
            {
                watchdog.Stop();
                job.Result.Add("timed out after " + timeout / 1000 + " s");
                var open = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    open.Add(f);
                foreach (Form f in open)
                    f.Close();
            };
            watchdog.Start();
            Application.Run(form);
            Application.ThreadException -= report;
            watchdog.Dispose();
            return job.Succeeded;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            Func<ModuleJob> make;
            if (args.Length < 1 || !Jobs.TryGetValue(args[0], out make))
            {
                Console.WriteLine("usage: ModuleHost.exe <module> [input]; modules: " + string.Join(", ", Jobs.Keys));
                return 2;
            }
            var job = make();
            job.Manager = CreateManager();
            job.Input = args.Length > 1 ? string.Join(" ", args, 1, args.Length - 1) : null;
            bool ok = Run(job);
            foreach (string line in job.Result)
                Console.WriteLine(line);
            return ok ? 0 : 1;
        }
    }
}
