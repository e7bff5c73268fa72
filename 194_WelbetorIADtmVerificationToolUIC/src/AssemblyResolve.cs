/*
 * Installs a process-wide fallback for assemblies the runtime cannot find: it loads a DLL of the
 * same simple name from the folder holding this assembly. The static constructor subscribes the
 * handler once per AppDomain. Calling the empty Resolve method is only a way to force that
 * constructor to run first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using Fdt.Datatypes;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART
{
    public class AssemblyResolve
    {
        public static void Resolve() { }
        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                Trace.WriteLine(args.Name);
                var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var name = new AssemblyName(args.Name);
                // Only the simple name of the requested identity is kept, so a request with
                // Version, Culture and PublicKeyToken still maps to "Name.dll" beside this
                // assembly, and the loaded version is not checked.
                return Assembly.LoadFrom(Path.Combine(exePath, name.Name + ".dll"));
            }
            catch (Exception)
            { } 
            // Any load failure, such as a missing file, is swallowed, and null tells the runtime
            // this handler could not supply the assembly.
            return null;
        }
    }
}
