/*
 * Hosts the verification tool as a non-modal, left-docked DTM user-interface function with id
 * 10006. The base class builds one user control agent lazily and routes the framework's control
 * agent, close operation, context and result through it. Initialization starts the trace log,
 * prepares the context and the shared FunctionProvider, then calls the base. On close, the base
 * runs first. The current result is then compared with the stored dataset and saved under a new
 * GUID if it differs, with a wait of up to 10 seconds, and finally the trace log is stopped.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using Fdt.Datatypes;
using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel;
using Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART
{
    [DtmUserInterfaceFunction(10006)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.ControlDockLeft, IsModal = false)]
    public class VerificationToolUIFunction : VerificationToolUIFunctionBase
    {
        public VerificationToolUIFunction()
        {

        }
    }

    public class VerificationToolUIFunctionBase : AdvFunctionBaseUI
    {
        VerificationUserControlAgent verificationUserControlAgent;

        /// <summary>
        /// Because this static constructor calls Resolve, the assembly-resolve handler is
        /// registered before the first instance of this class or a subclass is built.
        /// </summary>
        static VerificationToolUIFunctionBase()
        {
            global::Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.AssemblyResolve.Resolve();
        }

        public VerificationUserControlAgent VerificationUserControlAgent
        {
            get
            {
                // The agent is created on first access and then reused. This instance serves as
                // both its data-access agent and its UI function. The view model and view are
                // produced later by the factory delegates.
                if (this.verificationUserControlAgent == null)
                {
                    this.verificationUserControlAgent = new VerificationUserControlAgent(this, this,
                        () => { return new VerificationFunctionViewModel(new VerificationWizard()); },
                        () => new VerificationFunctionView()
                        );
                }
                return this.verificationUserControlAgent;
            }
        }
        protected override Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUserControlAgent UserControlAgent
        {
            get { return this.VerificationUserControlAgent; }
        }
        protected override Welbetor.IA.Device.AdvFunc.UI.Model.IBeginCloseOperation BeginCloseOperation
        {
            get { return this.VerificationUserControlAgent.BeginCloseOperation; }
        }

        /// <summary>
        /// The context is initialized before the device info parser is attached. The base
        /// initialization runs last, after the context and FunctionProvider are ready.
        /// </summary>
        protected override void DoBeginInitializeOperation()
        {
            this.StartTraceLog();
            this.VerificationUserControlAgent.VerificationContext.Initialize();
            this.VerificationUserControlAgent.VerificationContext.UIDeviceInfo = new DeviceTypeInfoParser( uiFunctionComponent);
            global::Welbetor.IA.VerificationTool.UI.FunctionProvider.Instance.Initialize();
            base.DoBeginInitializeOperation();
        }

        protected override void DoBeginCloseOperation()
        {
            // The base close step runs before the result is checked and saved, and the trace log
            // is stopped only after saving has finished or timed out.
            base.DoBeginCloseOperation();

            this.CheckVerificationResult();
            this.StopTraceLog();
        }

        private void StartTraceLog()
        {
            try
            {
                // An existing VerificationToolTraceLog is reused; any other logger is replaced.
                // Exceptions are swallowed, so logging problems never stop initialization.
                if (TraceLog.Instance is VerificationToolTraceLog == false)
                {
                    TraceLog.Instance = new VerificationToolTraceLog();
                }

                TraceLog.Instance.Start("VerificationTool");
                TraceLog.Instance.Write("*****************  Start VerificationTool  **************");
            }
            catch
            {
            }
        }

        private void StopTraceLog()
        {
            try
            {
                if (TraceLog.Instance != null)
                    TraceLog.Instance.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reading this, or VerificationResult below, creates the agent and its context on first
        /// use.
        /// </summary>
        public VerificationFunctionContext VerificationContext
        {
            get { return this.VerificationUserControlAgent.VerificationContext; }
        }

        public VerificationToolResult VerificationResult
        {
            get { return this.VerificationContext.VerificationResult; }
        }

        private void CheckVerificationResult()
        {
            try
            {
                // The static OldDBSaveDataGUID records the GUID of the result currently held, and
                // it is updated again only after a successful save.
                VerificationFunctionContext.OldDBSaveDataGUID = VerificationResult.SaveDataGUID;

                VerificationResultsAccess resultAccess = null;
                resultAccess = new VerificationResultsAccess(VerificationContext);

                bool isBusy = true;
                // A result equal to a freshly constructed CAVerificationToolResult counts as
                // having nothing to store, so no load or save happens and the wait below ends
                // after one pass.
                if (!VerificationToolResultUtility.IsSameResult(VerificationResult, new CAVerificationToolResult()))
                {
                    resultAccess.LoadVerificationToolResultFromDataset((rr, verifiResult) =>
                    {
                        // When the stored result loads, a save happens only if it differs from the
                        // current one. The new GUID marks the saved copy as a distinct record.
                        if (rr && verifiResult != null)
                        {
                            if (!VerificationToolResultUtility.IsSameResult(this.VerificationResult, verifiResult))
                            {
                                this.VerificationResult.SaveDataGUID = Guid.NewGuid();
                                if (uiFunctionComponent != null)
                                {
                                    resultAccess.SaveToDataset((result, message) =>
                                    {
                                        if (result)
                                        {
                                            VerificationFunctionContext.OldDBSaveDataGUID = VerificationResult.SaveDataGUID;
                                        }

                                        isBusy = false;
                                    });
                                }
                                else
                                {
                                    isBusy = false;
                                }
                            }
                            else
                            {
                                isBusy = false;
                            }
                        }
                        else
                        {
                            VerificationResult.SaveDataGUID = Guid.NewGuid();
                            if (uiFunctionComponent != null)
                            {
                                resultAccess.SaveToDataset((result, message) =>
                                {
                                    if (result)
                                    {
                                        VerificationFunctionContext.OldDBSaveDataGUID = VerificationResult.SaveDataGUID;
                                    }
                                    isBusy = false;
                                });
                            }
                            else
                            {
                                isBusy = false;
                            }
                        }
                    });
                }
                else
                {
                    isBusy = false;
                }

                // The loop pumps Windows Forms messages every 100 ms so the asynchronous load and
                // save callbacks can run. It stops when a callback clears isBusy or after 10
                // seconds. A save that never calls back ends the loop after about 100 passes. The
                // loop body always runs once, so closing waits at least about 100 ms.
                TimeSpan ts = new TimeSpan(0, 0, 10);
                Stopwatch sw = new Stopwatch();
                sw.Start();
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(100);

                } while (sw.Elapsed <= ts && isBusy == true);
                sw.Stop();
            }
            catch
            { }
        }

        protected override AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId, Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionRequestMessage request)
        {
            // The invoke id and framework request are wrapped in the verification tool's own DTM
            // message type.
            return new VerificationToolDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        /// Unwraps the advanced-function response from the verification tool's own message type.
        /// </summary>
        protected override Welbetor.IA.AdvanceFunction.UI.DataTypes.AdvanceFunctionResponseMessage ParseDtmResponseMessage(Fdt.Dtm.DtmResponseMessage response)
        {
            return (response as VerificationToolDtmResponseMessage).Message;
        }
    }
}
