/*
 * Answers a hardware scan for the HART protocol only, reporting progress for about two seconds
 * and, on success, returning the same DeviceScanInfo built in the constructor. BeginHardwareScan
 * wraps this work in a DtmOperation started through the model's DtmComponent and returns that
 * operation as the IAsyncResult. CancelHardwareScan and EndHardwareScan cast it back to use it.
 */
using System;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Hart;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;

namespace Fdt.Dtm.Infrastructure
{
    public sealed class HardwareInformationDummy : IHardwareInformation
    {
        #region (-) Private variables

        private DeviceScanInfo _DeviceScanInfo = null;
        private DeviceModel _DeviceModel = null;

        #endregion

        #region (*) Constructors

        public HardwareInformationDummy(DeviceModel deviceModel)
        {
            _DeviceModel = deviceModel;
            // Built once; every successful scan returns this same object.
            _DeviceScanInfo = new DeviceScanInfo<HartDeviceScanInfo>(
                new HartDeviceScanInfo(HartBasicInfo.ProtocolId,
                    new Dtm.Network.Hart.HartDeviceAddress(0, "tag", "tag",
                        HartDeviceAddress.AddressingModeSelection.Long,
                        new Fdt.Communication.Hart.HartLongAddress()),
                    0, 0, 0, 0, 0, 0, 0, 0, 0, HartInfo.CreatePhysicalLayerFsk(), 0));
        }

        #endregion

        #region (*) IHardwareInformation Members

        public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation<DeviceScanInfo>(
                  "GetHardwareInformation",
                  (context, cancelToken) =>
                  {
                      // Any other protocol id fails the operation before progress is reported.
                      if (protocolId != HartBasicInfo.ProtocolId)
                      {
                          throw new FdtOperationFailedException("Invalid protocol identifier.");
                      }

                      int progressValue;

                      // Reports 0 to 99 with a 20 ms pause between steps, about 2 s in all. A
                      // cancel request ends the loop early, but 100 is still reported before the
                      // cancellation is raised.
                      for (progressValue = 0; progressValue < 100; progressValue++)
                      {
                          progress(new ProgressInfo(progressValue), asyncState);

                          if (cancelToken.IsCancellationRequested)
                          {
                              break;
                          }
                          System.Threading.Thread.Sleep(20);
                      }

                      progress(new ProgressInfo(100), asyncState);

                      cancelToken.ThrowIfCancellationRequested();

                      return _DeviceScanInfo;
                  },
                  callback);

            // Started with the Synchronous execution type; the operation object itself is returned
            // as the IAsyncResult.
            _DeviceModel.DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous);

            return operation;
        }

        /// <summary>
        /// Accepts only the object returned by BeginHardwareScan; any other IAsyncResult throws
        /// InvalidCastException.
        /// </summary>
        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            ((DtmOperation)(DtmOperation<DeviceScanInfo>)asyncResult).Cancel();
        }

        public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            return ((DtmOperation<DeviceScanInfo>)asyncResult).GetResult();
        }

        #endregion
    }
}
