/*
 * Confirms, without running WPF, that the named screens can start: every check funnels through
 * View, which loads a type reflection-only, pulls the component URI out of its InitializeComponent
 * IL, maps it to a BAML entry in the .g.resources of the assembly that URI names, and searches
 * those bytes for the names the caller lists. All assemblies come through Resolve, whose
 * case-insensitive cache is shared with the AppDomain's reflection-only resolve event, so
 * dependencies are taken from the same build output folders and, failing that, from the .NET
 * Framework 4.8 reference assemblies. Handler names are read from the compiled Connect method's IL
 * in the same raw-byte way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Welbetor.IA.ExpandFcw.UI.Wizard;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The screens' start paths, as far as they load types and XAML by name (WPF does not run here): each view type
    /// that a user interface function, agent, controller or page list names is looked up in the built assembly of that
    /// name (reflection only), its InitializeComponent's XAML is found as BAML in the assembly's .g.resources, and the
    /// BAML holds what the host places (the bound path of the view model's view and the page views of its templates).
    /// </summary>
    public class ScreenStartPathTests
    {
        /// <summary>
        /// The solution folder, found by walking up from the test assembly; each top-level folder
        /// under it is searched for built assemblies.
        /// </summary>
        private static readonly string Root = FindRoot();
        /// <summary>
        /// The name of the folder holding the test assembly, such as Debug for a build in
        /// bin/Debug, so other assemblies are taken from the same configuration's output.
        /// </summary>
        private static readonly string Configuration = new DirectoryInfo(Path.GetDirectoryName(typeof(ScreenStartPathTests).Assembly.Location)).Name;
        /// <summary>
        /// Caches each lookup by simple name, ignoring case, including failed ones as null so a
        /// missing assembly is searched for only once.
        /// </summary>
        private static readonly Dictionary<string, Assembly> Loaded = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);

        static ScreenStartPathTests()
        {
            // Reflection-only loading does not resolve dependencies on its own; this handler
            // supplies them from the build output or reference assemblies and otherwise lets the
            // runtime load the name, which is how mscorlib is found.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (s, e) => Resolve(new AssemblyName(e.Name).Name) ?? Assembly.ReflectionOnlyLoad(e.Name);
        }

        [Fact]
        public void FlowConfigurationWizardsLoadTheirAgentsTheClassicWizardAndTheirPageViews()
        {
            // the user control agents that the wizards' functions load (FCW 20005, ExpandFcw 20007, FCW3 20008, DYF on
            // FlowNavigator FF), created with the data access agent and the function
            var agents = new[]
            {
                new[] { Welbetor.IA.Fcw.Common.Utility.PathUtil.FCW_UI, Welbetor.IA.Fcw.Common.Utility.PathUtil.FCW_UI_AGENT },
                new[] { Welbetor.IA.Fcw.Common.Utility.PathUtil2.EXPAND_FCW_UI, Welbetor.IA.Fcw.Common.Utility.PathUtil2.EXPAND_FCW_UI_AGENT },
                new[] { Welbetor.IA.Fcw3.Common.PathUtil.FCW3_UI, Welbetor.IA.Fcw3.Common.PathUtil.FCW3_UI_AGENT },
                new[] { Welbetor.IA.Dyf.Fcw.Common.Utility.PathUtil.FCW_UI, Welbetor.IA.Dyf.Fcw.Common.Utility.PathUtil.FCW_UI_AGENT },
            };
            foreach (var agent in agents)
            {
                // Load already asserts that the file was built; GetType returns null for an
                // unknown type, hence the separate check naming the agent.
                var type = Load(agent[0]).GetType(agent[1]);
                Assert.True(type != null, agent[1] + " in " + agent[0]);
                // Parameters are compared in order by short type name, so a constructor with
                // exactly these two parameters must exist; their namespaces are not checked.
                Assert.Contains(type.GetConstructors(), c => c.GetParameters().Select(p => p.ParameterType.Name).SequenceEqual(new[] { "IUiDataAccessProxyAgent", "IFcwUiFunction" }));
            }
            // the agents' GetWizard
            View("Welbetor.IA.Fcw.UI.ViewClassic.dll", "Welbetor.IA.Fcw.UI.ViewClassic.Wizard.FcwWizard", "Sequences", "CurrentSequence.Content");
            // the ExpandFcw wizard's page list (each page view is created by its assembly and class name)
            foreach (var view in FcwSequenceUtility2.GetFlowConfigurationSequences().SelectMany(c => c.Sequences).Select(s => s.ContentInfo.ViewInfo))
            {
                // Page views only have to be framework elements whose XAML is present as BAML; no
                // names inside it are required.
                View(view.Assembly, view.ClassName);
            }
        }

        [Fact]
        public void TheFcw3WizardHasItsUserInterfaceFunction()
        {
            // Attributes are read as data because reflection-only types cannot construct attribute
            // instances; Convert.ToInt32 reads the first constructor argument whatever integral
            // type it was boxed as.
            var functions = Types(Load("Welbetor.IA.Dtm.ExpandFcw.Functions.Ui.dll"))
                .Where(t => t.GetCustomAttributesData().Any(a => a.AttributeType.Name == "DtmUserInterfaceFunctionAttribute" && Convert.ToInt32(a.ConstructorArguments[0].Value) == 20008)).ToList();
            Assert.Single(functions);
            Assert.Contains(functions[0].GetInterfaces(), i => i.FullName == "Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction");
            Assert.NotNull(functions[0].GetConstructor(Type.EmptyTypes));
        }

        [Fact]
        public void FlowNavigatorFfControllersFindTheirMainViews()
        {
            // 037's Ejx910FcwController, Ejx910OfcController and DyfFcwController: the view is created with the adaptor
            var views = new[]
            {
                View("Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.dll", "Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.MainView", "Wizard"),
                View("Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.dll", "Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MainView", "FlowCofficient"),
                View("Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.dll", "Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.Views.MainView", "FcwView"),
            };
            foreach (var view in views)
            {
                // Each main view needs a constructor taking only the adaptor interface, matched by
                // full type name.
                Assert.Contains(view.GetConstructors(), c => c.GetParameters().Select(p => p.ParameterType.FullName).SequenceEqual(new[] { "Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor" }));
            }
        }

        [Fact]
        public void EddlVariableViewsAreBuiltFromTheirXaml()
        {
            // ClassFactoryEddlOfflineView and ClassFactoryEddlView create these rows; the XAML carries the named elements
            // and the compiled XAML connects their events to the handlers
            foreach (var name in new[] { "EddlOfflineStrVariableView", "EddlOfflineNumericVariableView", "EddlOfflineVariableView", "Views.EddlOfflineDateVariableView" })
            {
                var view = View("Welbetor.Dtm.EddlViewControl.dll", "Welbetor.Dtm.EddlViewControl." + name, "LayoutRoot", "ViewUserVariableValue", "image1");
                // Assert.Subset requires the listed handlers to be among those Connect wires up;
                // further handlers are allowed.
                Assert.Subset(new HashSet<string>(Handlers(view)), new HashSet<string> { "Copy_Click", "ViewVariableValue_TextChanged" });
            }
            var enumView = View("Welbetor.Dtm.EddlViewControl.dll", "Welbetor.Dtm.EddlViewControl.EddlOfflineEnumVariableView", "ViewEnumValue", "ViewUserEnumValue");
            Assert.Subset(new HashSet<string>(Handlers(enumView)), new HashSet<string> { "Copy_Click", "ViewEnumValue_SelectionChanged" });
            var textView = View("Welbetor.Dtm.EddlViewControl.dll", "Welbetor.Dtm.EddlViewControl.EddlStrVariableView", "ViewVariableValue", "ViewVariableRunningState");
            Assert.Subset(new HashSet<string>(Handlers(textView)), new HashSet<string> { "ViewVariableValue_GotFocus", "ViewVariableValue_TextChanged" });
            // EddlVariableViewModelBase's edit icons
            var resources = Resources(Load("Welbetor.Dtm.EddlViewControl.dll"));
            // The icons are looked up as keys of the .g.resources, so they must be compiled there
            // under exactly these paths.
            Assert.Contains("image/modify.png", resources.Keys);
            Assert.Contains("image/invalid.png", resources.Keys);
        }

        [Fact]
        public void HostsPlaceTheViewTheirViewModelOffers()
        {
            View("Welbetor.IA.Dtm.DRS.UI.dll", "Welbetor.IA.Dtm.DRS.UI.DRSFunctionView", "View");
            // A host's BAML must name the view model property and, for templated pages, the page
            // view's full type name with its namespace; a bare class name would not match, because
            // Holds also compares the length byte.
            View("Welbetor.IA.DRS.Service.UI.dll", "Welbetor.IA.DRS.Service.UI.Views.Service1View", "PasswordViewModel", "Welbetor.IA.DRS.Service.UI.Views.PasswordView", "OutputMessage");
            View("Welbetor.IA.DRS.Service.UI.dll", "Welbetor.IA.DRS.Service.UI.Views.PasswordView", "PasswordOKCommand");
            View("Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.dll", "Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.MainView", "ContainerViewModel", "Welbetor.IA.Dtm.AdvFunc.Function.Adaptor.AdvFuncContainerView");
            View("Welbetor.IA.Dtm.AdvFunc.Function.Adaptor.dll", "Welbetor.IA.Dtm.AdvFunc.Function.Adaptor.AdvFuncContainerView", "View");
            // the verification wizards' first pages
            View("Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.dll", "Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views.VerificationToolFunctionView", "Current", "Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation.ActivateViewModel", "Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation.ActivateView");
            // The first page's own view is then checked to load its XAML, with no names required.
            View("Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.dll", "Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation.ActivateView");
            View("Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.dll", "Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views.VerificationFunctionView", "Wizard.Current", "Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation.ActivateViewModel", "Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation.ActivateView");
            View("Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.dll", "Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation.ActivateView");
            View("Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.dll", "Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.Views.VerificationFunctionView", "Wizard.Current", "Welbetor.IA.SELVATRA.Verification.UI.Activation.ActivateViewModel", "Welbetor.IA.SELVATRA.Verification.UI.Activation.ActivateView");
            View("Welbetor.IA.SELVATRA.Verification.UI.dll", "Welbetor.IA.SELVATRA.Verification.UI.Activation.ActivateView");
        }

        /// <summary>
        /// The view type of the built assembly, a framework element whose InitializeComponent loads a BAML resource
        /// of its assembly that holds the given names.
        /// </summary>
        private static Type View(string assemblyFile, string typeName, params string[] bamlHolds)
        {
            var type = Load(assemblyFile).GetType(typeName);
            Assert.True(type != null, typeName + " in " + assemblyFile);
            Assert.True(IsFrameworkElement(type), typeName + " is no FrameworkElement");
            // Both binding flags are given because InitializeComponent may be non-public.
            var initialize = type.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Assert.True(initialize != null, typeName + " has no InitializeComponent");
            // The component URI is found among the strings the IL loads; SingleOrDefault returns
            // null when none contains ";component/" and throws when several do.
            var uri = Strings(initialize).SingleOrDefault(s => s.Contains(";component/"));
            Assert.True(uri != null, typeName + " loads no XAML");
            // For example "/Some.Assembly;component/views/mainview.xaml" splits into
            // "Some.Assembly" and "views/mainview.xaml", and the resource key becomes
            // "views/mainview.baml".
            var parts = uri.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            var baml = Path.ChangeExtension(parts[1], ".baml");
            // The XAML can belong to a different assembly than the view, so resources are read
            // from the assembly the URI names.
            var resources = Resources(Load(parts[0] + ".dll"));
            Assert.True(resources.ContainsKey(baml), baml + " (" + typeName + ") not in " + parts[0] + ".g.resources");
            foreach (var name in bamlHolds)
            {
                Assert.True(Holds(resources[baml], name), baml + " does not hold " + name);
            }
            return type;
        }

        /// <summary>Whether the BAML holds the string (a name, path or type name: BAML writes its length first).</summary>
        private static bool Holds(byte[] baml, string text)
        {
            // The pattern is the one-byte length followed by the UTF-8 text: "View" becomes 04 56
            // 69 65 77. The length byte keeps "View" from matching inside "PasswordView", where
            // the byte before "View" is the letter d.
            var bytes = new[] { (byte)text.Length }.Concat(Encoding.UTF8.GetBytes(text)).ToArray();
            // Every start offset where the whole pattern still fits is tried, so a pattern longer
            // than the BAML returns false at once.
            for (int i = 0; i + bytes.Length <= baml.Length; i++)
            {
                if (baml.Skip(i).Take(bytes.Length).SequenceEqual(bytes))
                {
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, GetTypes throws; the exception's array holds null
                // for those, and the loadable rest is still returned.
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsFrameworkElement(Type type)
        {
            // Compared by full name along the base chain, so no WPF type has to be available to
            // compare against.
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.FullName == "System.Windows.FrameworkElement")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The strings the method's IL loads (ldstr).</summary>
        private static IEnumerable<string> Strings(MethodInfo method)
        {
            // The scan runs over raw bytes, so a match can fall inside another instruction's
            // operand; the token check and the catch below drop most such false hits.
            var il = method.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 4 < il.Length; i++)
            {
                // 0x72 is the ldstr opcode; its four-byte little-endian operand is a string token
                // whose high byte, at i + 4, is 0x70, and the loop bound keeps that index inside
                // the array.
                if (il[i] == 0x72 && il[i + 4] == 0x70)
                {
                    string text = null;
                    try
                    {
                        // ResolveString throws ArgumentException for a token that names no string,
                        // and the catch turns that into a skipped match.
                        text = method.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    }
                    catch (ArgumentException)
                    {
                    }
                    if (text != null)
                    {
                        yield return text;
                    }
                }
            }
        }

        /// <summary>The methods that the view's compiled XAML connects to its elements' events (ldftn in Connect).</summary>
        private static IEnumerable<string> Handlers(Type view)
        {
            // The compiled XAML implements IComponentConnector explicitly, so Connect is found
            // under its interface-qualified non-public name.
            var connect = view.GetMethod("System.Windows.Markup.IComponentConnector.Connect", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(connect != null, view.FullName + " connects nothing");
            var il = connect.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 5 < il.Length; i++)
            {
                // FE 06 is the two-byte ldftn opcode; its token starts at i + 2, and its high byte
                // at i + 5 must be 0x06, the method definition table, so only methods of this
                // module are resolved.
                if (il[i] == 0xFE && il[i + 1] == 0x06 && il[i + 5] == 0x06)
                {
                    yield return connect.Module.ResolveMethod(BitConverter.ToInt32(il, i + 2)).Name;
                }
            }
        }

        private static Dictionary<string, byte[]> Resources(Assembly assembly)
        {
            var result = new Dictionary<string, byte[]>();
            // WPF compiles XAML as BAML into a resource named after the assembly with .g.resources
            // appended; the test fails if it is absent.
            var stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources");
            Assert.True(stream != null, assembly.GetName().Name + " has no .g.resources");
            using (var reader = new ResourceReader(stream))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    // BAML and image entries are read as streams; a value that is not a stream is
                    // stored as an empty array, so its key is still listed.
                    var data = entry.Value as Stream;
                    var bytes = new MemoryStream();
                    data?.CopyTo(bytes);
                    result[(string)entry.Key] = bytes.ToArray();
                }
            }
            return result;
        }

        /// <summary>The assembly of that file name as the parts build it (the output folder of a part that has it).</summary>
        private static Assembly Load(string fileName)
        {
            // The extension is dropped because the cache and the resolve event both work with
            // simple assembly names.
            var assembly = Resolve(Path.GetFileNameWithoutExtension(fileName));
            Assert.True(assembly != null, fileName + " is not built");
            return assembly;
        }

        private static Assembly Resolve(string name)
        {
            // The lock guards the shared cache, since the resolve event can call in while another
            // lookup is running.
            lock (Loaded)
            {
                Assembly assembly;
                if (!Loaded.TryGetValue(name, out assembly))
                {
                    // The first top-level folder with bin/<configuration>/<name>.dll wins; only
                    // when none has it are the reference assemblies tried, except for mscorlib,
                    // whose null result makes the resolve handler fall back to the runtime's own.
                    var file = Directory.GetDirectories(Root).Select(d => Path.Combine(d, "bin", Configuration, name + ".dll")).FirstOrDefault(File.Exists)
                        ?? (name == "mscorlib" ? null : ReferenceAssemblies().Select(d => Path.Combine(d, name + ".dll")).FirstOrDefault(File.Exists));
                    assembly = file == null ? null : Assembly.ReflectionOnlyLoadFrom(file);
                    Loaded[name] = assembly;
                }
                return assembly;
            }
        }

        /// <summary>The WPF assemblies are not in Mono: their reference assemblies (the build's package) serve the lookup.</summary>
        private static IEnumerable<string> ReferenceAssemblies()
        {
            // NUGET_PACKAGES overrides the default package folder in the user profile; Facades
            // holds the contract assemblies that some references point to.
            var packages = Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
            var folder = Path.Combine(packages, "microsoft.netframework.referenceassemblies.net48", "1.0.3", "build", ".NETFramework", "v4.8");
            return new[] { folder, Path.Combine(folder, "Facades") };
        }

        private static string FindRoot()
        {
            var folder = Path.GetDirectoryName(typeof(ScreenStartPathTests).Assembly.Location);
            // Walks up one folder at a time until one holds the solution file; the result is null
            // if none does.
            while (folder != null && !File.Exists(Path.Combine(folder, "Welbetor.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }
    }
}
