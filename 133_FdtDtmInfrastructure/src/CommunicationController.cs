using System;
using System.Threading;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;

namespace Fdt.Dtm.Infrastructure {

    /// <summary>
    /// Base class controlling the communication of a DTM with its parent communication channel.
    /// </summary>
    public abstract class CommunicationController : ICommunicationController {

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationController"/> class.
        /// </summary>
        /// <param name="dtmComponent">The DTM component.</param>
        /// <param name="deviceModel">The device model.</param>
        /// <exception cref="System.ArgumentNullException">dtmComponent or deviceModel</exception>
        protected CommunicationController(IDtmComponent dtmComponent, DeviceModel deviceModel) {
            if (dtmComponent == null)
                throw new ArgumentNullException("dtmComponent");

            if (deviceModel == null)
                throw new ArgumentNullException("deviceModel");

            DtmComponent = dtmComponent;
            DeviceModel = deviceModel;
            CommunicationReference = Guid.Empty;
            AbortPendingTransactionsOnDisconnect = false;

            _DeviceTypeCheckOperation = null;
            _ParentConnectOperationHandle = null;
            _StopCommunicationOperation = null;
            _PendingFinishStopCommunication = null;
            _CommunicationAllowed = false;
            _DisconnectInProgress = false;
            _ConnectionStarted = false;
            _ConnectInProgress = false;

            _SyncObject = new object();
        }

        // Start: private function

        void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode) {
            Logger.LogVerbose(this, "StartCommunication... (ConnectMode={0})", onlineConnectMode);
            ConfigureCummunicationProcessing();
            StartCommunication(onlineConnectMode);
        }

