/*
 * Loads assemblies the runtime cannot find from the executing assembly's folder. The static
 * constructor subscribes the handler to AssemblyResolve, and calling Resolve forces that
 * constructor to run.
 */
namespace Welbetor.IA.Dtm.DRS.UI
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// assembly resold
    /// </summary>
    public class AssemblyResolve
    {
        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        /// <summary>
        /// The body is empty because the call only triggers the static constructor.
        /// </summary>
        public static void Resolve()
        {        
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                string thisExeFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
                var thisExeFileDirectory = System.IO.Path.GetDirectoryName(thisExeFile);

                System.Reflection.AssemblyName myAssemblyName = new System.Reflection.AssemblyName(args.Name);

                var path = System.IO.Path.Combine(thisExeFileDirectory, myAssemblyName.Name + ".dll");

                return Assembly.LoadFrom(path);
            }
            catch (Exception e)
            {
                e.GetType();
            }

            // Null tells the runtime this handler could not supply the assembly.
            return null;
        }
    }
}
