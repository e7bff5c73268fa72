// Stand-in for the FDT frame application: the jobs of the licence management (parts 007/083: LicenseManager and the
// key-based handler; part 107: the FCW licence storage and resource validation) as the licensed advanced functions of
// AFP.config meet it: the activation of the Rcct4 verification (function 7013, handler of part 232) and the checks
// that the flow configuration wizard (function 20005) runs before its user interface shows. No key is made here: the
// native serial decoder (libEJXMVToolSerialNo) is not on this machine, so the licence check fails closed.
using System;
using System.IO;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.LicenseManagement.LicenseStorage;
using Welbetor.IA.Dtm.LicenseManagement.Properties;
using Welbetor.IA.Dtm.LicenseManagement.ResourceValidation;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace FdtFrame.Jobs
{
    public static class LicenseJobs
    {
        /// <summary>
        /// Opens the verification function 7013 online and asks it to activate with the given licence key (the
        /// ActivateDtmRequestMessage of the activation page): the answer, its error information and the message that
        /// the handler wrote to the RCCT log (Welbetor\AdvanceFunctions\RCCT\logs\rcct.log under the common
        /// application data) while validating. Input: the licence key.
        /// </summary>
        public static string LicenseActivate(Frame frame, string[] input)
        {
            string key = input.Length > 0 ? input[0] : "";
            string log = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Welbetor\AdvanceFunctions\RCCT\logs\"), "rcct.log");
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7013, out ui);
            var response = (ActivateDtmResponseMessage)Frame.SendToFunction(function, new ActivateDtmRequestMessage(ui.InvokeId, key));
            var text = string.Format("function {0}: {1}\n", 7013, function.GetType().FullName);
            text += "activate: " + (response.IsActivated ? "activated" : "refused") + "\n";
            text += "error information: " + (response.ErrorInformation == null ? "none" : response.ErrorInformation.Message) + "\n";
            var messages = File.Exists(log) ? ReadFrom(log, logged).Split('\n').Where(l => l.StartsWith("Message: ")).Select(l => l.Substring(9).TrimEnd('\r')).ToList() : null;
            text += "log: " + (messages == null || messages.Count == 0 ? "(none)" : string.Join(" | ", messages)) + "\n";
            frame.Host.CloseUserInterface(ui);
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Opens the flow configuration wizard 20005 online and runs the checks that its user interface's container
        /// (part 107's FcwContainerViewModel.HasAllValidDependencies, in its order) makes before it shows: the
        /// calculation files in the FlowNavigator folder under Program Files, the component versions in the registry
        /// (HKLM\SOFTWARE\WELBETOR\FlowNavigator), the stored licence; then the view it shows and its message. The
        /// container itself does not load under Mono (it holds a WPF FrameworkElement). Input: the names of the files
        /// that the folder holds (empty files are placed there for the check and removed afterwards; the folder stays).
        /// </summary>
        public static string LicenseResources(Frame frame, string[] input)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(LicenseJobs).Assembly.Location), "ProgramFiles"));
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(20005, out ui);
            var text = string.Format("function {0}: {1}\n", 20005, function.GetType().FullName);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WELBETOR\DTM\DTMev\AdvancedUI\FlowNavigator\R2.01.00");
            Directory.CreateDirectory(folder);
            foreach (var name in input)
            {
                // Written beside and moved in: under MONO_IOMAP a file stream maps the folder's backslashes, a move
                // does not (nor do the directory calls of the check).
                string part = Path.GetFullPath(Guid.NewGuid() + ".part");
                File.WriteAllBytes(part, new byte[0]);
                File.Move(part, Path.Combine(folder, name));
            }
            try
            {
                bool files = FilesValidation.HasRequiredFiles();
                text += "required files: " + (files ? "present" : "missing") + "\n";
                string error = files ? null : Resources.Error_MissingFiles;
                if (files)
                {
                    var versions = RegistryVersionValidation.HasUpdatedVersion();
                    text += "registry versions: " + (versions.IsValid ? "valid" : "invalid") + "\n";
                    error = versions.IsValid ? null : versions.Error;
                }
                if (error != null)
                {
                    text += "shows: error view: " + error + "\n";
                }
                else
                {
                    bool stored = KcdHandler.ReadAndValidate();
                    text += "stored licence: " + (stored ? "valid" : "none or refused") + "\n";
                    text += "shows: " + (stored ? "the wizard" : "licence entry") + "\n";
                }
            }
            finally
            {
                foreach (var name in input)
                {
                    File.Delete(Path.Combine(folder, name));
                }
            }
            frame.Host.CloseUserInterface(ui);
            frame.Stop();
            return text;
        }

        private static string ReadFrom(string file, long offset)
        {
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(Math.Min(offset, stream.Length), SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }
    }
}