        /// <summary>
        /// Begins the stop communication.
        /// </summary>
        /// <param name="progress">The progress call back.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>Handle object of asynchronous stop communciation progress operation which is passed to <see cref="EndStopCommunication"/> method to check whether the operation succeed or failed.</returns>
        /// <exception cref="Fdt.FdtOperationFailedException">The BeginStopCommunication is already running.</exception>
        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState) {
            Logger.LogVerbose(this, "BeginStopCommunication... (--> async call StopCommunication) [Parallel]");
            // Running UI functions are asked to close before the stop is queued; the close
            // requests are asynchronous and are not awaited here.
            CloseRunningUiFunction();

            ManualDtmOperation newOperation = new ManualDtmOperation("CommunicationController.StopCommunication",
                (ManualDtmOperation currentOperation) => {
                    // StopCommunication may return before the stop is done; the operation
                    // completes only when FinishStopCommunication is called, either right away or
                    // later from the connect or disconnect callback.
                    try {
                        StopCommunication(progress, FinishStopCommunication);
                    } catch (Exception) {
                        Interlocked.CompareExchange(ref _StopCommunicationOperation, null, currentOperation);
                        throw;
                    }
                },
                callback,
                asyncState);

            // Claims the single stop slot; a second BeginStopCommunication while one is pending
            // throws before anything is started, so only one stop operation ever runs at a time.
            if (Interlocked.CompareExchange(ref _StopCommunicationOperation, newOperation, null) != null) {
                // Stop communication is already running error
                throw new FdtOperationFailedException("The BeginStopCommunication is already running.");
            }

            DtmComponent.DtmOperation.Start(newOperation, DtmOperationExecutionType.AsyncBody);

            return newOperation;
        }

        /// <summary>
        /// Called when the stop communication progress is finished. This method just a notification indicated to us.
        /// </summary>
        /// <remarks>
        /// It is called by the <see cref="StopCommunication"/> method when it agrees to do.
        /// </remarks>
        private void FinishStopCommunication() {
            ManualDtmOperation currentOperation = _StopCommunicationOperation;
            if (currentOperation != null) {
                // The slot is cleared only if it still holds this operation, so a repeated finish
                // call never completes the operation twice or clears a newer one.
                if (Interlocked.CompareExchange(ref _StopCommunicationOperation, null, currentOperation) != null) {
                    // Communication is marked not allowed before the operation is completed, so
                    // anyone waiting in EndStopCommunication sees the final state once Wait
                    // returns.
                    CommunicationAllowed = false;
                    currentOperation.SetCompleted();
                }
            }
        }

        /// <summary>
        /// Requests communication end progress stop.
        /// </summary>
        /// <param name="asyncResult">Fdt::Dtm::BeginStopCommunication result (handle to the asynchronous operation.</param>
        public void EndStopCommunication(IAsyncResult asyncResult) {
            Logger.LogVerbose(this, "EndStopCommunication... (<-- async call StopCommunication)");

            if (asyncResult == null)
                throw new ArgumentNullException("asyncResult");

            // The handle must be the DtmOperation returned by BeginStopCommunication; any other
            // IAsyncResult throws InvalidCastException before the try block.
            DtmOperation dtmOp = (DtmOperation)asyncResult;
            try {
                // Wait for Async operation completion
                if (dtmOp.IsCancelled == false) {
                    dtmOp.Wait();
                }
            } catch (Exception) {
                // Ignore any failure here
            } finally {
                dtmOp.Dispose();
            }
        }

        /// <summary>
        /// Gets the device model.
        /// </summary>
        /// <returns></returns>
        protected DeviceModel GetDeviceModel() {
            return DeviceModel;
        }

        #region '  Protected property '

        protected IDtmComponent DtmComponent { get; private set; }

        protected IDtmLogger Logger {
            get { return DtmComponent.Logger; }
        }

        protected IParentCommunicationChannel ParentChannel {
            get { return DtmComponent.ParentCommunicationChannel; }
        }

        protected virtual void ConfigureCummunicationProcessing() {
            ParentChannel.UseSequentialCommunication = DeviceModel.Dataset.UseOutgoingSequentialCommunication;
            // Settings apply only to channels that exist; a null child channel is skipped.
            if (DeviceModel.ChildCommunicationChannel != null) {
                // We can add child communication channel here, because all communication over child interface is over Dtm.Invoke method. 
                DeviceModel.ChildCommunicationChannel.UseSequentialCommunication = DeviceModel.Dataset.UseIncomingSequentialCommunication;
            }
        }
        #endregion

        #region DDS
        public bool AbortPendingTransactionsOnDisconnect {
            get;
            set;
        }

        public HartManagedManager DdsDrv {
            get;
            set;
        }

        public Dictionary<int, HartDragonXManager> DragonX{
            get;
            set;
        }

        /// <summary>
        /// Returns false when the map is null rather than throwing.
        /// </summary>
        public bool IsAvailableDragonX( int functionId ) {
            if (DragonX == null) {
                return false;
            }

            if (DragonX.ContainsKey(functionId) == false){
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the sync object.
        /// </summary>
        /// <value>
        /// The sync object.
        /// </value>
        protected object SyncObject {
            get { return _SyncObject; }
        }

        /// <summary>
        /// DTM communication running status flag synchronized access property.
        /// </summary>
        protected internal virtual bool CommunicationAllowed {
            get { lock (SyncObject) { return _CommunicationAllowed; } }
            set { lock (SyncObject) { _CommunicationAllowed = value; } }
        }

        /// <summary>
        /// DTM disconnect in progress flag (if DTM device is connected and DTM is disconnecting).
        /// </summary>
        protected bool DisconnectInProgress {
            get { lock (SyncObject) { return _DisconnectInProgress; } }
            private set { lock (SyncObject) { _DisconnectInProgress = value; } }
        }

        /// <summary>
        /// DTM connection status flag (if DTM device is connected).
        /// </summary>
        protected bool ConnectionStarted {
            get { lock (SyncObject) { return _ConnectionStarted; } }
            private set { lock (SyncObject) { _ConnectionStarted = value; } }
        }

        /// <summary>
        /// DTM connect in progress flag.
        /// </summary>
        protected bool ConnectInProgress {
            get { lock (SyncObject) { return _ConnectInProgress; } }
            private set { lock (SyncObject) { _ConnectInProgress = value; } }
        }

        /// <summary>
        /// DTM online communcation flag (ConnectionStarted and not DisconnectInProgress).
        /// </summary>
        protected internal bool IsOnline {
            // A connection that is being torn down already counts as offline.
            get { lock (SyncObject) { return _ConnectionStarted && !_DisconnectInProgress; } }
        }

        /// <summary>
        /// Gets the state of the communication.
        /// </summary>
        /// <returns></returns>
        public virtual string GetCommunicationState() {
            lock (_SyncObject) {
                return String.Format("CommunicationController State: communicationAllowed={0}, connectionStarted={1}, disconnectInProgress={2}, connectInProgress={3}",
                    _CommunicationAllowed, _ConnectionStarted, _DisconnectInProgress, _ConnectInProgress);
            }
        }

        /// <summary>
        /// DTM commuincation status access property.
        /// </summary>
        public CommunicationControllerState ConnectionStatus {
            get {
                lock (_SyncObject) {
                    // Order sets priority: not allowed wins over every other flag, then
                    // connecting, then disconnecting, then connected.
                    if (!CommunicationAllowed)
                        return CommunicationControllerState.CommunicationNotAllowed;
                    if (ConnectInProgress)
                        return CommunicationControllerState.Connecting;
                    if (DisconnectInProgress)
                        return CommunicationControllerState.Disconnecting;
                    if (ConnectionStarted)
                        return CommunicationControllerState.Connected;
                    return CommunicationControllerState.Disconnected;
                }
            }
        }

        /// <summary>
        /// Gets the connect mode.
        /// </summary>
        /// <value>
        /// The connect mode.
        /// </value>
        protected ConnectMode ConnectMode {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether connect is needed on start communication.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if online functions are running or the connect mode is online; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool IsConnectNeedeOnStartCommunication {
            get { return (DeviceModel.HasRunningOnlineFunctions() || (ConnectMode == ConnectMode.Online)); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can connect.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can connect; otherwise, <c>false</c>.
        /// </value>
        public bool CanConnect {
            get {
                lock (_SyncObject) {
                    return _CommunicationAllowed && !_ConnectInProgress
                        && !_ConnectionStarted && !_DisconnectInProgress;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can disconnect.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can disconnect; otherwise, <c>false</c>.
        /// </value>
        public bool CanDisconnect {
            get {
                lock (_SyncObject) {
                    return _CommunicationAllowed && _ConnectionStarted && !_ConnectInProgress && !_DisconnectInProgress;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [can stop communication].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [can stop communication]; otherwise, <c>false</c>.
        /// </value>
        protected bool CanStopCommunication {
            get {
                lock (_SyncObject) {
                    // A stop is only allowed with no connection and no connect or disconnect
                    // running.
                    return _CommunicationAllowed && !_ConnectionStarted
                        && !_ConnectInProgress && !_DisconnectInProgress;
                }
            }
        }
        #endregion

        #region '  Protected method '

        //
        // Description:
        //	Virtual StartCommunication. Default implementation - allows communication, enables online
        //	functions and connects when online functions are running or the connect mode requires it.
        //
        protected virtual void StartCommunication(ConnectMode onlineConnectMode) {
            Logger.LogVerbose(this, "StartCommunication...  ConnectMode = {0} ({1})", onlineConnectMode, GetCommunicationState());

            // ConnectMode is stored before the state check, so a call that then throws still
            // changes the mode.
            ConnectMode = onlineConnectMode;
            // The check and the set share one lock, so two concurrent StartCommunication calls
            // cannot both succeed.
            lock (_SyncObject) {
                if (CommunicationAllowed)
                    throw new FdtOperationFailedException("Failed to perform StartCommunication. The DTM is already in CommunicationAllowed state.");

                CommunicationAllowed = true;
            }

            // IsOnline is false at this point unless a connection was already up, so online
            // functions start in offline state until the connect callback enables them again.
            DeviceModel.EnableOnlineFunctions(IsOnline);

            if (IsConnectNeedeOnStartCommunication) {
                // Connect to online device
                try {
                    // Any exception from Connect, such as when CanConnect is false, propagates to
                    // the caller of StartCommunication.
                    Connect(false/*async*/);
                } catch (Exception /*exceptionh*/) {
                    throw;
                }
            }
        }

        /// <summary>
        /// Stops the communication canonical implementation. Disconnection is perfomed here when connected.
        /// </summary>
        /// <param name="progress">The progress dispatcher.</param>
        /// <param name="finishStopCommunication">The request finish stop communication.</param>
        /// <exception cref="Fdt.FdtOperationFailedException">
        /// Failed to perform StopCommunication. The DTM is already in Running state.
        /// or
        /// The stop communication is already running.
        /// </exception>
        protected virtual void StopCommunication(ProgressCallback progress, Action finishStopCommunication) {
            Logger.LogVerbose(this, "StopCommunication... ({0})", GetCommunicationState());

            if (!CommunicationAllowed)
                throw new FdtOperationFailedException("Failed to perform StopCommunication. The DTM is already in Running state.");

            lock (_SyncObject) {
                // Only one stop may be pending; the stored callback is what the connect and
                // disconnect callbacks look at to decide whether to finish the stop.
                if (_PendingFinishStopCommunication != null)
                    throw new FdtOperationFailedException("The stop communication is already running.");

                _PendingFinishStopCommunication = finishStopCommunication;

                // if connect in progress => will be processed after connect ends
                if (_ConnectInProgress)
                    return;
            }

            // Stop front end, close all running and paused transactions,
            // because disconnect have to be performed if it is connected
            if (CanDisconnect) {
                // Set before Disconnect so the flag is already visible to the disconnect path; it
                // is never reset to false in this class.
                AbortPendingTransactionsOnDisconnect = true;
                try {
                    Disconnect(true/*forceDisconnect*/, false/*async*/);
                } catch (Exception /*exceptionh*/) {
                    throw;
                }
            } else if (CanStopCommunication) {
                // Stop communication is now and do it now
                lock (_SyncObject) {
                    _PendingFinishStopCommunication = null;
                }

                finishStopCommunication();

                // Wait until all async functions are completed
                while (DeviceModel.GetRunningOnlineFunctionInvokeIds().Length > 0) {
                    Thread.Sleep(100);
                }

                DeviceModel.DisableOnlineFunctions(null);
            }
        }

        #endregion

        #region Connect / Disconnect

        public Guid CommunicationReference { get; private set; }

        public void Connect(bool synchronously = false) {//IN: synchronously mode to Debug device
            Logger.LogVerbose(this, "Connect - BeginConnect to parent channel ({0})", GetCommunicationState());
            lock (_SyncObject) {
                // CanConnect also needs CommunicationAllowed, so Connect fails before
                // StartCommunication and after the stop has finished.
                if (!CanConnect)
                    throw new FdtOperationFailedException("Cannot Connect. The parent channel connection is already in Connecting, Connected or Disconnecting state.");

                _ConnectInProgress = true;
            }

            // Request Begin/End async calls to parent communication channel
            AsyncCallback parentCallback = (handle) => {
                bool isStopCommunication = false;

                try {
                    Logger.LogVerbose(this, "Connect - BeginConnect Callback - call EndConnect to parent channel ({0})", GetCommunicationState());

                    ConnectResponse response = ParentChannel.Communication.EndConnect(handle);

                    // The handle is cleared only on success; after a failure it still points to
                    // the finished operation, so a later CancelConnect still finds a handle.
                    _ParentConnectOperationHandle = null;
                    // A null response leaves CommunicationReference at Guid.Empty, which skips the
                    // device type check below.
                    if (response != null) {
                        this.CommunicationReference = response.CommunicationReference;
                    }

                    lock (_SyncObject) {
                        _ConnectInProgress = false;
                        _ConnectionStarted = true;
                    }

                    Logger.LogVerbose(this, "Connect - BeginConnect Callback - EndConnect to parent channel finished ({0})", GetCommunicationState());
                } catch (FdtOperationCancelledException ex) {
                    lock (_SyncObject) {
                        _ConnectInProgress = false;
                    }

                    Logger.LogError(this, ex, "Connect - BeginConnect Callback - EndConnect to parent channel cancelled ({0})", GetCommunicationState());
                    // A cancelled connect finishes a pending stop and returns, so the enabling of
                    // online functions below never runs for it; a synchronous caller gets the
                    // cancellation.
                    FinishPendingStopCommunication();
                    if (synchronously)
                        throw;
                    return;
                } catch (Exception ex) {
                    lock (_SyncObject) {
                        _ConnectInProgress = false;
                    }

                    // Other failures are only logged; control continues to the pending-stop check
                    // with ConnectionStarted still false.
                    Logger.LogError(this, ex, "Connect - BeginConnect Callback - EndConnect to parent channel failed ({0})", GetCommunicationState());
                }

                lock (_SyncObject) {
                    isStopCommunication = (_PendingFinishStopCommunication != null);
                }

                // A stop that arrived during the connect takes priority over enabling online
                // functions. If the connect failed, CanDisconnect is false and the stored stop
                // callback is finished directly.
                if (isStopCommunication) {
                    Logger.LogVerbose(this, "Connect - BeginConnect Callback - call Disconnect due to pending StopCommincation ({0})", GetCommunicationState());

                    try {
                        if (CanDisconnect) {
                            Disconnect(true/*forceDisconnect*/, false/*async*/);
                        } else {
                            FinishPendingStopCommunication();
                        }
                    } catch (Exception ex) {
                        Logger.LogError(this, ex, "Connect - BeginConnect Callback - Disconnect to parent channel failed ({0})", GetCommunicationState());
                    }
                } else {
                    DeviceModel.EnableOnlineFunctions(IsOnline);

                    OnParentChannelConnected();

                    // The device type check runs only when the parent channel returned a non-empty
                    // communication reference.
                    if (CommunicationReference != Guid.Empty) {
                        RequestDeviceTypeCheck();
                    }
                }
            };// parentCallback

            ProgressCallback progressCb = (progressInfo, asyncState) => {
                // Thread safe operation
                DtmComponent.Functions.SendUiFunctionEvent(new UserInterface.Messages.ConnectionProgressEventMessage(progressInfo));
            };

            // The handle is assigned when BeginConnect returns; if the channel finishes and calls
            // back on another thread before that, the callback's null write can be overwritten by
            // the stale handle.
            _ParentConnectOperationHandle = ParentChannel.Communication.BeginConnect(
                CreateParentChannelConnectRequest(),
                InternalParentChannelAbortCallback, // abort callback
                progressCb,
                synchronously ? null : parentCallback, null/*asyncState*/);

            // Immediate parent channel connect - Debug for example
            if (synchronously) {
                parentCallback(_ParentConnectOperationHandle);
            }
        }

        private void FinishPendingStopCommunication() {
            Action finishStopCommunication = null;
            lock (_SyncObject) {
                if (CanStopCommunication) {
                    finishStopCommunication = _PendingFinishStopCommunication;
                    _PendingFinishStopCommunication = null;
                }
            }

            if (finishStopCommunication != null) {
                finishStopCommunication();
                DeviceModel.DisableOnlineFunctions(null);
            }
        }

        public void CancelConnect() {
            Logger.LogVerbose(this, "CancelConnect - Cancel connect to parent channel ({0})", GetCommunicationState());

            IAsyncResult handle = _ParentConnectOperationHandle;
            // CancelConnect only has a handle after BeginConnect has returned; before that it
            // throws FdtCancelFailedException.
            if (handle == null)
                throw new FdtCancelFailedException("Cannot cancel connect to parent channel.");

            ParentChannel.Communication.CancelConnect(handle);
        }

        public void Disconnect(bool forceDisconnect, bool synchronously = false) {
            Logger.LogVerbose(this, "Disconnect - BeginDisconnect to parent channel ({0})", GetCommunicationState());

            // With an online connect mode a Disconnect that is not forced does nothing, with no
            // error and no state change.
            if ((ConnectMode == ConnectMode.Offline) || forceDisconnect) {
                // Put to Disconnect state and fire events
                lock (_SyncObject) {
                    // CanDisconnect needs CommunicationAllowed and an established connection; the
                    // message names states, but the check also fails when communication is not
                    // allowed.
                    if (!CanDisconnect)
                        throw new FdtOperationFailedException("Cannot Disconnect. The parent channel connection is already in Connecting, Connected or Disconnecting state.");

                    _DisconnectInProgress = true;
                }

                // A type check still running on the old connection is cancelled before the
                // disconnect starts.
                CancelDeviceTypeCheck();
                OnBeginParentChannelDisconnect();

                // Request Begin/End async calls to parent communication channel
                AsyncCallback parentCallback = (handle) => {
                    try {
                        Logger.LogVerbose(this, "Disconnect - BeginDisconnect Callback - call EndDisconnect to parent channel ({0})", GetCommunicationState());

                        ParentChannel.Communication.EndDisconnect(handle);

                        lock (_SyncObject) {
                            _DisconnectInProgress = false;
                            _ConnectionStarted = false;
                        }

                        this.CommunicationReference = Guid.Empty;

                        Logger.LogVerbose(this, "Disconnect - BeginDisconnect Callback - EndDisconnect to parent channel finished ({0})", GetCommunicationState());
                    } catch (FdtConnectionAbortedException) {
                        lock (_SyncObject) {
                            _DisconnectInProgress = false;
                            _ConnectionStarted = false;
                        }

                        this.CommunicationReference = Guid.Empty;

                        Logger.LogVerbose(this, "Disconnect - BeginDisconnect Callback - EndDisconnect to parent channel aborted ({0})", GetCommunicationState());
                    } catch (Exception ex) {
                        lock (SyncObject) {
                            _DisconnectInProgress = false;
                        }

                        Logger.LogError(this, ex, "Disconnect - BeginDisconnect Callback - EndDisconnect to parent channel failed ({0})", GetCommunicationState());
                    }

                    OnEndParentChannelDisconnect();

                    Action finishStopCommunication = null;
                    lock (_SyncObject) {
                        // The pending stop is taken only if the state now allows a stop, that is,
                        // the connection is really down; it is taken and cleared under one lock so
                        // it runs at most once.
                        if (CanStopCommunication) {
                            finishStopCommunication = _PendingFinishStopCommunication;
                            _PendingFinishStopCommunication = null;
                        }
                    }

                    if (finishStopCommunication != null) {
                        Logger.LogVerbose(this, "Disconnect - BeginDisconnect Callback - call FinishStopCommunication... ({0})", GetCommunicationState());
                        // This calls FinishStopCommunication, which clears CommunicationAllowed,
                        // so the enable check below is skipped after a finished stop.
                        finishStopCommunication();
                        DeviceModel.DisableOnlineFunctions(null);
                        Logger.LogVerbose(this, "Disconnect - BeginDisconnect Callback - call FinishStopCommunication completed.({0})", GetCommunicationState());
                    }

                    if (CommunicationAllowed) {
                        DeviceModel.EnableOnlineFunctions(IsOnline);
                    }
                };// parentCallback

                IAsyncResult disconnectHandle = ParentChannel.Communication.BeginDisconnect(
                    CreateParentChannelDisconnectRequest(),
                    null, // progress callback
                    synchronously ? null : parentCallback,
                    null // asyncState
                    );

                // Immediate parent channel disconnect
                if (synchronously) {
                    parentCallback(disconnectHandle);
                }
            }
        }

        ///<summary>Abort callback - internal and virtual of child port</summary>
        private void InternalParentChannelAbortCallback(AbortMessage abortMessage) {
            // Set device to offline state
            Logger.LogVerbose(this, "AbortCallback... ({0})", GetCommunicationState());

            // Connection state is reset at once on the abort thread, and the remaining work is
            // queued as an operation.
            lock (_SyncObject) {
                _DisconnectInProgress = false;
                _ConnectionStarted = false;
            }

            CommunicationReference = Guid.Empty;

            // The rest of the abort handling runs asynchronously.
            Logger.LogVerbose(this, "AbortCallback - start async AbortCallback operation ({0})", GetCommunicationState());

            DtmOperation operation = new DtmOperation("CommunicationController.AbortCallback",
                (op) => {
                    Logger.LogVerbose(this, "AbortCallback - AsyncBody - Start... ({0})", GetCommunicationState());

                    // Cancelling the type check and calling the derived abort handler run later,
                    // on the queued operation.
                    CancelDeviceTypeCheck();

                    // Call child Abort callback
                    ParentChannelAbortCallback(abortMessage);

                    // Online functions are enabled again in offline state while communication is
                    // still allowed, and disabled once a stop has finished.
                    if (CommunicationAllowed) {
                        DeviceModel.EnableOnlineFunctions(IsOnline);
                    } else {
                        DeviceModel.DisableOnlineFunctions(null);
                    }

                    Logger.LogVerbose(this, "AbortCallback - AsyncBody - End. ({0})", GetCommunicationState());
                });

            DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.AsyncBody);
        }
        #endregion

        #region Inherited interfaces virtual methods

        protected virtual void OnParentChannelConnected() {
        }

        protected virtual void OnBeginParentChannelDisconnect() {
        }

        protected virtual void OnEndParentChannelDisconnect() {
        }

        /// <summary>
        /// A null request is passed to the parent channel unless a derived class overrides this.
        /// </summary>
        protected virtual ConnectRequest CreateParentChannelConnectRequest() {
            return null;
        }

        protected virtual DisconnectRequest CreateParentChannelDisconnectRequest() {
            return null;
        }

        protected virtual void ParentChannelAbortCallback(AbortMessage abortMessage) {
            // Do nothing
        }
        #endregion

        #region Device type check
        /// <summary>
        /// The default reports the device as detected without any communication; derived classes
        /// override this to check the device type.
        /// </summary>
        protected virtual DeviceTypeCheckResult DeviceTypeCheck(DtmOperationCancellationToken cancellationToken) {
            // Do nothing
            return DeviceTypeCheckResult.DeviceDetected;
        }

        protected void CancelDeviceTypeCheck() {
            Logger.LogVerbose(this, "CancelDeviceTypeCheck...");
            DtmOperation operation = _DeviceTypeCheckOperation;
            // A check that is finished or not started is left alone; a failed cancel is ignored
            // because the check clears its own slot when it ends.
            if ((operation != null) && !operation.IsCompleted) {
                try {
                    operation.Cancel();
                } catch (FdtCancelFailedException) {
                    // Ignore any failure here
                }
            }
        }

        /// <summary>
        /// Requests the type of the device.
        /// </summary>
        protected void RequestDeviceTypeCheck() {
            Logger.LogVerbose(this, "RequestDeviceTypeCheck...");

            DtmOperation newOperation = new DtmOperation("CommunicationController.DeviceTypeCheck",
                (context, cancellationToken) => {
                    Logger.LogVerbose(this, "BeginDeviceTypeCheck... (--> async call DeviceTypeCheck)");

                    // If the check throws, Failure is still reported to the parent channel, so the
                    // channel always receives a result.
                    DeviceTypeCheckResult result = DeviceTypeCheckResult.Failure;
                    try {
                        result = DeviceTypeCheck(cancellationToken);
                    } catch (Exception ex) {
                        Logger.LogError(this, ex, "DeviceTypeCheck failed.");
                    }

                    try {
                        ParentChannel.Communication.SetDeviceTypeCheckResult(result);
                    } catch (Exception ex) {
                        Logger.LogError(this, ex, "Set DeviceTypeCheck result failed.");
                    } finally {
                        Logger.LogVerbose(this, "EndDeviceTypeCheck... (<-- async call DeviceTypeCheck)");
                        // The slot is cleared in finally, so a new check can be requested after
                        // this one ends, even if setting the result failed.
                        Interlocked.Exchange(ref _DeviceTypeCheckOperation, null);
                    }
                });

            // Only one type check runs at a time; a request made while one is running is dropped,
            // not queued.
            if (Interlocked.CompareExchange(ref _DeviceTypeCheckOperation, newOperation, null) == null) {
                DtmComponent.DtmOperation.Start(newOperation, DtmOperationExecutionType.AsyncBody);
            }
        }
        #endregion

        /// <summary>
        /// Gets the device model.
        /// </summary>
        /// <value>
        /// The device model.
        /// </value>
        private DeviceModel DeviceModel {
            get;
            set;
        }

        /// <summary>
        /// Close Ui instance of running function, if exist.
        /// </summary>
        protected virtual void CloseRunningUiFunction() {
            Guid[] ids = DeviceModel.GetRunningOnlineFunctionInvokeIds();
            foreach (Guid id in ids) {
                InvokeId invokeId = new InvokeId(id);

                // for Async method, it is called
                Fdt.Frame.Ui.IFrameUi frameUiInterface = DtmComponent.FrameApplication.FrameUi;
                if (frameUiInterface != null) {
                    frameUiInterface.BeginCloseDtmUi(invokeId, (result) => { frameUiInterface.EndCloseDtmUi(result); }, null);
                }
            }
        }

        #region '  Private / Protected member '

        #region '  Protected field '

        /// <summary>
        /// Called when an asynchronous Stop Communication operation has been finished.
        /// </summary>
        protected Action _PendingFinishStopCommunication;

        // Value that indicates whether communication is allowed (set by StartCommunication, cleared when stop communication finishes).
        private bool _CommunicationAllowed;
        // value indicating if connection is or has to be terminated....
        private bool _DisconnectInProgress;
        private bool _ConnectionStarted;
        // ... default setting is false...
        protected bool _ConnectInProgress;
        // ... only one thread may write this value    
        private ManualDtmOperation _StopCommunicationOperation;
        private DtmOperation _DeviceTypeCheckOperation;
        private IAsyncResult _ParentConnectOperationHandle;

        protected readonly object _SyncObject;
        #endregion

        #endregion
    }
}
