/*
 * Loads assemblies the runtime cannot find by looking for a DLL of the same simple name in the
 * folder of the executing assembly. The handler is attached once, by the static constructor.
 */
using System;
using System.IO;
using System.Reflection;

namespace Welbetor.Dtm.EddlViewControl
{
    public class AssemblyResolve
    {
        /// <summary>
        /// Has no body, but calling it still runs the static constructor first, and that is what
        /// attaches the handler.
        /// </summary>
        public static void Resolve()
        {

        }

        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += DependentResolveEventHandler;
            }
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Only the simple name is used, so any version or culture of Foo resolves to
                // Foo.dll. Any failure while loading returns null, so resolution fails as it would
                // with no handler.
                var assemblyName = new AssemblyName(args.Name);
                string assemblyPath = Path.Combine(directory, assemblyName.Name + ".dll");
                return Assembly.LoadFrom(assemblyPath);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
