/*
 * Hooks a fallback loader into the current AppDomain. When the runtime cannot find a dependency,
 * the loader looks in the folder that holds this assembly for a file named after the assembly's
 * simple name plus ".dll". Resolve does nothing itself, but calling it runs the static
 * constructor, which subscribes the handler once.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public class AssemblyResolve
    {
        public static void Resolve()
        {
        }

        #region Assembly resolve

        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
            }
        }

        public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            Assembly res = null;
            try
            {
                string assemblyName = args.Name.Substring(0, args.Name.IndexOf(','));

                if (args.Name.StartsWith(assemblyName, StringComparison.OrdinalIgnoreCase))
                {
                    string assemblyFileName = string.Format(@"{0}.dll", assemblyName);
                    string assemblyFolder = Path.GetDirectoryName((Assembly.GetExecutingAssembly()).Location);

                    string assemblyFilePath = Path.Combine(assemblyFolder, assemblyFileName);
                    if (File.Exists(assemblyFilePath))
                    {
                        res = Assembly.LoadFrom(assemblyFilePath);
                    }
                }
            }
            catch
            { 
            }

            return res;
        }

        #endregion
    }
}
