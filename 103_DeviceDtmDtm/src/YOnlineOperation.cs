/*
 * Runs device upload, download and status reads for the FDT host as asynchronous DtmOperation
 * objects. Each Begin method wraps the device model's work in an operation, starts it on the DTM
 * component's queue in ProgressSequential mode and returns it as the IAsyncResult. The matching
 * End method casts that object back and waits for it or collects its result. Cancel methods only
 * set a flag on the shared device model.
 */
using System;
using System.Windows.Controls;

using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace DeviceDtm.Dtm
{
    //78.3.2 IOnlineOperation Interface
    public sealed class YOnlineOperation : IOnlineOperation
    {
        private YDeviceModel DeviceModel { get; set; } // one-to-one reference

        public YOnlineOperation(YDeviceModel deviceModel, IDtmComponent dtmComponent)
        {
            this.DeviceModel = deviceModel;
        }

        //78.3.2 IOnlineOperation Interface
        public IAsyncResult BeginReadDataFromDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IDtmComponent dtmComponent = this.DeviceModel.DtmComponent;
            // The work lambda passes the host's progress callback, completion callback, state and
            // the operation's cancellation token on to the model's upload. The completion callback
            // is also handed to the operation itself.
            DtmOperation dtmOperation = new DtmOperation("ReadDataFromDevice",
            (operationContext, cancellationToken) =>
            {
                DeviceModel.UploadFromDevice(progress, callback, asyncState, cancellationToken);
            },
            callback);
            dtmComponent.DtmOperation.Start(
            dtmOperation,
            DtmOperationExecutionType.ProgressSequential);
            // This object is the handle the host later passes to the End and Cancel methods.
            return dtmOperation;
        }

        //78.3.2 IOnlineOperation
        public void CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            try
            {
                // Only the model's flag is set here; the operation is not cancelled directly. Any
                // exception from the setter is swallowed, so Cancel never throws.
                DeviceModel.UploadIsCancelled = true;
            }
            catch (Exception)
            {
            }
        }

        //78.3.2 IOnlineOperation
        public void EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            // The .NET-DTM waits for completion of the asynchronous Download or Upload operation.
            try
            {
                // asyncResult must be the object returned by BeginReadDataFromDevice. Any other
                // kind casts to null, the access below throws, and the catch rethrows it.
                DtmOperation dtmOperation = asyncResult as DtmOperation;
                // A cancelled operation is not waited on, and any exceptions from the wait are
                // passed on to the caller.
                if (!dtmOperation.IsCancelled)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //78.3.2 IOnlineOperation
        public IAsyncResult BeginWriteDataToDevice(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IDtmComponent dtmComponent = this.DeviceModel.DtmComponent;
            DtmOperation dtmOperation = new DtmOperation("WriteDataToDevice",
            (operationContext, cancellationToken) =>
            {
                // Mirrors the read path but runs the model's download.
                DeviceModel.DownloadToDevice(progress, callback, asyncState, cancellationToken);
            },
            callback);
            dtmComponent.DtmOperation.Start(
            dtmOperation,
            DtmOperationExecutionType.ProgressSequential);
            return dtmOperation;
        }

        //78.3.2 IOnlineOperation
        public void CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            try
            {
                DeviceModel.DownloadIsCancelled = true;
            }
            catch (Exception)
            {
            }
        }

        //78.3.2 IOnlineOperation
        public void EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            // The .NET-DTM waits for completion of the asynchronous Download or Upload operation.
            try
            {
                DtmOperation dtmOperation = asyncResult as DtmOperation;
                if (!dtmOperation.IsCancelled)
                {
                    dtmOperation.Wait();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //78.3.2 IOnlineOperation
        public IAsyncResult BeginReadDeviceStatus(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation<DeviceStatus> dtmOperation = new DtmOperation<DeviceStatus>("ReadDeviceStatus",
            (operationContext) =>
            {
                // Every read produces a fresh status with no flags set; the device is not asked.
                DeviceStatus newDeviceStatus = new Fdt.Dtm.DeviceStatus(Fdt.Dtm.StatusFlag.NoFlags);
                return newDeviceStatus;
            });

            // Start async operation in queued mode
            DeviceModel.DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.ProgressSequential);

            return dtmOperation;
        }

        //78.3.2 IOnlineOperation
        public DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            // The cast requires the object from BeginReadDeviceStatus, and GetResult yields the
            // status the lambda returned.
            return ((DtmOperation<DeviceStatus>)asyncResult).GetResult();
        }

        //78.3.2 IOnlineOperation
        public SupportedTransfer SupportedTransfers
        {
            get
            {
                // Only upload and download are advertised to the host.
                return SupportedTransfer.ReadDataFromDevice | SupportedTransfer.WriteDataToDevice;
            }
        }

        //78.3.2 IOnlineOperation
        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        //78.3.2 IOnlineOperation
        private void InvokeDeviceStatusChanged(DeviceStatus newdevicestatus)
        {
            // Copying the handler first means a subscriber removed between the check and the call
            // cannot leave a null delegate to invoke.
            var didConnecteth = DeviceStatusChanged;
            if (didConnecteth != null)
            {
                // Subscribers get the DTM's system tag as the sender.
                didConnecteth(this.DeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, newdevicestatus);
            }
        }
    }
}
