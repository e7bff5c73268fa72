/*
 * Hosts the octave-band control. Each construction hooks an AppDomain-wide resolver for assemblies
 * the runtime cannot find. The resolver takes the simple name from the requested full name and
 * looks for "<name>.dll" beside the executing assembly. If that file is absent, it looks two
 * directory levels higher. It returns null, which leaves resolution failed, when neither file
 * exists or any step throws.
 */
using QualeNor.Common.WN100.Common;
using System.Reflection;
using System.Windows.Controls;

namespace QualeNor.OctaveBand.WN100.Views
{
    /// <summary>
    /// OctaveBandView.xaml の相互作用ロジック
    /// </summary>
    public partial class OctaveBandView : UserControl
    {
        public OctaveBandView()
        {
            // Subscribed before InitializeComponent so that assemblies referenced by the XAML can
            // already resolve. Every new instance adds one more handler to the process-wide event.
            System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(CurrentDomain_AssemblyResolve);
            InitializeComponent();
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            Assembly result = null;
            try
            {
                string assemblyName = args.Name.Substring(0, args.Name.IndexOf(','));
                if (args.Name.StartsWith(assemblyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    string fileName = string.Format("{0}.dll", assemblyName);
                    var path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var fileUri = System.IO.Path.Combine(path, fileName);

                    if (System.IO.File.Exists(fileUri))
                    {
                        result = Assembly.LoadFrom(fileUri);
                    }
                    else
                    {
                        // Climbs two parents, so for a directory a\b\c it searches a. A directory
                        // too close to the root has no grandparent, and the resulting exception is
                        // swallowed below.
                        fileUri = System.IO.Path.Combine(new System.IO.DirectoryInfo(path).Parent.Parent.FullName, fileName);
                        if (System.IO.File.Exists(fileUri))
                        {
                            result = Assembly.LoadFrom(fileUri);
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }
    }
}
