/*
 * Serves process data, meaning I/O signal info, for the active device type. GetProcessDataInfo
 * builds the data once from a configuration file chosen by device type guid, caches it, and saves
 * it as persistent data unless the user is offline. Later calls, and BeginGetProcessData, return a
 * new list over the cached items. SetIOSignalInfo edits one cached signal, saves again and
 * notifies ProcessDataChanged handlers asynchronously. ReloadProcessDataInfoFromDS replaces the
 * cache, which skips the build.
 */
using System;
using System.Linq;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.IO;

namespace Fdt.Dtm.Infrastructure
{
    public class YProcessData : IYProcessData
    {
        private readonly DeviceModel _deviceModel;
        private YProcessDataInfo _YProcessDataInfo;
        private BaseIOSignalInfoBuilder _builder;
        /// <summary>
        /// This constructor leaves _deviceModel null, so any member that reaches the device model
        /// throws on such an instance.
        /// </summary>
        public YProcessData() { }
        public YProcessData(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            // The operation body rejects any protocol other than that of the active device type's
            // first bus category before it reads data.
            var operation = new DtmOperation<ProcessDataInfo>("BeginGetProcessData",
                (operationContext, cancellationToken) =>
                {
                    if (protocolId != GetActiveDeviceTypeProtocolId())
                    {
                        throw new FdtInvalidValueException("Protocol not supported.");
                    }
                    ProcessDataInfo processDataInfo =
                        GetProcessDataInfo(_deviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);
                    return processDataInfo;
                }, callback, asyncState);
            // Started with the synchronous execution type; EndGetProcessData casts this same
            // operation back to read its result.
            _deviceModel.DtmComponent.DtmOperation.Start(operation,
                CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Synchronous);

            return operation;
        }

        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            // Accepts only the object returned by BeginGetProcessData; any other IAsyncResult
            // fails the cast.
            return ((DtmOperation<ProcessDataInfo>)asyncResult).GetResult();
        }

        public event ProcessDataChangedEventHandler ProcessDataChanged;

        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            // Checks run in order: offline user, null tag, wrong protocol, empty cache, then
            // unknown id. The first check that fails throws.
            if (_deviceModel.DtmComponent.RuntimeInformation.UserInfo.Level == UserInfo.UserLevel.OffLine)
            {
                throw new FdtInvalidUserPermissionsException("The operation is not allowed with the current user permissions.");
            }
            if (frameApplicationTag == null)
            {
                throw new FdtInvalidValueException("frameApplicationTag is null.");
            }
            if (protocolId != GetActiveDeviceTypeProtocolId())
            {
                throw new FdtInvalidValueException("Protocol not supported.");
            }
            if (_YProcessDataInfo == null)
            {
                throw new FdtOperationFailedException("ProcessData is null.");
            }

            // Only IOSignalInfo entries are searched, and the first one whose Id matches is
            // changed in place inside the cache.
            var signalInfo =
                _YProcessDataInfo.ProcessDataInfo.ProcessDataItems.OfType<IOSignalInfo>().FirstOrDefault(x => x.Id == id);
            if (signalInfo == null)
            {
                throw new FdtInvalidDataObjectException("SignalInfo Id not found.");
            }

