namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART
{
    using System;
    using System.IO;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.UI;
    using Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel;
    using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.SELVATRA.Verification.UI;
    using Welbetor.IA.SELVATRA.Verification.UI.Utility;
    using Fdt.Deployment;

    /// <summary>
    /// Verification User interface function.
    /// </summary>
    [DtmUserInterfaceFunction(7201)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.DeviceEditor, IsModal = false)]
    public class VerificationUIFunction : AdvFunctionBaseUI
    {
        /// <summary>
        /// Also published as VFTraceLog.Instance while the function is open.
        /// </summary>
        private VFTraceLog verificationLogger;

        private VerificationUserControlAgent verificationUserControlAgent;

        /// <summary>
        /// Verification user interface function.
        /// </summary>
        public VerificationUIFunction()
            : base()
        {
            // Resolution is hooked up in the constructor, before any dependent type is loaded.
            AssemblyResolve.Resolve();
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The instance.</param>
        /// <param name="progress">Report progress.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="asyncState">An object that contains state information for this request.</param>
        /// <returns>If status is success,return a message.</returns>
        public override System.IAsyncResult BeginInitialize(
           IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
           Fdt.ProgressCallback progress,
           AsyncCallback callback,
           object asyncState)
        {
            var ret = base.BeginInitialize(userInterfaceFunctionComponent, progress, callback, asyncState);
            // Logging starts only after base initialization has begun.
            this.StartLog();
            return ret;
        }

        /// <summary>
        /// Close process.
        /// </summary>
        /// <param name="progress">Report progress.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="asyncState">An object that contains state information for this request.</param>
        /// <returns>If status is success,return a message.</returns>
        public override System.IAsyncResult BeginClose(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var ret = base.BeginClose(progress, callback, asyncState);
            this.StopLog();
            return ret;
        }

        private void StartLog()
        {
            // Any failure while starting the log is swallowed, so a log problem does not stop the
            // function from opening.
            try
            {
                this.verificationLogger = new VFTraceLog();
                VFTraceLog.Instance = this.verificationLogger;
                string logFolder = FilePathUtility.GetVerificationFolderPath();
                // The folder is created when missing before the logger writes to it.
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }

                this.verificationLogger.Start(logFolder, "VYSeriesVerificationTool");
                this.verificationLogger.Write("*****************  Start Verification Tool  **************");
            }
            catch
            {
            }
        }

        private void StopLog()
        {
            // Stop failures are swallowed; if StartLog failed early, the logger may be null here
            // and that exception is swallowed too.
            try
            {
                this.verificationLogger.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets verification user control agent.
        /// </summary>
        public VerificationUserControlAgent VerificationUserControlAgent
        {
            get
            {
                if (null == this.verificationUserControlAgent)
                {
                    // The same object is passed as both data access agent and UI function; view
                    // model and view are built on demand.
                    this.verificationUserControlAgent =  new VerificationUserControlAgent(
                            this,
                            this,
                            () => new VerificationFunctionViewModel(new VerificationWizard()),
                            () => new Views.VerificationFunctionView());
                }

                return this.verificationUserControlAgent;
            }
        }

        /// <summary>
        /// Gets user control agent.
        /// </summary>
        protected override IUserControlAgent UserControlAgent
        {
            get { return this.VerificationUserControlAgent; }
        }

        /// <summary>
        /// Gets a beginClose operation.
        /// </summary>
        protected override IBeginCloseOperation BeginCloseOperation
        {
            get { return this.VerificationUserControlAgent.BeginCloseOperation; }
        }

        /// <summary>
        /// Create dtm request message.
        /// </summary>
        /// <param name="invokeId">An Identifier for a particular message.</param>
        /// <param name="request">An instance of a message from a companion specification.</param>
        /// <returns>Return AdvFuncDtmRequestMessage instance.</returns>
        protected override AdvFuncDtmRequestMessage CreateDtmRequestMessage(Guid invokeId, AdvanceFunctionRequestMessage request)
        {
            return new AdvFuncDtmRequestMessage(invokeId, request);
        }

        /// <summary>
        /// Parse dtm response message.
        /// </summary>
        /// <param name="response">An instance of FDT's built-in message.</param>
        /// <returns>Return AdvanceFunctionResponseMessage instance.</returns>
        protected override AdvanceFunctionResponseMessage ParseDtmResponseMessage(Fdt.Dtm.DtmResponseMessage response)
        {
            // A response of another type makes the as cast yield null, which then throws when
            // Message is read.
            return (response as AdvFuncDtmResponseMessage).Message;
        }
    }
}
