/*
 * Provides the advanced-function UI for the verification tool. A lazily created
 * VerificationUserControlAgent supplies the view, the view model and a shared
 * VerificationFunctionContext. Initialization starts the trace log, initializes that context and
 * gives it a DeviceTypeInfoParser over the DTM UI component. Closing compares the current
 * verification result with the stored one, saves it under a new GUID if they differ, waits up to
 * about ten seconds for that save and then stops the trace log. DtmRequestMessage and
 * DtmResponseMessage traffic is wrapped in the verification tool's own message types.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Model;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.Report;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using FunctionContext = Welbetor.IA.Device.AdvFunc.UI.FunctionContext;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
    /// <summary>
    /// The UI function base for advance function.
    /// </summary>
    public class VerificationToolUIFunctionBase : AdvFunctionBaseUI
    {
        /// <summary>
        /// A static constructor runs once, before the first instance is created or any static
        /// member is used, so AssemblyResolve.Resolve is called before any instance member of this
        /// class runs.
        /// </summary>
        static VerificationToolUIFunctionBase()
        {
            AssemblyResolve.Resolve();
        }

        /// <summary>
        /// Stays null until VerificationUserControlAgent is first read, and is then reused for the
        /// life of this object.
        /// </summary>
        private VerificationUserControlAgent verificationUserControlAgent;

        /// <summary>
        /// The UserControlAgent for advance function ui view.
        /// </summary>
        public VerificationUserControlAgent VerificationUserControlAgent 
        {
            get
            {
                if (verificationUserControlAgent == null)
                {
                    // This object is passed both as the data access agent and as the UI function;
                    // the view model and view are supplied as factories, so neither is built here.
                    verificationUserControlAgent = new VerificationUserControlAgent(this, this, () => {

                        return new VerificationFunctionViewModel(new VerificationWizard());

                    }, () =>
                    {
                        return new Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views.VerificationFunctionView();

                    });
                }
               return verificationUserControlAgent;
            }
        }

        /// <summary>
        /// The base class reaches the agent through this override, so it gets the same instance as
        /// the public property.
        /// </summary>
        protected override IUserControlAgent UserControlAgent
        {
            get { return this.VerificationUserControlAgent; }
        }

        /// <summary>
        /// The operation of close.
        /// </summary>
        protected override IBeginCloseOperation BeginCloseOperation
        {
            // Closing is driven by the agent's close operation, which exists once the agent has
            // been created by this read.
            get { return this.VerificationUserControlAgent.BeginCloseOperation; }
        }

        /// <summary>
        /// It is called when the ui function begining to be initialized.
        /// </summary>
        protected override void DoBeginInitializeOperation()
        {
            // The trace log is started first, so it is already running when the context and
            // providers below are initialized.
            StartTraceLog();

            // The context is initialized before it is given the device info parser, and the parser
            // is built over the UI component this function was loaded with.
            this.VerificationUserControlAgent.VerificationContext.Initialize();

            this.VerificationUserControlAgent.VerificationContext.UIDeviceInfo = new DeviceTypeInfoParser(this.uiFunctionComponent);
            FunctionProvider.Instance.Initialize();

            base.DoBeginInitializeOperation();
        }

        /// <summary>
        /// It is called When the ui function begining to be closed.
        /// </summary>
        protected override void DoBeginCloseOperation()
        {
            // The base close runs first, then the result is checked and saved, and the trace log
            // is stopped last.
            base.DoBeginCloseOperation();

            CheckVerificationResult();
            StopTraceLog();
        }

        /// <summary>
        /// The global TraceLog.Instance is replaced only when it is not already a
        /// VerificationToolTraceLog, so a repeated start reuses the existing logger; any exception
        /// is swallowed, so logging problems never stop initialization.
        /// </summary>
        private void StartTraceLog()
        {
            try
            {
                if (!(TraceLog.Instance is VerificationToolTraceLog))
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

        /// <summary>
        /// Exceptions from Stop are swallowed, so closing always completes.
        /// </summary>
        private void StopTraceLog()
        {
            try
            {
                TraceLog.Instance.Stop();
            }
            catch
            {

            }
        }

        public VerificationFunctionContext VerificationContext
        {
            get { return this.VerificationUserControlAgent.VerificationContext; }
        }

        /// <summary>
        /// Read through the context on every access, so a result object replaced in the context is
        /// picked up.
        /// </summary>
        public VerificationToolResult VerificationResult
        {
            get { return VerificationContext.VerificationResult; }
        }

        private void CheckVerificationResult()
        {
            try
            {
                // OldDBSaveDataGUID is static and first takes the current GUID, so it keeps that
                // value when nothing ends up being saved.
                VerificationFunctionContext.OldDBSaveDataGUID = VerificationResult.SaveDataGUID;

                VerificationResultsAccess resultAccess = null;

                resultAccess = new VerificationResultsAccess(VerificationContext);

                // Every branch and every save callback clears this flag; if no callback ever runs,
                // the wait loop below ends only by its timeout.
                bool isBusy = true;

                // A result equal to a freshly constructed VerificationToolResult is treated as
                // empty, so nothing is loaded or saved.
                if (!VerificationToolResultUtility.IsSameResult(VerificationResult, new VerificationToolResult()))
                {
                    resultAccess.LoadVerificationToolResultFromDataset((rr, verifiResult) =>
                    {
                        if (rr && verifiResult != null)
                        {
                            // A stored result identical to the current one needs no save.
                            if (!VerificationToolResultUtility.IsSameResult(this.VerificationResult, verifiResult))
                            {
                                // A fresh GUID marks the copy about to be saved as distinct from
                                // the one already stored.
                                VerificationResult.SaveDataGUID = Guid.NewGuid();
                                // Without a UI component nothing is saved, but the flag is still
                                // cleared so the wait ends at once.
                                if (this.uiFunctionComponent != null)
                                {
                                    resultAccess.SaveToDataset((result, message) =>
                                    {
                                        if (result)
                                        {
                                            // The static GUID moves to the new value only when the
                                            // save succeeds; after a failed save it keeps the
                                            // earlier GUID.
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
                            // A failed load or a null result is handled as if nothing were stored,
                            // so the current result is saved under a new GUID.
                            VerificationResult.SaveDataGUID = Guid.NewGuid();
                            if (this.uiFunctionComponent != null)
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

                // Each pass pumps pending Windows Forms messages, so callbacks delivered through
                // this thread's message loop can run, and then sleeps 100 ms. The body runs at
                // least once, so the wait takes about 100 ms even when the flag is already false.
                // It stops after roughly 101 passes, about 10 s, if the flag stays set.
                TimeSpan timeout = new TimeSpan(0, 0, 10);
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                } while (stopWatch.Elapsed <= timeout && isBusy);

                stopWatch.Stop();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The invoke id and the request are wrapped together in the tool's own request message
        /// type.
        /// </summary>
        protected override AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return new VerificationToolDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        /// Unwraps the advanced-function response from the verification tool's own message type.
        /// </summary>
        protected override AdvanceFunctionResponseMessage ParseDtmResponseMessage(Fdt.Dtm.DtmResponseMessage response)
        {
            // The response must be a VerificationToolDtmResponseMessage. With any other type the
            // as-cast yields null, and reading Message then throws NullReferenceException.
            return (response as VerificationToolDtmResponseMessage).Message;
        }
    }
    
    /// <summary>
    /// Maps the DTM product name of the loaded UI component to a device type code.
    /// </summary>
    public class DeviceTypeInfoParser : IDeviceTypeInfoParser
    {
        /// <summary>
        /// May be null; in that case GetDeviceInfoFromDTMUI leaves DeviceType unset.
        /// </summary>
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// The first space-separated word of the product name is compared with these constants.
        /// </summary>
        public const string AXG4A = "AXG4A";

        public const string AXG1A = "AXG1A";

        public const string AXG4W = "AXG4W";
        
        /// <summary>
        /// The constructor of class DeviceTypeInfoParser.
        /// </summary>
        /// <param name="functionComponent">UI function component.</param>
        public DeviceTypeInfoParser(IUserInterfaceFunctionComponent functionComponent)
        {
            uiFunctionComponent = functionComponent;
        }

        /// <summary>
        /// This is to get the information of device.
        /// </summary>
        /// <returns>The device type information.</returns>
        public DeviceInfo GetDeviceInfoFromDTMUI()
        {
            // TypeInfo is always created, so callers never receive a null TypeInfo, even when no
            // device type can be read.
            DeviceInfo deviceInfo = new DeviceInfo() { TypeInfo = new DeviceTypeInfo() };

            if (uiFunctionComponent != null)
            {
                Fdt.Dtm.TypeInfo typeInfo = uiFunctionComponent.GetDtmTypeInfo();

                if (typeInfo != null)
                {
                    deviceInfo.TypeInfo.DeviceType = GetDeviceType(typeInfo.ProductName);
                }
            }

            return deviceInfo;
        }

        /// <summary>
        /// Only the first word counts: "AXG4W xyz" gives "AXG4W", which maps to "371B". Any
        /// unmatched word falls to "371A", including the empty string, since "".Split(' ') yields
        /// one empty element.
        /// </summary>
        private string GetDeviceType(string deviceDtmInformation)
        {
            string deviceType = "";

            switch (deviceDtmInformation.Split(' ')[0])
            {
                case AXG4A :
                    deviceType = "371A";
                    break;

                case AXG4W:
                    deviceType = "371B";
                    break;

                case AXG1A:
                    deviceType = "371C";
                    break;

                default:
                    deviceType = "371A";
                    break;
            }

            return deviceType;
        }

        /// <summary>
        /// Every case, the default included, yields "1".
        /// </summary>
        private string GetDeviceRev(string deviceRevInformation)
        {
            string deviceRev = "";

            switch (deviceRevInformation.Split(' ')[0])
            {
                case AXG4A:
                    deviceRev = "1";

                    break;

                case AXG4W:
                    deviceRev = "1";
                    break;

                case AXG1A:
                    deviceRev = "1";
                    break;

                default:
                    deviceRev = "1";
                    break;
            }

            return deviceRev;
        }
    }


    /// <summary>
    /// User control agent .
    /// </summary>
    public class VerificationUserControlAgent : Welbetor.IA.Dtm.Device.AdvFunc.UI.UserControlAgent
    {
        /// <summary>
        /// Created on first read of VerificationContext.
        /// </summary>
        private VerificationFunctionContext verificationContext;
        /// <summary>
        /// Created together with the agent and handed to the context when the context is built.
        /// </summary>
        IDeviceVariableManager variables = new DeviceVariableManager();
        DatasetVariableManager datasetVariables = new DatasetVariableManager();

        public VerificationUserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction, Func<IUserControlViewModel> vmCreator, Func<UserControl> viewCreator)
            : base(uiDataAccessAgent, uiFunction, vmCreator, viewCreator)
        {
        }

        public VerificationFunctionContext VerificationContext
        {
            get
            {
                if (verificationContext == null)
                {
                    verificationContext = new VerificationFunctionContext();
                    // The field is assigned first, so these property reads return the new instance
                    // and do not create another one.
                    this.VerificationContext.DeviceVariables = variables;
                    this.VerificationContext.DatasetVariables = datasetVariables;
                    // The write-protect operation is built over the same context it is stored in.
                    this.VerificationContext.WriteProtect = new Welbetor.IA.VerificationTool.UI.WriteProtect.WriteProtectOperation(verificationContext);
                    this.VerificationContext.VerificationResult = new VerificationToolResult();
                }
                return verificationContext;
            }
        }

        /// <summary>
        /// The function context of base class .
        /// </summary>
        public override FunctionContext Context
        {
            // Code that works through the base FunctionContext and code that uses
            // VerificationContext share one object, and therefore one state.
            get
            {
                return this.VerificationContext;
            }
        }
    }
}
