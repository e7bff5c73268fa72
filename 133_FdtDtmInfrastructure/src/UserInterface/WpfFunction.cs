using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Functions;

namespace Fdt.Dtm.Infrastructure.UserInterface
{
    /// <summary>
    /// Base class for WPF user controls that provide GUI functions. The base class
    /// implements <see cref="IDtmFunctionControl" />.
    /// </summary>
    public class WpfFunction : UserControl, IDtmFunctionControl
    {
        /// <summary>
        /// Constructor for <see cref="WpfFunction" />.
        /// </summary>
        public WpfFunction()
        {
            // Until SetFunction is called, every protected accessor that reads _Function throws
            // NullReferenceException.
            _Function = null;
        }

        /// <summary>
        /// Event handler for <see cref="IDtmSystemSubscription.DtmSystemGuiLabelChanged" />.
        /// </summary>
        public virtual void OnDtmSystemGuiLabelChanged()
        {
        }

        /// <summary>
        /// Event handler for the WPF Loaded-event.
        /// </summary>
        public virtual void OnDtmFunctionInit()
        {
        }

        /// <summary>
        /// Event handler for the WPF UnLoaded-event.
        /// </summary>
        public virtual void OnDtmFunctionClose(Fdt.ProgressCallback progress, object asyncState)
        {
        }

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionDiagnosticsSubscription.DtmFunctionSpecificEventOccurred"/>.
        /// </summary>
        public virtual void OnDtmSpecificEventOccurred(DtmEventMessage eventMessage)
        {
        }

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionActionSubscription.DtmFunctionAction"/>.
        /// </summary>
        public virtual void InvokeStandardAction(StandardActionId action)
        {
        }

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionActionSubscription.DtmFunctionAction"/>.
        /// Invoke custom function action that was registered by the DTM.
        /// </summary>
        /// <param name="actionId">The custom action to be activated.</param>
        public virtual void InvokeCustomAction(int actionId)
        {
        }

        /// <summary>
        /// Dispatch execution of an action to the dispatcher of the GUI component.
        /// </summary>
        /// <param name="action">The action to be dispatched (not null).</param>
        /// <param name="synchronously">Execute the action synchronously (and block).</param>
        public virtual void DispatchCall(Action action, bool synchronously = false)
        {
            // This check runs on the caller's thread, so a null action fails right away instead of
            // inside the dispatcher.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }


            // Every exception the action throws is caught and discarded, so the caller never sees
            // a failure, whether the call is synchronous or not.
            Action guardedAction = delegate
            {
                try
                {
                    action();
                }
                catch (Exception)
                {
                }
            };

            // The synchronous path blocks until the UI thread runs the action. Calling it from a
            // thread that the UI thread is itself waiting on will deadlock.
            if (synchronously)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, guardedAction);
            }
            else
            {
                // This returns at once, and the action runs later on the UI thread at Normal
                // priority.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, guardedAction);
            }
        }

        /// <summary>
        /// Internal
        /// </summary>
        /// <param name="function"></param>
        public void SetFunction(GuiFunction function)
        {
            // This must be called before any protected accessor is used, because they all read
            // _Function without a null check. Passing null puts the control back in that unset
            // state.
            _Function = function;
        }

        /// <summary>
        ///     Event handler for <see cref="IDtmOperationSubscription.UseOfOnlineFunctionAllowedChanged" />.
        /// </summary>
        public virtual void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult = DeviceTypeCheckResult.Match )
        {
        }

        /// <summary>
        /// Internal
        /// </summary>
        protected IUserInterfaceFunctionComponent GuiComponent
        {
            // No null check is made; this throws if SetFunction has not been called yet.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.GuiComponent; }
        }

        /// <summary>
        /// Internal
        /// </summary>
        protected IUserInterfaceFunctionController Function
        {
            // Each level of the chain is read without a check, so a null GuiComponent also throws
            // here.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]

            get { return _Function.GuiComponent.Function; }
        }

        /// <summary>
        /// Internal
        /// </summary>
        protected IDtmUiMessaging DtmUiMessaging
        {
            // Same rule as above: it needs SetFunction to have been called and a non-null
            // GuiComponent.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.GuiComponent.DtmUiMessaging; }
        }

        /// <summary>
        /// Internal
        /// </summary>
        protected IDtmOperationController DtmOperation
        {
            // Same rule as above: it needs SetFunction to have been called and a non-null
            // GuiComponent.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.GuiComponent.DtmOperation; }
        }

        /// <summary>
        /// Get the current value for <see cref="IDtmOperationInfo.UseOfOnlineFunctionAllowed" />.
        /// </summary>
        protected bool UseOfOnlineFunctionAllowed
        {
            // The value is read from GuiFunction on every call and is never cached in this
            // control.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.UseOfOnlineFunctionAllowed; }
        }

        /// <summary>
        /// Get the current value for whether communication with the device is allowed.
        /// </summary>
        protected bool IsCommunicationAllowed
        {
            // The value is read from GuiFunction on every call and is never cached in this
            // control.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.IsCommunicationAllowed; }
        }

        /// <summary>
        /// Get the current value for <see cref="IDtmOperationInfo.SetUseOfOnlineFunctionAllowedErrorMessage" />.
        /// </summary>
        protected string UseOfOnlineFunctionAllowedErrorMessage
        {
            // The value is read from GuiFunction on every call; it is not read from the
            // errorMessage passed to OnUseOfOnlineFunctionAllowedChanged.
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "_Function")]
            get { return _Function.UseOfOnlineFunctionAllowedErrorMessage; }
        }

        /// <summary>
        /// Whether a control that talks to the device may be enabled: here while communication
        /// is allowed; a function control narrows this further (e.g. by user level).
        /// </summary>
        public virtual bool CanEnableControl(System.Windows.Controls.Control control)
        {
            return IsCommunicationAllowed;
        }

        #region Member variables

        /// <summary>
        /// This is assigned only by the constructor and SetFunction.
        /// </summary>
        private GuiFunction _Function;
        /// <summary>
        /// It starts at Match, the same default as the devTypeChkResult parameter of
        /// OnUseOfOnlineFunctionAllowedChanged. No code shown here updates it.
        /// </summary>
        protected DeviceTypeCheckResult deviceTypeChkResult = DeviceTypeCheckResult.Match;

        #endregion
    }
}
