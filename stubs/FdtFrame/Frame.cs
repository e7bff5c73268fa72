// Stand-in for the FDT frame: the part of the frame that starts a device DTM. It reads the DTM's device types from the
// DTM configuration (part 004), creates the DTM's device model (part 103) for one of them, hosts it in the Common
// Components stand-in with a dataset, an audit trail and a HART channel to the field device stand-in, goes online
// and opens user interfaces whose messages it sends to the device model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using DeviceDtm.Dtm.Configuration;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;

namespace FdtFrame
{
    public class Frame
    {
        public readonly DtmConfiguration Configuration = new DtmConfiguration();
        public readonly FieldDevice.Device Device;
        public readonly IDtmDataset Dataset;
        public readonly FrameAuditTrail AuditTrail = new FrameAuditTrail();
        public DtmComponentHost Host { get; private set; }
        /// <summary>The frame's user-interface services that a new DTM instance gets (none unless a job sets them).</summary>
        public Fdt.Frame.Ui.IFrameUi Ui { get; set; }
        public TypeConfiguration DeviceType { get; private set; }

        public Frame(string deviceTypeName, FieldDevice.Device device = null, IDtmDataset dataset = null)
        {
            DeviceType = Configuration.GetDeviceTypes(null).First(t => t.Identity.Name == deviceTypeName || t.Identity.Id.ToString() == deviceTypeName);
            Device = device ?? DemoDevice.Create(DeviceType);
            Dataset = dataset ?? new DtmDataset();
            DemoDevice.LoadDd(DeviceType);
        }

        /// <summary>Creates the DTM instance (the device model proxy of part 103) on the dataset, new or opened, for the frame's user, if given.</summary>
        public void Start(DatasetState datasetState, UserInfo userInfo = null)
        {
            var types = Configuration.GetDeviceTypes(null).ToDictionary(t => t.Identity.Id, t => (ITypeConfiguration)t);
            Host = new DtmComponentHost(Guid.NewGuid(), DeviceType.Identity.Name, userInfo, types, DeviceType.Identity.Id,
                new DtmLogger(TextWriter.Null, false), Ui, new ParentCommunicationChannel(Device), Dataset)
            { AuditTrail = AuditTrail };
            Host.Initialize(new DeviceDtm.Dtm.DeviceModel(), datasetState, null, null);
        }

        /// <summary>The device model (part 103's YDeviceModel) that the DTM's device model proxy created.</summary>
        public DeviceDtm.Dtm.YDeviceModel Model
        {
            get { return (DeviceDtm.Dtm.YDeviceModel)typeof(Fdt.Dtm.Infrastructure.DeviceModelProxy).GetField("_DeviceModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Host.DeviceModel); }
        }

        /// <summary>The device model's communication controller (part 103's YCommunicationController).</summary>
        public Fdt.Dtm.Infrastructure.CommunicationController Controller
        {
            get { return (Fdt.Dtm.Infrastructure.CommunicationController)Model.CommunicationController; }
        }

        /// <summary>
        /// Calls the handler that YDeviceModel.ProcessUiMessage hands a message to, or the controller method that the
        /// handler calls. The frame plays the host below that dispatcher: it names ShowMessageBoxRequestMessage, whose
        /// WPF field does not load under Mono. The handlers are internal to the DTM assembly, hence the reflection.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == name
                && m.GetParameters().Length == args.Length
                && m.GetParameters().Zip(args, (p, a) => a == null || (p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType).IsInstanceOfType(a)).All(ok => ok));
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Lets the device model's dispatcher (YDeviceModel.ProcessUiMessage) run under Mono, as the advanced functions
        /// need it: the function adaptor's device data access (YDeviceDataAccess) hands its requests to the device model
        /// (BeginProcessMessages), whose dispatcher names ShowMessageBoxRequestMessage, whose fields are of the WPF enums
        /// MessageBoxButton and MessageBoxImage (PresentationFramework, which Mono lacks); the user interface functions'
        /// base (part 178's AdvFunctionBaseUI) and the frame's user-interface services (FrameDialogs) return
        /// MessageBoxResult. Where PresentationFramework is missing, those three enums are served from an assembly made
        /// at run time (for every frame, so that a job's result does not hang on whether an earlier job of the same
        /// process served them). The same assembly serves the message box that the wizard pages' data table reader
        /// (068's SerializationHelper) names for a table it cannot read: the frame's user sees the message (standard
        /// error) and answers OK. It also serves Application.Current, whose dispatcher the concentration screens' view
        /// models (part 028) hand the answers to (RunDispatcher).
        /// </summary>
        static Frame()
        {
            ServeMessageBoxEnums();
        }

        public static void ServeMessageBoxEnums()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveMessageBoxEnums;
            AppDomain.CurrentDomain.AssemblyResolve += ResolveMessageBoxEnums;
        }

