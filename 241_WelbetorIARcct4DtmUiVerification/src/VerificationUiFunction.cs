/*
 * Implements a non-modal DTM user-interface function for verification that hosts a WPF view and
 * shows progress windows driven by device events. BeginInitialize stores the host component and,
 * inside a DtmOperation, subscribes to DTM-specific events. CreateControl then builds the view,
 * its wizard view model and a shared VerificationFunctionContext, and initializes the view model
 * when the view first loads. Progress messages arriving as events open, update and close a frame
 * progress window held in the progress field. BeginClose runs on the host's operation queue, may
 * wait for pending work, then calls Dispose, which unsubscribes and closes any open progress
 * window.
 */
using System;
using System.Windows.Threading;
using System.Threading;
using System.Windows;

using System.Globalization;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Functions;
using Fdt.Deployment;
using Fdt;
using Fdt.Dtm;

using Fdt.Dtm.Ui;
using Fdt.Frame.Ui;



namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    [DtmUserInterfaceFunction(7007)]
    [DtmUserInterfaceFunctionControl(UiControlType.Avalon, IsModal = false)]
    public class VerificationUiFunction : IUserInterfaceFunction, IDisposable
    {
        /// <summary>
        /// Calling Resolve triggers AssemblyResolve's static constructor before any other work, so
        /// later failed assembly loads can fall back to this assembly's folder.
        /// </summary>
        public VerificationUiFunction()
        {
            // Add the Assembly Resolve Mechanism
            AssemblyResolve.Resolve();
        }


        #region IUserInterfaceFunctionComponent

        /// <summary>
        /// BeginClose reads this flag to decide whether to wait before disposing; when it is false,
        /// closing disposes at once.
        /// </summary>
        private bool isActionExecutionInProgress;
        private IUserInterfaceFunctionComponent uiFunctionComponent;
        /// <summary>
        /// The open progress window, or null when none is shown; OnDtmSpecificEventOccured creates
        /// and clears it, and Dispose closes any that remains.
        /// </summary>
        private IProgressUi progress;
        /// <summary>
        /// One ProgressInfo is reused for every progress update rather than a new one being
        /// allocated each time.
        /// </summary>
        private ProgressInfo progInfo = new ProgressInfo();
        /// <summary>
        /// A wait handle created fresh in BeginClose, which then waits on it for at most 50
        /// seconds.
        /// </summary>
        private AutoResetEvent notifyComplete;
        /// <summary>
        /// Set when a close begins while an action is marked as in progress.
        /// </summary>
        private bool isClosing;


        private VerificationFunctionWizard viewModelNew;
        private Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.VerificationFunctionView viewNew;

        /// <summary>
        /// GetFunctionContext creates this lazily; CreateControl and the view model's Initialize
        /// call share the same instance.
        /// </summary>
        private VerificationFunctionContext functionContext;

        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The wait and the disposal run inside a DtmOperation started on the host's operation
            // component, so the caller gets an IAsyncResult at once and completes it with
            // EndClose.
            var ar = new DtmOperation("BeginClose",
                context =>
                {
                    if(this.isActionExecutionInProgress)
                    {
                        // Sure wait until all pending operations are completed
                        this.isClosing = true;
                        this.notifyComplete = new AutoResetEvent(false);
                        // Blocks for up to 50000 ms; the return value is ignored, so after a
                        // timeout disposal goes ahead anyway.
                        this.notifyComplete.WaitOne(50000);
                    }

                    this.Dispose();
                }, callback, asyncState);

            this.uiFunctionComponent.DtmOperation.Start(ar);

            return ar;
        }
        /// <summary>
        /// Requires BeginInitialize to have stored uiFunctionComponent, because that field is
        /// dereferenced first. Unsubscribing stops further device events from reaching this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;

            if (this.progress != null)
            {
                // Pushes the window to 100 percent before disposing it, then clears the field so a
                // second Dispose skips this block.
                this.progress.UpdateProgress(new ProgressInfo(100));
                ((IDisposable)this.progress).Dispose();
                this.progress = null;
            }
        }

        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Stored before the operation starts because the lambda below, Dispose and
            // CreateControl all read this field.
            this.uiFunctionComponent = userInterfaceFunctionComponent;

            var ar = new DtmOperation("BeginInitialize",
                (context) =>
                {
                    // The subscription is made inside the operation, so events are handled only
                    // once the host has run it; EndInitialize completes the pair.
                    this.uiFunctionComponent.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;
                }
            , callback, asyncState);

            this.uiFunctionComponent.DtmOperation.Start(ar);

            return ar;
        }

        /// <summary>
        /// Handles a batch of device event messages in list order; null or empty batches are
        /// ignored.
        /// </summary>
        private void OnDtmSpecificEventOccured(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            if (eventMessages != null)
            {
                if (eventMessages.Count > 0)
                {
                    eventMessages.ForEach(eventMessage =>
                    {
                        var tchEvent = eventMessage as Welbetor.IA.Rcct.Dtm.Message.EventMessage.TuCHEnableEventMessage;
                        // A touch-enable event that carries error information is skipped. The
                        // return leaves only this message's lambda, so later messages are still
                        // handled.
                        if (tchEvent != null && tchEvent.ErrorInformation != null)
                        {
                            return;
                        }

                        var msg = eventMessage as Welbetor.IA.Rcct.Dtm.Message.EventMessage.ProgressUpdateEventMessage;
                        if (msg != null)
                        {
                            // The first progress message opens the window with its text only, and
                            // its percentage is not applied. A message with null text opens
                            // nothing, so the next message tries again.
                            if (progress == null)
                            {
                                if (msg.Message != null)
                                {
                                    progress = uiFunctionComponent.FrameUi.ShowProgress(msg.Message, null);
                                }
                            }
                            else
                            {
                                progInfo.PercentComplete = msg.Percentage;
                                progInfo.Message = msg.Message;
                                progress.UpdateProgress(progInfo);

                                // For updates (Start, 0), (Step, 40), (Done, 100), the first opens
                                // the window, the second shows 40 percent, and the third shows 100
                                // and closes it. Because progress is then null, a later message
                                // opens a new window.
                                if (progInfo.PercentComplete == 100)
                                {
                                    ((IDisposable)progress).Dispose();
                                    progress = null;
                                }
                            }
                        }
                    });
                }
            }
        }

        public void ControlLoaded()
        {

        }
        public object CreateControl()
        {
            // Each call builds a new view and view model but reuses the one function context,
            // overwriting its fields with this view's values.
            this.viewNew = new Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.VerificationFunctionView();
            this.viewModelNew = new Welbetor.IA.Rcct4.Dtm.Ui.Verification2.VerificationFunctionWizard(new Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.VerificationWizard());
            var ctx = GetFunctionContext();
            // Both cultures are captured from the thread that calls CreateControl.
            ctx.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            ctx.CurrentUICulture = CultureInfo.CurrentUICulture;
            ctx.FrameUi = uiFunctionComponent.FrameUi;
            ctx.UiFunctionComponent = uiFunctionComponent;
            ctx.Dispatcher = viewNew.Dispatcher;
            ctx.DisplayVisual = viewNew;

            // Captured by the Loaded handler. WPF can raise Loaded more than once, for example
            // when the view is removed from the visual tree and added again, and this flag keeps
            // Initialize to one call per created view.
            bool isInitialized = false;

            viewNew.Loaded += (s, e) =>
            {
                if (!isInitialized)
                {
                    viewModelNew.Initialize(GetFunctionContext());
                    isInitialized = true;
                }
            };
            // Binds the view to the wizard before returning it to the host; Initialize runs later,
            // on Loaded.
            viewNew.DataContext = viewModelNew;
            return viewNew;
        }

        /// <summary>
        /// Returns the single context for this instance, creating it on the first call.
        /// </summary>
        private VerificationFunctionContext GetFunctionContext()
        {
            if (this.functionContext == null)
            {
                this.functionContext = new VerificationFunctionContext();
            }

            return this.functionContext;
        }

        #endregion


        public string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Finishes the asynchronous close started by BeginClose, using the result that BeginClose
        /// returned.
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        public void InvokeCustomAction(int actionId)
        {
        }
        public void InvokeStandardAction(StandardActionId action)
        {
        }

        /// <summary>
        /// Always reports online mode, whatever the state of the device or host.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Online;
            }
        }

        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
    }


    /// <summary>
    /// Registers, once per application domain, a fallback that loads unresolved assemblies from the
    /// folder that holds this assembly.
    /// </summary>
    public class AssemblyResolve
    {

        #region Constructors

        /// <summary>
        /// Static Constructor, This is call before any constructors
        /// in this assembly called. We register the eventhandler here our self.
        /// </summary>
        static AssemblyResolve()
        {
            if (AppDomain.CurrentDomain != null)
            {
                AppDomain.CurrentDomain.AssemblyResolve +=
                    new ResolveEventHandler(AssemblyResolve.DependentResolveEventHandler);
            }
        }

        #endregion

        #region MethodOverload : Resolve

        /// <summary>
        /// Intention of this method is to enforce the caller to access static constructor, 
        /// which is invoked only once before any type references.
        /// </summary>
        public static void Resolve()
        {
        }

        #endregion

        #region EventHandler : DependentResolveEventHandler

        /// <summary>
        /// The runtime calls this when normal binding fails; returning null reports that this
        /// handler found nothing.
        /// </summary>
        public static System.Reflection.Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // For a name such as "Foo.Bar, Culture=neutral", the text before the first comma,
            // "Foo.Bar", becomes Foo.Bar.dll in the executing assembly's folder. A name with no
            // comma makes Substring throw, and the catch turns that into a null result.
            System.Reflection.Assembly assembly = null;

            //
            // We need to fail gracefully on any exception during resolution.
            //
            try
            {
                //
                // The simple name of the assembly to load.
                //
                string sAssemblyFileName = args.Name.Substring(0, args.Name.IndexOf(","));

                //
                // Ensure the requested name starts with the simple name.
                //
                if (args.Name.StartsWith(sAssemblyFileName, StringComparison.OrdinalIgnoreCase))
                {
                    //
                    // Get the name of the Filename and add the .dll extension.
                    //
                    string sFile = string.Format("{0}.dll", sAssemblyFileName);
                    //
                    // Use the directory of the executing assembly.
                    //
                    string sAssemblyDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    //
                    // Form the full file path.
                    //
                    string sFullFileName = System.IO.Path.Combine(sAssemblyDir, sFile);
                    //
                    // Ensure, there is a file with that name.
                    //
                    if (System.IO.File.Exists(sFullFileName) == true)
                    {
                        //
                        // Yes, so load the module from the file.
                        //
                        assembly = System.Reflection.Assembly.LoadFrom(sFullFileName);
                    }
                }
            }
            catch
            {
                //
                // No need to take any steps, since we could not resolve.
                //
            }

            // Null when the file is absent or when any step threw.
            return assembly;
        }

        #endregion

    }
}
