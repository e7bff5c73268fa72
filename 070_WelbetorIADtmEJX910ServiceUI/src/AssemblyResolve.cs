/*
 * Lets the runtime find dependent assemblies next to this assembly: the static constructor hooks
 * the domain's resolve event, and calling the empty Resolve method is what makes that constructor
 * run.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    using System;
    using System.IO;
    using System.Reflection;

    public class AssemblyResolve
    {
        static AssemblyResolve()
        { 
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        public static void Resolve()
        { 
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                string entryDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                AssemblyName assemblyName = new AssemblyName(args.Name);
                // A request for "Foo, Culture=neutral" keeps only the simple name and loads
                // Foo.dll from the folder of the assembly holding this code; any failure ends in a
                // null return.
                string dependentPath = Path.Combine(entryDir, assemblyName.Name + ".dll");
                return Assembly.LoadFrom(dependentPath);
            }
            catch (Exception ex)
            {
                ex.GetType();
            }

            return null;
        }
    }
}