            signalInfo.IsLocked = isLocked;
            signalInfo.FrameApplicationTag = frameApplicationTag;
            // Saves the whole cached data under the same fixed key that GetProcessDataInfo uses.
            _deviceModel.SavePersistentData("WelbetorProcessData", _YProcessDataInfo);
            if (ProcessDataChanged != null)
            {
                // Each handler is started separately through BeginInvoke with a one-id list, so
                // this method returns without waiting for any of them.
                foreach (ProcessDataChangedEventHandler handler in ProcessDataChanged.GetInvocationList())
                {
                    handler.BeginInvoke(_deviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, protocolId,
                        new FdtList<IdReference> { new IdReference(id) }, null, null);
                }
            }
        }

        public void ReloadProcessDataInfoFromDS(YProcessDataInfo processDataInfo)
        {
            // Replaces the cache; passing null makes the next GetProcessDataInfo rebuild from
            // configuration.
            _YProcessDataInfo = processDataInfo;
        }

        public ProcessDataInfo GetProcessDataInfo(Guid activeDeviceTypeGuid)
        {
            // The data is built only while the cache is empty, so the device type guid matters
            // only on that call.
            if (_YProcessDataInfo == null)
            {
                var processDataCfgPath = FileHelper.GetProcessDataCfgPath(activeDeviceTypeGuid);
                var ioSignalInfoConfigurationManager = new IOSignalInfoConfigurationManager(processDataCfgPath);
                IOSignalInfoConfiguration ioSignalInfoConfiguration =
                    ioSignalInfoConfigurationManager.GetIOSignalInfoConfiguration();

                _YProcessDataInfo = new YProcessDataInfo
                {
                    ProcessDataInfo = new ProcessDataInfo
                    {
                        ProcessDataItems = new FdtList<ProcessDataItem>(),
                    }
                };

                foreach (IOSignalInfoSetting ioSignalInfoSetting in ioSignalInfoConfiguration.IOSignalInfoSettings)
                {
                    // Uses a fresh builder for each setting. Initialize comes first, then the
                    // build steps in this order, and GetIOSignalInfo collects the finished item.
                    _builder = GetBuilder(ioSignalInfoSetting.IOSignalProtocolSpecificInfo);
                    _builder.Initialize();
                    _builder.BuildIOSignalInfo(ioSignalInfoSetting);
                    _builder.BuildUnitInfoRef(ioSignalInfoSetting, ioSignalInfoConfiguration);
                    _builder.BuildAlarmInfoRefs(ioSignalInfoSetting, ioSignalInfoConfiguration);
                    _builder.BuildDeviceDataRef(ioSignalInfoSetting, ioSignalInfoConfiguration);
                    _builder.BuildRangeInfoRefs(ioSignalInfoSetting, ioSignalInfoConfiguration);
                    _builder.BuildSubstituteValueRef(ioSignalInfoSetting, ioSignalInfoConfiguration);
                    _builder.BuildProtocolSpecificInfo(ioSignalInfoSetting);
                    _YProcessDataInfo.ProcessDataInfo.ProcessDataItems.Add(_builder.GetIOSignalInfo());
                }

                // Offline users still get the built data, but it is not persisted.
                if (_deviceModel.DtmComponent.RuntimeInformation.UserInfo.Level != UserInfo.UserLevel.OffLine)
                {
                    _deviceModel.SavePersistentData("WelbetorProcessData", _YProcessDataInfo);
                }
            }

            //get a copy of _processDataInfo and not a reference 
            //so that the Dtm cannot modify it [if malicious]
            var processDataInfoCopy = new ProcessDataInfo
            {
                ProcessDataItems = new FdtList<ProcessDataItem>()
            };
            // The list is new, but AddRange adds the same item objects held in the cache. If any
            // link in this chain is null, an empty list is returned.
            if ((_YProcessDataInfo != null) && (_YProcessDataInfo.ProcessDataInfo != null) &&
                 (_YProcessDataInfo.ProcessDataInfo.ProcessDataItems != null))
            {
                processDataInfoCopy.ProcessDataItems.AddRange(_YProcessDataInfo.ProcessDataInfo.ProcessDataItems);
            }
            return processDataInfoCopy;
        }

        private BaseIOSignalInfoBuilder GetBuilder(IOSignalProtocolSpecificInfo ioSignalProtocolSpecificInfo)
        {
            // A null protocol-specific part selects the generic builder; any non-null value
            // selects the HART builder.
            if (ioSignalProtocolSpecificInfo == null)
            {
                return new IOSignalInfoBuilder();
            }
            return new HartIOSignalInfoBuilder();
        }

        private Guid GetActiveDeviceTypeProtocolId()
        {
            // Uses the first bus category of the active device type. With no categories,
            // FirstOrDefault gives null and reading ProtocolId throws.
            return
                _deviceModel.DtmComponent.RuntimeInformation.GetDeviceType(
                    _deviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType)
                    .BusCategories.FirstOrDefault()
                    .ProtocolId;
        }
    }
}
