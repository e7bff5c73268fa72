/*
 * Tracks connections that child DTMs open and the communication requests they send. Connect,
 * request and disconnect each run as an asynchronous DTM operation started through the component.
 * Connections maps each communication reference to the child's abort callback. The set of pending
 * request operations is what disconnect and abort wait on, and it is also the lock guarding the
 * abort flag. When the connection count goes from 0 to 1, or back to 0, the controller is told
 * whether children are active. Derived classes do the transaction work in
 * ProcessCommunicationRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Hart;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;

namespace Fdt.Dtm.Infrastructure
{
	/// <summary>
	/// Represents the communication relationship with child DTMs of the Device DTM.
	/// </summary>
	/// <remarks>
	/// This class implements the Fdt.Dtm.CommonComponent.Contract.Topology.IChildCommunication interface. It is a helper class that keeps a 
	/// relationnship with a specific protocol manager DTM.
	/// </remarks>
	public abstract class ChildCommunication : IChildCommunication
	{
		#region Data fields

		/// <summary>
		/// Shared with derived classes; it receives active-child notifications and completes
		/// connects or disconnects it has pending.
		/// </summary>
		private readonly CommunicationControllerWithChannels _CommunicationController;

		/// <summary>
		/// Open child connections keyed by communication reference; this object does its own
		/// locking.
		/// </summary>
		private readonly Connections _Connections;

		/// <summary>
		/// Request operations added by BeginCommunicationRequest and removed only by
		/// EndCommunicationRequest; also the lock object for _AbortInProgress.
		/// </summary>
		private readonly HashSet<DtmOperation> _CommunicationRequests;
		
		/// <summary>
		/// Set by AbortConnections so new connects and requests fail; reset only when a connect
		/// finds CanConnectChild true.
		/// </summary>
		private bool _AbortInProgress;

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of the communication manager.
		/// </summary>
		/// <param name="dtmComponent">The DTM component.</param>
		protected ChildCommunication(IDtmComponent dtmComponent, CommunicationControllerWithChannels communicationController)
		{
			DtmComponent = dtmComponent;
			_CommunicationController = communicationController;
			_Connections = new Connections();
			// The label goes into the AbortDetails sent to each child when connections are
			// aborted.
			_Connections.DtmSystemGuiLabel = dtmComponent.RuntimeInformation.DtmSystemGuiLabel;
			_CommunicationRequests = new HashSet<DtmOperation>();
			_AbortInProgress = false;

			// Zero means BeginConnect skips the simulated connection delay.
			this.ChildConnectionDelay = 0;
			this.DelayCommunicationRequest = false;
		}

		#endregion

		#region IChildCommunication Members

		public int ChildConnectionDelay { get; set; }
		
		public void AbortConnections()
		{
			// abort future new communication requests
			lock (_CommunicationRequests)
			{
				// Set under the same lock the connect and request bodies use to read it, so a body
				// sees either the old or the new value.
				_AbortInProgress = true;
			}

			// abort all established connections
			_Connections.Abort();

			// wait until all communication requests are aborted
			while (true)
			{
				lock (_CommunicationRequests)
				{
					if (_CommunicationRequests.Count == 0)
					{
						break;
					}
				}

				// Sleep(0) only yields the timeslice; the loop ends once every registered request
				// has gone through EndCommunicationRequest.
				Thread.Sleep(0);
			}

			// force clear all connections
			_Connections.Clear();

			// inform topology
			OnHasConnectedChildsChanged(false);
		}

		#endregion

		#region Methods exposed to derived classes

		/// <summary>
		/// Gets the underlying DtmComponent
		/// </summary>
		protected IDtmComponent DtmComponent 
		{ 
			get; private set;
		}

		/// <summary>
		/// Gets the DTM event logger.
		/// </summary>
		protected IDtmLogger Logger
		{
			get { return this.DtmComponent.Logger; }
		}

		protected CommunicationControllerWithChannels GetCommunicationController()
		{
			return _CommunicationController;
		}

		#endregion

		#region Methods that may be overriden by derived classes

		/// <summary>
		/// Default forwards the flag to the controller; it is called with true on the first
		/// connection and with false when the last one closes or all are aborted.
		/// </summary>
		protected virtual void OnHasConnectedChildsChanged(bool hasActiveChilds)
		{
			_CommunicationController.HasActiveChilds = hasActiveChilds;
		}

		protected virtual string GetCommunicationState()
		{
			return _CommunicationController.GetCommunicationState();
		}

		#endregion

		#region Methods that has to be overriden by derived classes

		/// <summary>
		/// When true, a new BeginConnect clears an earlier abort instead of failing.
		/// </summary>
		protected virtual bool CanConnectChild
		{
			get { return _CommunicationController.CanConnectChild; }
		}

		/// <summary>
		/// Runs after each successful child connect and completes a parent connect the controller
		/// has pending.
		/// </summary>
		protected virtual void OnChildConnected()
		{
			if (_CommunicationController.IsConnectPending)
			{
				_CommunicationController.Connect(true);
			}
		}

		/// <summary>
		/// Runs as a continuation of each disconnect operation; exceptions from the controller's
		/// Disconnect are dropped here.
		/// </summary>
		protected virtual void OnChildDisconnected()
		{
			if (_CommunicationController.IsDisconnectPending)
			{
				try
				{
					_CommunicationController.Disconnect(false, false);
				}

				// ReSharper disable once EmptyGeneralCatchClause
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Exceptions thrown from here are put on the operation by BeginCommunicationRequest:
		/// FdtOperationCancelledException as cancellation, anything else as a failure.
		/// </summary>
		protected abstract void ProcessCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, object asyncState, ManualDtmOperationAccessor<FdtList<TransactionResponse>> operation);

		#endregion

// ReSharper disable once InconsistentNaming
		protected bool DelayCommunicationRequest { get; set; }

		#region IChildCommunication Members

		public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
		{
			Logger.LogVerbose(this, "BeginConnect - start async operation... ChannelId={0} ({1})", channelId, GetCommunicationState());
			var operation = new DtmOperation<ConnectResponse>("ChildCommunication.Connect", delegate(DtmOperationContext op, DtmOperationCancellationToken cancellationToken)
			{
				Logger.LogVerbose(this, "BeginConnect - AsyncBody... ChannelId={0} ({1})", channelId, GetCommunicationState());
				lock (_CommunicationRequests)
				{
					// A reconnect is allowed after an abort only if the controller says children
					// may connect now; otherwise the flag still set below fails it.
					if (CanConnectChild)
					{
						_AbortInProgress = false;
					}

					if (_AbortInProgress)
					{
						throw new FdtConnectionAbortedException("Connection was aborted.");
					}
				}

				// simulate a long connection establishment
				if (ChildConnectionDelay > 0)
				{
					// Runs in 100 ms steps up to ChildConnectionDelay seconds; for example a delay
					// of 2 gives 20 steps, and cancellation is checked after each sleep.
					for (int delay = 0; delay < ChildConnectionDelay * 1000; delay += 100)
					{
						if (progress != null)
						{
							// Integer maths: with ChildConnectionDelay 2 and delay 1000, 1000 / 2
							// / 10 = 50 percent.
							var percent = delay / ChildConnectionDelay / 10;
							var info = new ProgressInfo(percent);
							info.Message = "Connecting...";
							progress(info, asyncState);
						}

						Thread.Sleep(100);
						cancellationToken.ThrowIfCancellationRequested();
					}

					if (progress != null)
					{
						progress(new ProgressInfo(100), asyncState);
					}
				}

				// The new reference identifies this connection in later requests and in
				// disconnect.
				Guid communicationReference = Guid.NewGuid();

				var connectionCount = _Connections.Add(communicationReference, abortCallback);
				// A count of 1 means this is the only open connection, so the active-children
				// state turns true.
				if (connectionCount == 1)
				{
					OnHasConnectedChildsChanged(true);
				}

				OnChildConnected();

				// Build the response message with some dummy predefined data.
				return new HartConnectResponse(communicationReference, 0, true, new HartDeviceAddress(0, "shortTag", "longTag", HartDeviceAddress.AddressingModeSelection.LongFrameAddress, new HartLongAddress()));
			}, callback, asyncState);

			// The caller receives the operation itself as the IAsyncResult for CancelConnect and
			// EndConnect.
			DtmComponent.DtmOperation.Start(operation);
			return operation;
		}

		public void CancelConnect(IAsyncResult asyncResult)
		{
			// The cast below expects the IAsyncResult returned by BeginConnect.
			Logger.LogVerbose(this, "CancelConnect... ({0})", GetCommunicationState());
			((DtmOperation)asyncResult).Cancel();
		}

		public ConnectResponse EndConnect(IAsyncResult asyncResult)
		{
			Logger.LogVerbose(this, "EndConnect... ({0})", GetCommunicationState());
			// The cast expects the operation created by BeginConnect.
			var res = ((DtmOperation<ConnectResponse>)asyncResult).GetResult();

			return res;
		}


		public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
		{
			Logger.LogVerbose(this,"BeginCommunicationRequest - start async operation... ChannelId={0}, CommunicationReference={1} ({2})", channelId, communicationReference, GetCommunicationState());
			// The accessor is created before the operation so the body can reach it; its Operation
			// is set right after construction, before Start.
			var operationAccessor = new ManualDtmOperationAccessor<FdtList<TransactionResponse>>();
			// The operation's async state is the communicationReference, not the caller's
			// asyncState. BeginDisconnect matches pending requests on it; the caller's asyncState
			// only reaches ProcessCommunicationRequest.
			var operation = new ManualDtmOperation<FdtList<TransactionResponse>>("ChildCommunication.CommunicationRequest", delegate(ManualDtmOperation<FdtList<TransactionResponse>> currentOperation, DtmOperationCancellationToken cancellationToken)
			{
				Logger.LogVerbose(this, "BeginCommunicationRequest - AsyncBody... ({0})", channelId, communicationReference, GetCommunicationState());

				// before processing, check if connection should be aborted.  This is needed also here because the BeginCommunicationRequest method 
				// (and not just BeginConnect method) may be called by the child DTM to try to open a new connection.
				lock (_CommunicationRequests)
				{
					if (_AbortInProgress)
					{
						throw new FdtConnectionAbortedException("Connection was aborted");
					}
				}

				// These argument checks run in the operation body, not in
				// BeginCommunicationRequest itself.
				if (string.IsNullOrEmpty(channelId))
				{
					throw new FdtOperationFailedException("The 'channelId' is an empty string.");
				}

				if (communicationReference == Guid.Empty)
				{
					throw new FdtOperationFailedException("The 'communicationReference' is an empty Guid.");
				}

				if (requests == null)
				{
					throw new FdtOperationFailedException("The 'requests' is a null reference.");
				}

				if (!requests.Any<TransactionRequest>())
				{
					throw new FdtOperationFailedException("The 'requests' is an empty list.");
				}

				if (DelayCommunicationRequest)
				{
					var randomObject = new Random(Environment.TickCount);
					// Next(100, 300) gives 100 to 299 ms, waited in 10 ms slices; for example 150
					// gives 15 sleeps, each preceded by a cancellation check.
					var delay = randomObject.Next(100, 300);
					while (delay > 0)
					{
						delay -= 10;
						if (cancellationToken.IsCancellationRequested)
						{
							throw new FdtConnectionAbortedException("Communication request was cancelled due to connection abort.");
						}

						Thread.Sleep(10);
					}
				}

				// reference assignment and validation of the request
				try
				{
					// The catch order matters: cancellation is reported as cancelled, and every
					// other exception as a failure of the operation.
					ProcessCommunicationRequest(channelId, requests, communicationReference, progress, asyncState, operationAccessor);
				}
				catch (FdtOperationCancelledException ex)
				{
					operationAccessor.SetCancelled(ex.Message);
				}
				catch (Exception ex)
				{
					operationAccessor.SetException(ex);
				}
            }, callback, communicationReference);
			operationAccessor.Operation = operation;

			lock (_CommunicationRequests)
			{
				// Registered before Start, so an abort or disconnect running meanwhile already
				// counts it.
				_CommunicationRequests.Add(operation);
			}

			DtmComponent.DtmOperation.Start(operation);
			return operation;
		}

		public void CancelCommunicationRequest(IAsyncResult asyncResult)
		{
			// Single requests cannot be cancelled here; a disconnect with AbortPendingTransactions
			// cancels a connection's pending requests instead.
			throw new FdtCancelFailedException("CancelCommunicationRequest not supported by demo DTM.");
		}

		public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
		{
			Logger.LogVerbose(this, "EndCommunicationRequest... ({0})", GetCommunicationState());

			// A soft cast, so a foreign IAsyncResult gives FdtInvalidReferenceException rather
			// than InvalidCastException.
			var operation = asyncResult as DtmOperation<FdtList<TransactionResponse>>;
			if (operation == null)
			{
				throw new FdtInvalidReferenceException("The IAsyncResult object is invalid.");
			}

			try
			{
				return operation.GetResult();
			}
			finally
			{
				// Runs even when GetResult throws, so the request always leaves the set that
				// AbortConnections and BeginDisconnect wait on.
				lock (_CommunicationRequests)
				{
					_CommunicationRequests.Remove(operation);
				}

				operation.Dispose();
			}
		}

		public IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			Logger.LogVerbose(this, "BeginDisconnect - start async operation... ChannelId={0}, AbortPendingTransactions={1} ({2})", channelId, request.AbortPendingTransactions, GetCommunicationState());
			var operation = new DtmOperation<DisconnectResponse>("ChildCommunication.Disconnect", op =>
			{
				Logger.LogVerbose(this, "BeginCommunicationRequest - AsyncBody... ChannelId={0}, AbortPendingTransactions={1} ({2})", channelId, request.AbortPendingTransactions, GetCommunicationState());

				// check that the client DTM is validated to disconnect... 
				if (!_Connections.Contains(request.CommunicationReference))
				{
					throw new FdtOperationFailedException("Invalid disconnect call");
				}

				// wait for pending communication requests requested by this child DTM to be completed
				int attempt = 1;
				// attempt counts rounds; it becomes 0, ending the loop, on the first round that
				// finds no pending request for this reference.
				while (attempt > 0)
				{
					List<DtmOperation> liveRequests;
					lock (_CommunicationRequests)
					{
						// Matches on AsyncState, which BeginCommunicationRequest sets to the
						// communication reference.
						liveRequests = _CommunicationRequests.Where(communicationRequestOperation =>
							request.CommunicationReference == ((Guid)communicationRequestOperation.AsyncState)).ToList();
					}

					Logger.LogVerbose(this, "BeginDisconnect - AsyncBody - Wait for communication requests... Atempt #{0}, LiveRequests={1}, AbortPendingTransactions={2} ({3})", attempt, liveRequests.Count, request.AbortPendingTransactions, GetCommunicationState());
					foreach (DtmOperation communicationRequestOperation in liveRequests)
					{
						if (!communicationRequestOperation.IsCompleted)
						{
							try
							{
								// With AbortPendingTransactions the request is cancelled first,
								// and the wait is skipped if it reports itself cancelled.
								if (request.AbortPendingTransactions)
								{
									communicationRequestOperation.Cancel();
								}

								if (!communicationRequestOperation.IsCancelled)
								{
									communicationRequestOperation.Wait();
								}
							}
							catch
							{ }
						}
					}
					
					// Requests leave the set only through EndCommunicationRequest, so the loop
					// continues until the child has ended all of its requests.
					attempt = liveRequests.Count > 0 ? attempt + 1 : 0;
					Thread.Sleep(0);
				}

				// A remaining count of 0 means the last child disconnected, so the active-children
				// state turns false.
				var connectionCount = _Connections.Remove(request.CommunicationReference);
				if (connectionCount == 0)
				{
					OnHasConnectedChildsChanged(false);
				}

				return new HartDisconnectResponse(request.CommunicationReference);
            }, callback, asyncState);

			operation.ContinueWith((previous, op) =>
			{
				// Called after the disconnect body, letting the controller finish a disconnect it
				// has pending.
				OnChildDisconnected();
			});

			DtmComponent.DtmOperation.Start(operation);
			return operation;
		}

		public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
		{
			Logger.LogVerbose(this, "EndDisconnect... ({0})", GetCommunicationState());
			// The cast expects the operation created by BeginDisconnect.
			return ((DtmOperation<DisconnectResponse>)asyncResult).GetResult();
		}

		#endregion

		#region Inner classes

		/// <summary>
		/// Each member locks this instance, so calls from concurrent operations do not interleave
		/// on the dictionary.
		/// </summary>
		private class Connections
		{
			readonly Dictionary<Guid, AbortCallback> _Connections;

			public Connections()
			{
				_Connections = new Dictionary<Guid, AbortCallback>();
			}

			public String DtmSystemGuiLabel { get; set; }

			/// <summary>
			/// Dictionary.Add throws on a duplicate reference; the returned count includes the new
			/// entry.
			/// </summary>
			public int Add(Guid communicationReference, AbortCallback abortCallback)
			{
				lock (this)
				{
					_Connections.Add(communicationReference, abortCallback);
					return _Connections.Count;
				}
			}

			/// <summary>
			/// Removing an unknown reference changes nothing; the returned count is what remains.
			/// </summary>
			public int Remove(Guid communicationReference)
			{
				lock (this)
				{
					_Connections.Remove(communicationReference);
					return _Connections.Count;
				}
			}

			public bool Contains(Guid communicationReference)
			{
				lock (this)
				{
					return _Connections.ContainsKey(communicationReference);
				}
			}

			/// <summary>
			/// Sends each child a HartAbortMessage for its reference. Callback exceptions are
			/// ignored, so one failing child does not stop the rest from being notified.
			/// </summary>
			public void Abort()
			{
				lock (this)
				{
					foreach (var connection in _Connections)
					{
						var abortCallback = connection.Value;
						var abortMessage = new HartAbortMessage(connection.Key, new FdtList<AbortDetails>(new AbortDetails("ParentChannel connection is disconnected or aborted.", DtmSystemGuiLabel)));
						try
						{
							abortCallback(abortMessage);
						}
						catch (Exception)
						{
						}
					}
				}
			}

			/// <summary>
			/// Called by AbortConnections only after all pending requests have been ended.
			/// </summary>
			public void Clear()
			{
				lock (this)
				{
					_Connections.Clear();
				}
			}
		}
	}
	#endregion
}
