using System;

using Fdt;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract;


using Fdt.Datatypes;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;
using Fdt.Frame.Ui;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Forwards every IUserInterfaceFunction member to adaptedFunction, which a derived constructor
    /// must set; until then every forwarded member throws NullReferenceException.
    /// </summary>
    public class BaseUiFunction : IUserInterfaceFunction, IDisposable
    {
        /// <summary>
        /// Owned by this instance. Dispose releases it when it implements IDisposable, so it must
        /// not be shared with another owner.
        /// </summary>
        protected IUserInterfaceFunction adaptedFunction = null;

        #region Implementation of IDisposable

        /// <summary>
        /// Calling Dispose twice passes both calls through to the adapted function, so repeat calls
        /// are only harmless if that function tolerates them.
        /// </summary>
        public void Dispose()
        {
            // The adapted function may not implement IDisposable; the type test skips disposal
            // instead of failing on the cast.
            if (this.adaptedFunction is IDisposable)
            {
                (this.adaptedFunction as IDisposable).Dispose();
            }
        }

        #endregion

        #region Implementation of IUserInterfaceFunction

        /// <summary>
        /// Begins the operation that closes the user interface.
        /// </summary>
        /// <param name="progress">
        /// The callback used to forward progress updates to the DTM User Interface. 
        /// Can be null, meaning that the callback which was passed as part of the initialization should be used.
        /// </param>
        /// <param name="callback">The callback of the caller.</param>
        /// <param name="asyncState">An object representing additional state of the caller (can be null).</param>
        /// <returns>The result of the operation that closes the user interface.</returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Progress, callback and state go through unchanged, so the caller's EndClose receives
            // the adapted function's own IAsyncResult.
            return this.adaptedFunction.BeginClose(progress, callback, asyncState);
        }

        /// <summary>
        /// Begins the initialization of the function. It creates and initializes the user interface.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">The init struct for the user interface function.</param>
        /// <param name="progress">
        /// The callback used to forward progress updates to the DTM User Interface. 
        /// Can be null, meaning that the callback which was passed as part of the initialization should be used.
        /// </param>
        /// <param name="callback">The callback of the caller.</param>
        /// <param name="asyncState">An object representing additional state of the caller (can be null).</param>
        /// <returns>The result of the initialization operation.</returns>
        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The frame's component is wrapped before it reaches the adapted function, so the
            // screen sees the wrapper's type info instead of the frame's. All other services still
            // come from the original component.
            return this.adaptedFunction.BeginInitialize(CreateuserInterfaceFunctionComponent(userInterfaceFunctionComponent), progress, callback, asyncState);
        }

        /// <summary>
        /// Forwarded unchanged to the adapted function.
        /// </summary>
        public void ControlLoaded()
        {
            // Must follow CreateControl on the same adapted instance, because the control it
            // refers to was created there.
            this.adaptedFunction.ControlLoaded();
        }

        /// <summary>
        /// Creates a new control.
        /// </summary>
        /// <returns>The control that was created.</returns>
        public object CreateControl()
        {
            // Each call creates the control through the adapted function; this class does not keep
            // or dispose the returned object.
            return this.adaptedFunction.CreateControl();
        }

        /// <summary>
        /// The DtmSystemGuiLabel property.
        /// </summary>
        public string DtmSystemGuiLabel
        {
            // Not stored here, so the value read is always the adapted function's current label.
            get
            {
                return this.adaptedFunction.DtmSystemGuiLabel;
            }
            set
            {
                // Stored only on the adapted function.
                this.adaptedFunction.DtmSystemGuiLabel = value;
            }
        }

        /// <summary>
        /// Ends the operation that closes the user interface.
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult which was returned by the BeginClose operation.</param>
        public void EndClose(IAsyncResult asyncResult)
        {
            // Expects the IAsyncResult that BeginClose returned, which came from the adapted
            // function.
            this.adaptedFunction.EndClose(asyncResult);
        }

        /// <summary>
        /// Ends the initialization and completes the asynchronous operation.
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult which was returned by the BeginInitialize operation.</param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            // Expects the IAsyncResult from BeginInitialize; any exception raised during
            // initialization surfaces here.
            this.adaptedFunction.EndInitialize(asyncResult);
        }

        /// <summary>
        /// Informs the DTM User Interface on which custom actions were invoked.
        /// </summary>
        /// <param name="actionId">The ID of the invoked action.</param>
        public void InvokeCustomAction(int actionId)
        {
            this.adaptedFunction.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Informs the DTM User Interface on which standard action were invoked.
        /// </summary>
        public void InvokeStandardAction(StandardActionId action)
        {
            this.adaptedFunction.InvokeStandardAction(action);
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get
            {
                return this.adaptedFunction.OperationMode;
            }
        }

        /// <summary>
        /// Called by the Frame application in case of an presumable deadlock.
        /// </summary>
        /// <param name="diagnosticInformation">
        /// A <see cref="Fdt.Dtm.CommonComponent.Contract.DtmDiagnosticInformation"/>
        /// instance containing stack informations about the current UI thread.
        /// </param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            this.adaptedFunction.PossibleDeadlockDetected(diagnosticInformation);
        }

        #endregion

        /// <summary>
        /// A new wrapper is created on every BeginInitialize call; no wrapper is cached between
        /// calls.
        /// </summary>
        IUserInterfaceFunctionComponent CreateuserInterfaceFunctionComponent(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            return new UserInterfaceFunctionComponent(userInterfaceFunctionComponent);
        }
    }
}
