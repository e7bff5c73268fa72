namespace Fdt.Dtm.Infrastructure.UserInterface
{
    using System;

    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Infrastructure.UserInterface.Messages;
    using Fdt.Dtm.Ui;

    /// <summary>
    /// The GuiFunction class.
    /// </summary>
    public abstract class GuiFunction
        : IUserInterfaceFunction
    {
        #region Private members
        /// <summary>
        /// The label may be set before the control exists; CreateControl then pushes it to the
        /// control.
        /// </summary>
        private string _DtmSystemGuiLabel;
        private IDtmFunctionControl _Control;
        /// <summary>
        /// Volatile because the flag is set on the UI dispatch path and read from event threads to
        /// decide whether messages can be delivered now.
        /// </summary>
        private volatile bool _ControlLoaded;

        /// <summary>
        /// Events that arrive before the control is loaded are buffered here and sent once
        /// ControlLoaded runs.
        /// </summary>
        private FdtList<DtmEventMessage> _EventMessages;
        private readonly object _EventMessagesSyncObject;

        private bool _IsCommunicationAllowed;
        private bool _UseOfOnlineFunctionAllowed;
        private string _UseOfOnlineFunctionAllowedErrorMessage;

        protected bool isModal;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiFunction"/> class.
        /// </summary>
        protected GuiFunction()
        {
            this._Control = null;
            this._DtmSystemGuiLabel = null;

            this._IsCommunicationAllowed = false;
            this._UseOfOnlineFunctionAllowed = false;
            this._UseOfOnlineFunctionAllowedErrorMessage = null;

            this._ControlLoaded = false;

            this._EventMessages = new FdtList<DtmEventMessage>();
            this._EventMessagesSyncObject = new Object();
        }

        #endregion

        #region IUserInterfaceFunctionComponentManagement Members

        /// <summary>
        /// The BeginInitialize method provides an entry into Asynchronous Pattern for the Initialize method.
        /// </summary>
        /// <param name="userInterfaceFunctionComponent">
        /// The user interface function component.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="callback">
        /// The callback method.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>
        /// The IAsyncResult that references the asynchronous operation.
        /// </returns>
        public IAsyncResult BeginInitialize(
            IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
            ProgressCallback progress,
            AsyncCallback callback,
            object asyncState)
        {
            // The component is stored first because the DtmUiMessaging property used in the
            // operation reads through it.
            this.GuiComponent = userInterfaceFunctionComponent;

            DtmOperation asyncResult = new DtmOperation(
                "GuiFunction.BeginInitialize",
                op =>
                {
                    // Host events are subscribed before Initialize runs so that none raised during
                    // initialisation are lost.
                    this.DtmUiMessaging.DtmSpecificEventOccured += this.OnDtmSpecificEventOccured;

                    this.Initialize();
                },
                callback,
                asyncState);

            GuiComponent.DtmOperation.Start(asyncResult, DtmOperationExecutionType.Asynchronous);

            return asyncResult;
        }

        /// <summary>
        /// The EndInitialize method provides an ending to the Asynchronous Pattern for the Initialize method.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        public void EndInitialize(IAsyncResult asyncResult)
        {
            DtmOperation dtmOperation = asyncResult as DtmOperation;
            if (dtmOperation == null)
            {
                throw new FdtInvalidReferenceException("The 'asyncResult' argument contains a wrong reference.");
            }

            try
            {
                // A cancelled operation is not waited on, and any failure from the wait is
                // rethrown, so the caller sees the initialisation error.
                if (dtmOperation.IsCancelled == false)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                dtmOperation.Dispose();
            }
        }
        #endregion

        #region IDtmFunctionControl Members
        /// <summary>
        /// The control gets its function before any callback, and an already set label is passed on
        /// at once.
        /// </summary>
        object IUserInterfaceFunction.CreateControl()
        {
            this._Control = CreateControl();
            this._Control.SetFunction(this);

            if (this._DtmSystemGuiLabel != null)
            {
                this._Control.OnDtmSystemGuiLabelChanged();
            }

            return this._Control;
        }

        /// <summary>
        /// The control loaded.
        /// </summary>
        public void ControlLoaded()
        {
            // Runs on the control's dispatcher; the flag is set only after init so buffered
            // messages are flushed to a ready control.
            _Control.DispatchCall(
                (Action)(() =>
                {
                    _Control.OnDtmSystemGuiLabelChanged();
                    _Control.OnDtmFunctionInit();

                    _ControlLoaded = true;

                    SendEventMessages();
                }),
                false);
        }
        #endregion

        #region IUserInterfaceFunctionManagement Memebers
        /// <summary>
        /// The close asynchronous.
        /// </summary>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="callback">
        /// The callback function.
        /// </param>
        /// <param name="asyncState">
        /// The async state.
        /// </param>
        /// <returns>
        /// An asynchronous result that references this async operation.
        /// </returns>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation asyncResult = new DtmOperation(
                "GuiFunction.Close",
                op =>
                    {
                        // The control is copied locally because EndClose sets the field to null,
                        // possibly before this lambda finishes.
                        var control = _Control;
                        // The close call is dispatched with true, unlike the other dispatches
                        // here, which pass false.
                        control.DispatchCall(
                            (Action)(() => control.OnDtmFunctionClose(progress, asyncState)),
                            true);

                        // Unsubscribing stops host events from reaching a control that is being
                        // closed.
                        GuiComponent.DtmUiMessaging.DtmSpecificEventOccured -= this.OnDtmSpecificEventOccured;

                        // A modal function must give its caller a result on close, so an empty
                        // result is set.
                        if (isModal)
                        {
                            Function.SetModalResult(new FunctionResult());
                        }
                    },
                callback,
                asyncState);

            GuiComponent.DtmOperation.Start("Release", asyncResult, DtmOperationExecutionType.Asynchronous);

            return asyncResult;
        }

        /// <summary>
        /// The end close.
        /// </summary>
        /// <param name="asyncResult">
        /// The async result.
        /// </param>
        public void EndClose(IAsyncResult asyncResult)
        {
            DtmOperation dtmOperation = asyncResult as DtmOperation;
            if (dtmOperation == null)
            {
                throw new FdtInvalidReferenceException("The 'asyncResult' argument contains a wrong reference.");
            }

            try
            {
                if (dtmOperation.IsCancelled == false)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                dtmOperation.Dispose();
                // The control is dropped after close; later calls that dispatch through it would
                // then fail.
                _Control = null;
            }
        }

        /// <summary>
        /// The invoke standard action.
        /// </summary>
        /// <param name="action">
        /// The action.
        /// </param>
        public void InvokeStandardAction(StandardActionId action)
        {
            this._Control.DispatchCall(
                (Action)(() => this._Control.InvokeStandardAction(action)),
                false);
        }

        /// <summary>
        /// The invoke custom action.
        /// </summary>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        public void InvokeCustomAction(int actionId)
        {
            this._Control.DispatchCall(
                (Action)(() => this._Control.InvokeCustomAction(actionId)),
                false);
        }

        /// <summary>
        /// The possible deadlock detected.
        /// </summary>
        /// <param name="diagnosticInformation">
        /// The diagnostic information.
        /// </param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the Dtm system gui label.
        /// </summary>
        public string DtmSystemGuiLabel
        {
            get
            {
                return this._DtmSystemGuiLabel;
            }

            set
            {
                // Null or empty labels are rejected, so a set label is never empty.
                if (string.IsNullOrEmpty(value))
                {
                    throw new FdtInvalidValueException("The DtmSystemGuiLabel value cannot be null or empty string.");
                }

                this._DtmSystemGuiLabel = value;

                // Before load the new label is only stored; ControlLoaded sends it then.
                if (this._ControlLoaded)
                {
                    this._Control.DispatchCall(
                        (Action)(() => this._Control.OnDtmSystemGuiLabelChanged()),
                        false);
                }
            }
        }

        /// <summary>
        /// Gets the operation mode.
        /// </summary>
        public virtual UiOperationMode OperationMode
        {
            get
            {
                return UiOperationMode.Exclusive;
            }
        }

        /// <summary>
        /// Gets the GUI component for this function.
        /// </summary>
        public IUserInterfaceFunctionComponent GuiComponent { get; private set; }

        /// <summary>
        /// Gets the FDT function object.
        /// </summary>
        public IUserInterfaceFunctionController Function
        {
            get
            {
                return GuiComponent.Function;
            }
        }

        /// <summary>
        /// Gets the DTM ui messaging.
        /// </summary>
        public IDtmUiMessaging DtmUiMessaging
        {
            get
            {
                return GuiComponent.DtmUiMessaging;
            }
        }

        /// <summary>
        /// Gets whether the running online function is allowed to use in this context or not.
        /// </summary>
        public bool UseOfOnlineFunctionAllowed
        {
            get { return _UseOfOnlineFunctionAllowed; }
        }

        /// <summary>
        /// Gets whether communication is allowed or not.
        /// </summary>
        public bool IsCommunicationAllowed
        {
            get { return _IsCommunicationAllowed; }
        }

        /// <summary>
        /// Gets the error message, when UseOfOnlineFunctionAllowed is false.
        /// </summary>
        public string UseOfOnlineFunctionAllowedErrorMessage
        {
            get { return this._UseOfOnlineFunctionAllowedErrorMessage; }
        }

        #endregion

        #region Protected Methods
        protected virtual void Initialize()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handles an incoming message.
        /// </summary>
        /// <param name="eventMessages">
        /// The event messages.
        /// </param>
        private void OnDtmSpecificEventOccured(FdtList<DtmEventMessage> eventMessages)
        {
            // A null list is rejected rather than treated as empty.
            if (eventMessages == null)
            {
                throw new ArgumentNullException("eventMessages");
            }

            lock (this._EventMessagesSyncObject)
            {
                this._EventMessages.AddRange(eventMessages);
            }

            // If the control is not loaded yet, the messages stay queued until ControlLoaded
            // flushes them.
            if (this._ControlLoaded)
            {
                this._Control.DispatchCall((Action)this.SendEventMessages, false);
            }
        }

        private void SendEventMessages()
        {
            FdtList<DtmEventMessage> eventList;
            // The queue is swapped for a new list under the lock, so delivery runs outside the
            // lock and new arrivals go to the fresh list.
            lock (this._EventMessagesSyncObject)
            {
                eventList = this._EventMessages;
                this._EventMessages = new FdtList<DtmEventMessage>();
            }

            foreach (var eventMessage in eventList)
            {
                // Permission messages update the local state and are not passed on as raw events.
                if (eventMessage is UseOfOnlineFunctionAllowedMessage)
                {
                    var typedMessage = (UseOfOnlineFunctionAllowedMessage)eventMessage;
                    SetUseOfOnlineFunctionAllowed(
                        typedMessage.IsCommunicationAllowed,
                        typedMessage.IsAllowed,
                        typedMessage.ErrorMessage,
                        typedMessage.DevTypeChkResult);
                }
                else
                {
                    _Control.OnDtmSpecificEventOccurred(eventMessage);
                }
            }
        }

        private void SetUseOfOnlineFunctionAllowed(
            bool communicationAllowed,
        bool allowed,
        string errorMessage,
        DeviceTypeCheckResult devTypeChkResult = DeviceTypeCheckResult.DeviceTypeNotChecked)
        {
            // All three values are compared so the control is told once per message, and only when
            // something really changed.
            bool changed = false;
            if (_UseOfOnlineFunctionAllowedErrorMessage != errorMessage)
            {
                _UseOfOnlineFunctionAllowedErrorMessage = errorMessage;
                changed = true;
            }
            if (_UseOfOnlineFunctionAllowed != allowed)
            {
                _UseOfOnlineFunctionAllowed = allowed;
                changed = true;
            }
            if (_IsCommunicationAllowed != communicationAllowed)
            {
                _IsCommunicationAllowed = communicationAllowed;
                changed = true;
            }
            // The control may be gone after close, so changes are then only stored.
            if (changed && _Control != null)
            {
                _Control.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, devTypeChkResult);
            }
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns>
        /// A handle to the new control.
        /// </returns>
        protected abstract IDtmFunctionControl CreateControl();
        #endregion
    }
}