        private static readonly Lazy<Assembly> MessageBoxEnums = new Lazy<Assembly>(() =>
        {
            var assembly = System.Reflection.Emit.AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), System.Reflection.Emit.AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule("PresentationFramework");
            var button = module.DefineEnum("System.Windows.MessageBoxButton", TypeAttributes.Public, typeof(int));
            foreach (var v in new[] { Tuple.Create("OK", 0), Tuple.Create("OKCancel", 1), Tuple.Create("YesNoCancel", 3), Tuple.Create("YesNo", 4) })
                button.DefineLiteral(v.Item1, v.Item2);
            button.CreateType();
            var image = module.DefineEnum("System.Windows.MessageBoxImage", TypeAttributes.Public, typeof(int));
            foreach (var v in new[] { Tuple.Create("None", 0), Tuple.Create("Hand", 16), Tuple.Create("Question", 32), Tuple.Create("Exclamation", 48), Tuple.Create("Asterisk", 64) })
                image.DefineLiteral(v.Item1, v.Item2);
            image.CreateType();
            var result = module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int));
            foreach (var v in new[] { Tuple.Create("None", 0), Tuple.Create("OK", 1), Tuple.Create("Cancel", 2), Tuple.Create("Yes", 6), Tuple.Create("No", 7) })
                result.DefineLiteral(v.Item1, v.Item2);
            var resultType = result.CreateType();
            var box = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var il = box.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, resultType, new[] { typeof(string) }).GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(Console).GetProperty("Error").GetGetMethod());
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Callvirt, typeof(TextWriter).GetMethod("WriteLine", new[] { typeof(string) }));
            il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_1);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            box.CreateType();
            // Application.Current, created on first use on the frame's thread: its Dispatcher (WindowsBase) is that thread's,
            // which Frame.RunDispatcher works off.
            var app = module.DefineType("System.Windows.Application", TypeAttributes.Public, typeof(System.Windows.Threading.DispatcherObject));
            var current = app.DefineField("current", app, FieldAttributes.Private | FieldAttributes.Static);
            var ctor = app.DefineDefaultConstructor(MethodAttributes.Public);
            var get = app.DefineMethod("get_Current", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, app, Type.EmptyTypes);
            il = get.GetILGenerator();
            var created = il.DefineLabel();
            il.Emit(System.Reflection.Emit.OpCodes.Ldsfld, current);
            il.Emit(System.Reflection.Emit.OpCodes.Brtrue_S, created);
            il.Emit(System.Reflection.Emit.OpCodes.Newobj, ctor);
            il.Emit(System.Reflection.Emit.OpCodes.Stsfld, current);
            il.MarkLabel(created);
            il.Emit(System.Reflection.Emit.OpCodes.Ldsfld, current);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            app.DefineProperty("Current", PropertyAttributes.None, app, Type.EmptyTypes).SetGetMethod(get);
            app.CreateType();
            return assembly;
        });

        private static Assembly ResolveMessageBoxEnums(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            return name == "PresentationFramework" ? MessageBoxEnums.Value : name == "PresentationCore" ? FrameWpfCore.Assembly.Value : null;
        }

        /// <summary>
        /// Works off the operations that a view model queued on the dispatcher of Application.Current (the frame's
        /// thread), as WPF's message loop does. Mono's Dispatcher.Invoke queues its operation and runs a nested frame that
        /// nothing ends (then throws NotImplementedException): the frame ends the frames once the queue is worked off.
        /// The answers come from the device model's operations on the thread pool: the frame works until the screen shows
        /// what the job waits for (at most 30 s).
        /// </summary>
        public static void RunDispatcher(Func<bool> done)
        {
            var end = DateTime.UtcNow.AddSeconds(30);
            using (WakeDispatcher())
            {
                do
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action(System.Windows.Threading.Dispatcher.ExitAllFrames));
                    System.Windows.Threading.Dispatcher.PushFrame(new System.Windows.Threading.DispatcherFrame());
                }
                while (!done() && DateTime.UtcNow < end);
            }
        }

        private static readonly Lazy<HarmonyLib.Harmony> DispatcherInvoke = new Lazy<HarmonyLib.Harmony>(() =>
        {
            var harmony = new HarmonyLib.Harmony("FdtFrame.Dispatcher");
            harmony.Patch(typeof(System.Windows.Threading.Dispatcher).GetMethod("Invoke", new[] { typeof(System.Windows.Threading.DispatcherPriority), typeof(Delegate) }),
                new HarmonyLib.HarmonyMethod(typeof(Frame).GetMethod("Invoke", BindingFlags.NonPublic | BindingFlags.Static)));
            return harmony;
        });

        /// <summary>
        /// Makes the calling thread the screen's UI thread: Application.Current is created anew where an earlier job
        /// created it on another thread, so that its dispatcher is the one RunDispatcher works off. Mono's
        /// Dispatcher.Invoke(priority, method) never returns (see RunDispatcher): after its nested frame it throws, and
        /// from another thread its frame runs on that thread's own dispatcher, which nothing ends. The frame gives it
        /// WPF's behaviour: on the dispatcher's thread the method runs at once; from another thread (the device model's
        /// answers on the thread pool) it is queued on the dispatcher and the caller waits until the dispatcher's thread
        /// (RunDispatcher) has run it; the method's result is returned, its exception thrown to the caller.
        /// </summary>
        public static void ServeDispatcher()
        {
            var application = typeof(System.Windows.Application);
            if (!((System.Windows.Threading.DispatcherObject)application.GetProperty("Current").GetValue(null)).CheckAccess())
            {
                application.GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(application));
            }
            DispatcherInvoke.Value.GetType();
        }

        private static bool Invoke(System.Windows.Threading.Dispatcher __instance, System.Windows.Threading.DispatcherPriority priority, Delegate method, ref object __result)
        {
            object result = null;
            Exception fault = null;
            using (var done = new System.Threading.ManualResetEventSlim())
            {
                Action run = () =>
                {
                    try { result = method.DynamicInvoke(); }
                    catch (Exception e) { fault = e is TargetInvocationException ? e.InnerException : e; }
                    done.Set();
                };
                if (__instance.CheckAccess())
                    run();
                else
                    __instance.BeginInvoke(priority, run);
                done.Wait();
            }
            if (fault != null)
                ExceptionDispatchInfo.Capture(fault).Throw();
            __result = result;
            return false;
        }

        /// <summary>
        /// Nor does Mono's dispatcher wake when another thread ends a frame (part 214's ThreadUtility.DoEvents ends its
        /// frame from the thread pool once a message box is answered), as WPF's does: until disposed, the frame wakes the
        /// dispatcher of the calling thread every 10 ms. Mono's dispatcher also keeps a bit a priority for the queues
        /// that hold work and sets and clears it under that priority's lock alone, so that a post from another thread
        /// can lose the bit of another priority: its work would wait for the next post of that priority, or for ever.
        /// Each wake sets again the bits of the queues that hold work.
        /// </summary>
        public static IDisposable WakeDispatcher()
        {
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            var type = typeof(System.Windows.Threading.Dispatcher);
            var bits = type.GetField("queue_bits", BindingFlags.NonPublic | BindingFlags.Instance);
            var queues = (Array)type.GetField("priority_queues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dispatcher);
            var wait = (System.Threading.EventWaitHandle)type.GetField("wait", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dispatcher);
            var count = queues.GetType().GetElementType().GetProperty("Count");
            return new System.Threading.Timer(state =>
            {
                int queued = 0;
                for (int priority = 0; priority < queues.Length; priority++)
                {
                    var queue = queues.GetValue(priority);
                    queued |= queue != null && (int)count.GetValue(queue) > 0 ? 1 << priority : 0;
                }
                int set = (int)bits.GetValue(dispatcher);
                if ((set & queued) != queued)
                {
                    bits.SetValue(dispatcher, set | queued);
                }
                wait.Set();
            }, null, 10, 10);
        }

        /// <summary>Allows communication and connects the device model to the device (the parent channel) at once.</summary>
        public void GoOnline()
        {
            Host.StartCommunication(ConnectMode.Offline);
            Controller.Connect(true);
        }

        public void Stop()
        {
            Host.StopCommunication();
            Host.Release(false);
        }

        /// <summary>
        /// Opens a function of the DTM's function menu: the frame offers only the functions of the FunctionInfo that the
        /// device model published (IDtmFunctions.SetFunctions), groups included, and refuses any other.
        /// </summary>
        public UserInterfaceFunctionComponent Open(int functionId, FrameUi ui)
        {
            if (!Offers(Host.FunctionInfo == null ? null : Host.FunctionInfo.FunctionItems, functionId))
            {
                throw new InvalidOperationException(string.Format("{0} offers no function {1}", DeviceType.Identity.Name, functionId));
            }
            return Host.OpenUserInterface(ui, functionId);
        }

        private static bool Offers(IEnumerable<FunctionItem> items, int functionId)
        {
            return (items ?? Enumerable.Empty<FunctionItem>()).Any(i => (i as ExecutableFunction)?.FunctionId == functionId || i is FunctionGroup && Offers(((FunctionGroup)i).FunctionItems, functionId));
        }

        /// <summary>Opens the user interface that the DTM asks the frame for (FrameUi.BeginOpenDtmUiModal), outside its function menu.</summary>
        public UserInterfaceFunctionComponent OpenDialog(int functionId, FrameUi ui)
        {
            return Host.OpenUserInterface(ui, functionId);
        }

        /// <summary>
        /// Plays the device revision dialog (part 111) that a new instance opens on its first data access, picking the
        /// default revision of FunctionInfo.xml (as the job "revision" does).
        /// </summary>
        public void SelectDefaultRevision()
        {
            var dialog = OpenDialog(DeviceDtm.Dtm.KnownFunctions.WpfDeviceRevisionSelectionFunction.Id, new FrameUi());
            var customInfo = Send<DeviceDtm.Dtm.Messages.GetCustomInfoResponseMessage>(dialog, new DeviceDtm.Dtm.Messages.GetCustomInfoRequestMessage()).CustomInfo;
            customInfo.DevRevSwitch.SelectedDevRev = customInfo.DevRevSwitch.DefaultDevRev;
            Send<DeviceDtm.Dtm.Messages.SetCustomInfoResponseMessage>(dialog, new DeviceDtm.Dtm.Messages.SetCustomInfoRequestMessage(customInfo));
            Host.CloseUserInterface(dialog);
        }

        /// <summary>
        /// Opens the user interface of an advanced function that the device type's AFP.config names: the device model
        /// registers the function's DTM function (YDtmFunctionsManager.RegisterFunction) under the invoke id of the
        /// user interface, where its dispatcher finds it for advanced-function messages.
        /// </summary>
        public Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction OpenFunction(int functionId, out Guid invokeId)
        {
            UserInterfaceFunctionComponent ui;
            var function = OpenFunction(functionId, out ui);
            invokeId = ui.InvokeId;
            return function;
        }

        /// <summary>Opens the function's user interface as OpenFunction(int, out Guid) does and gives it, to be closed with Host.CloseUserInterface.</summary>
        public Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction OpenFunction(int functionId, out UserInterfaceFunctionComponent ui)
        {
            ui = Open(functionId, new FrameUi());
            return (Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction)Call(Model.DtmFunctionsManager, "GetFunction", ui.InvokeId);
        }

        /// <summary>
        /// Starts a new DTM instance, goes online and opens the function's user interface, which registers its DTM
        /// function under the invoke id. Close it with CloseFunction: communication stops only when no online function
        /// runs.
        /// </summary>
        public Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction OpenOnlineFunction(int functionId, out UserInterfaceFunctionComponent ui)
        {
            Start(DatasetState.DatasetCreate);
            GoOnline();
            return OpenFunction(functionId, out ui);
        }

        /// <summary>Closes the function's user interface, then stops communication and releases the DTM instance.</summary>
        public void CloseFunction(UserInterfaceFunctionComponent ui)
        {
            Host.CloseUserInterface(ui);
            Stop();
        }

        /// <summary>Hands a request to the DTM function as YDeviceModel.ProcessUiMessage does (BeginSendMessages) and returns the answer.</summary>
        public static DtmResponseMessage SendToFunction(Welbetor.IA.Dtm.AdvanceFunction.Interface.IYDtmFunction function, DtmRequestMessage request)
        {
            var responses = function.EndSendMessages(function.BeginSendMessages(new FdtList<DtmRequestMessage> { request }, null, null, null));
            return responses == null || responses.Count == 0 ? null : responses[0];
        }

        public static T Send<T>(UserInterfaceFunctionComponent component, DtmRequestMessage request) where T : DtmResponseMessage
        {
            var messaging = component.DtmUiMessaging;
            var responses = messaging.EndSendMessages(messaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null, null, null));
            var response = responses.Single();
            if (response is T)
            {
                return (T)response;
            }
            throw new InvalidOperationException(string.Format("{0} answered with {1}", request.GetType().Name, response.GetType().Name));
        }
    }

    /// <summary>A user interface function of the frame that has no window: it keeps the events the DTM raises to it.</summary>
    public class FrameUi : IUserInterfaceFunction
    {
        public readonly List<DtmEventMessage> Events = new List<DtmEventMessage>();
        public string DtmSystemGuiLabel { get; set; }
        public UiOperationMode OperationMode => default(UiOperationMode);

        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent component, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            component.DtmUiMessaging.DtmSpecificEventOccured += events => { lock (Events) Events.AddRange(events); };
            return null;
        }

        public void EndInitialize(IAsyncResult asyncResult) { }
        public object CreateControl() => new object();
        public void ControlLoaded() { }
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public void EndClose(IAsyncResult asyncResult) { }
        public void InvokeStandardAction(StandardActionId action) { }
        public void InvokeCustomAction(int actionId) { }
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation) { }
    }
}
