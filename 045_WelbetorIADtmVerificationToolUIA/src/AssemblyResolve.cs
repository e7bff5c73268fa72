/*
 * Resolves assemblies the runtime cannot find by loading a same-named .dll from the executing
 * assembly's folder, using a handler that the static constructor attaches to the current
 * AppDomain.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Interop;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
  public class AssemblyResolve
  {
    static AssemblyResolve()
    {
      if (AppDomain.CurrentDomain != null) AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(DependentResolveEventHandler);
    }

    /// <summary>
    /// Calling it just runs the static constructor, which registers the handler.
    /// </summary>
    public static void Resolve() { }

    public static Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
    {
      try
      {
        Trace.WriteLine(args.Name);

        string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        AssemblyName name = new AssemblyName(args.Name);
        // Version and culture are ignored, so only the simple name picks the file.
        string dllPath = Path.Combine(currentPath, name.Name + ".dll");
        return Assembly.LoadFrom(dllPath);
      }
      catch (Exception ex) { ex.GetType(); }

      // Returning null on failure lets the load fail as usual.
      return null;
    }
  }
}
