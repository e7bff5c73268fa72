/*
 * Runs a scan for devices on a channel as an asynchronous DTM operation. BeginScanRequest wraps
 * ProcessScanRequest in an operation started through the component. CancelScanRequest and
 * EndScanRequest cast the IAsyncResult back to that operation to cancel it or fetch the list. The
 * default ProcessScanRequest returns two fixed HART entries with FSK physical layers. It reports
 * the partial list at 50 percent and the full one at 100, checking cancellation around a
 * one-second pause. Derived classes can override it.
 */
using System;
using System.Threading;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Topology;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Hart;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;

namespace Fdt.Dtm.Infrastructure
{
	/// <summary>
	/// Represents the topology relations / operations between an child DTM and the SG DTM. 
	/// </summary>
	/// <remarks>
	/// This class implements the Fdt.Dtm.CommonComponent.Contract.IChildScanning interface. This interface declares DTM operations 
	/// that are used to scan devices connected to a communication interface of another (usually a communnication DTM).
	/// </remarks>
	public class ChildScanning : IChildScanning
	{
		/// <summary>
		/// Supplies the operation runner used by BeginScanRequest.
		/// </summary>
		private readonly IDtmComponent _DtmComponent;
		
		public ChildScanning(IDtmComponent dtmComponent)
		{
			if (dtmComponent == null)
			{
				throw new ArgumentNullException("dtmComponent");
			}
			_DtmComponent = dtmComponent;
		}

		#region IChildScanning Members

		public IAsyncResult BeginScanRequest(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState)
		{
			var operation = new DtmOperation<FdtList<DeviceScanInfo>>("CommDTM.ChildScanning.BeginScanRequest", (context, cancellationToken) =>
			{
				// The adapter wraps each percent and list pair in a ProgressInfo along with the
				// caller's asyncState. progress is called without a null check, so the caller must
				// supply one.
				return this.ProcessScanRequest(channelId, request, 
					(percent, intermediateResult) => { progress(new ProgressInfo<FdtList<DeviceScanInfo>>(percent, intermediateResult), asyncState); },
					cancellationToken);
			}, callback, asyncState);

			_DtmComponent.DtmOperation.Start(operation);
			return operation;
		}

		public void CancelScanRequest(IAsyncResult asyncResult)
		{
			// The cast below expects the operation returned by BeginScanRequest.
			if (asyncResult == null)
			{
				throw new ArgumentNullException("asyncResult");
			}
			((DtmOperation<FdtList<DeviceScanInfo>>)asyncResult).Cancel();
		}

		public FdtList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
		{
			if (asyncResult == null)
			{
				throw new ArgumentNullException("asyncResult");
			}

			// The cast expects the operation created by BeginScanRequest.
			return ((DtmOperation<FdtList<DeviceScanInfo>>)asyncResult).GetResult();
		}

		#endregion

		#region Methods to be overriden by derived classes
		protected virtual FdtList<DeviceScanInfo> ProcessScanRequest(string channelId, ScanRequest request, Action<int,FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken cancellationToken)
		{
			// create a dummy scan result ...
			FdtList<DeviceScanInfo> scanResult = new FdtList<DeviceScanInfo>();

			// Checked before any entry is built, so a scan cancelled before it starts produces
			// nothing.
			cancellationToken.ThrowIfCancellationRequested();
			var hartDeviceAddress = new HartDeviceAddress(0, "shortTag-TMT82", "longTag-TMT82", HartDeviceAddress.AddressingModeSelection.LongFrameAddress, new HartLongAddress());
			var physicalLayer = HartInfo.CreatePhysicalLayerFsk();

			var scanInfo = new DeviceScanInfo<HartDeviceScanInfo>(new HartDeviceScanInfo(HartBasicInfo.ProtocolId,
																						hartDeviceAddress,
																						0,
																						17,
																						0xCC,
																						1,
																						0,
																						0,
																						0,
																						0,
																						0,
																						physicalLayer,
																						0
																						)
																						);

			scanResult.Add(scanInfo);
			// The same list instance is passed at 50 and at 100 percent, so the object a listener
			// already holds grows to two entries.
			progress(50, scanResult);

			// Simulate a long time to complete the scanning...
			Thread.Sleep(1000);
			// A cancel during the pause takes effect here, after the first entry has already been
			// reported.
			cancellationToken.ThrowIfCancellationRequested();

			// The second entry uses polling address 1, where the first uses 0.
			hartDeviceAddress = new HartDeviceAddress(1, "shortTag-Alpha", "longTag-Alpha", HartDeviceAddress.AddressingModeSelection.LongFrameAddress, new HartLongAddress());
			physicalLayer = HartInfo.CreatePhysicalLayerFsk();

			scanInfo = new DeviceScanInfo<HartDeviceScanInfo>(new HartDeviceScanInfo(HartBasicInfo.ProtocolId,
																						hartDeviceAddress,
																						0x00,
																						0x01,
																						0x01,
																						0x00,
																						0x00,
																						0x00,
																						0x00,
																						0x00,
																						0x00,
																						physicalLayer,
                            															0
																						)
																						);
			scanResult.Add(scanInfo);
			progress(100, scanResult);

			return scanResult;
		}

		#endregion
	}
}
