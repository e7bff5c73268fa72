/*
 * Lets the current AppDomain find dependent assemblies as same-named .dll files beside this
 * assembly; calling the empty Resolve method makes the static constructor run, and that registers
 * the resolve handler once.
 */
using System;
using System.Reflection;
using System.IO;
namespace Welbetor.IA.Dtm.DRS.BL
{
    public class AssemblyResolve
    {
        public static void Resolve()
        {
        }

        static AssemblyResolve()
        {
            if (System.AppDomain.CurrentDomain != null)
            {
                System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Only the simple name is used, so version and culture in the request are ignored;
                // any load failure returns null.
                AssemblyName name = new AssemblyName(args.Name);
                string fullFileName = Path.Combine(directory, name.Name + ".dll");
                return Assembly.LoadFrom(fullFileName);
            }
            catch (Exception e)
            {
                Type t = e.GetType();
            }
            return null;
        }
    }
}
