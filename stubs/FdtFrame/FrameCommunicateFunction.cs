// Stand-in for the FDT frame: the part of a device DTM function's window (part 111's YWpfFunction) that the QualeNor
// screens' view models talk to the device through (IWpfEddlCommunicateFunction.CommunicationDevice): each request goes to
// the device model as the window sends it (GetItemValueCommand, GetItemValueCommandConcatenate; the frame calls the
// handler that the device model's dispatcher hands it to) and its answer to the callback, on the caller's thread. The
// window's other services are not asked for by the jobs that use it.
using System;
using System.Collections.Generic;
using System.Windows;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace FdtFrame
{
    public class FrameCommunicateFunction : IWpfEddlCommunicateFunction
    {
        private readonly Frame frame;
        private int busy;

        public FrameCommunicateFunction(Frame frame, int functionId)
        {
            this.frame = frame;
            FunctionId = functionId;
        }

        /// <summary>The requests still on their way (the view models send from their workers).</summary>
        public bool Busy
        {
            get { return System.Threading.Volatile.Read(ref busy) != 0; }
        }

        public int FunctionId { get; private set; }

        public int CommunicationDevice(short cmd, byte[] Reqeust, Action<byte[], byte, byte, CommunicationErrorData> callbackAction = null)
        {
            System.Threading.Interlocked.Increment(ref busy);
            try
            {
                var response = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, cmd, Reqeust));
                if (callbackAction != null)
                    callbackAction(response.ResponseData, response.ResponseCode, response.DeviceStatus, response.CommunicationError);
                return 0;
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref busy);
            }
        }

        public int CommunicationDevice(HashSet<byte[]> requests, Action<Dictionary<byte[], byte[]>, CommunicationErrorData> callbackAction = null)
        {
            System.Threading.Interlocked.Increment(ref busy);
            try
            {
                var response = (GetItemValueResponseCommandConcatenateMessage)Frame.Call(frame.Model, "GetItemValueCommandConcatenate", new GetItemValueRequestCommandConcatenateMessage(Guid.Empty, requests));
                if (callbackAction != null)
                    callbackAction(response.ResponseData, response.CommunicationError);
                return 0;
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref busy);
            }
        }

        private static NotSupportedException NotAsked()
        {
            return new NotSupportedException("the frame's function window serves only the device communication");
        }

        public void ReadDeviceInformation(out string model, out string deviceType, out string devTypeId, out string devRev, out string vendor, out string vendorId) => throw NotAsked();
        public void ReadDeviceConfigFolderPath(out string folderpath) => throw NotAsked();
        public void ReadConfigFolderPath(out string folderpath) => throw NotAsked();
        public void ReadEddlItemInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null) => throw NotAsked();
        public void ReadEddlItemInformation2(uint[] itemIds) => throw NotAsked();
        public void ReadEddlItemInformation(uint itemIds, out IItemBaseInformation item) => throw NotAsked();
        public void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items) => throw NotAsked();
        public void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items, Action<List<IItemBaseInformation>> callbackAction) => throw NotAsked();
        public void PreSetItemValue(int functionId, string symbolName, byte[] value) => throw NotAsked();
        public bool GetItemValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte>, Dictionary<string, byte>, CommunicationErrorData> callbackAction = null, bool useDragonX = false) => throw NotAsked();
        public bool SetItemValue(Dictionary<string, byte[]> downloadItems, Action callbackAction = null) => throw NotAsked();
        public bool SetItemValue(Dictionary<string, byte[]> downloadItems, Action<Dictionary<string, byte[]>> callbackAction) => throw NotAsked();
        public bool GetDatasetValue(List<string> symNames, Action<Dictionary<string, byte[]>, Dictionary<string, byte[]>> callbackAction = null) => throw NotAsked();
        public bool SetDatasetValue(string symName, byte[] value) => throw NotAsked();
        public void RefreshUnitRelation(Action callbackAction = null) => throw NotAsked();
        public void RefreshUnitRelation(uint[] itemIds, Action callbackAction = null) => throw NotAsked();
        public void ClearStoredList(Action callbackAction = null) => throw NotAsked();
        public bool ExecuteMethod(string[] symName, Action callbackAction = null, bool needsUpdate = true) => throw NotAsked();
        public bool ExecuteMethod(string[] symName, Action callbackAction, bool needsUpdate, bool needsDisplayDisable) => throw NotAsked();
        public bool ExecuteUiFunction(int functionId, bool isModal) => throw NotAsked();
        public bool ShowMessageBox(string message, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, Action<MessageBoxResult> callbackAction = null) => throw NotAsked();
        public bool CloseUiFunction(List<Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionController> functions) => throw NotAsked();
        public void CancelCommunication() => throw NotAsked();
        public bool GetCommunicationStatus() => throw NotAsked();
        public bool Copy2DdsData(uint symId) => throw NotAsked();
        public void SetStandardAction(bool enabledApply, bool enabledClose, bool enabledHelp = false) => throw NotAsked();
        public bool IsInitializedChildItem { get; set; }
        public void GetWriteProtectValue(out WriteProtectEnum WriteProtect) => throw NotAsked();
        public void SetCommunicationErrorStatus(bool isError) => throw NotAsked();
        public bool HasCommunicationError() => throw NotAsked();
        public bool ExecuteAction(string[] symName, Action<OperationResult> callbackAction = null) => throw NotAsked();
        public void StopProgressbar() => throw NotAsked();
        public bool SetDatasetRefValueAll(Dictionary<string, byte[]> values, bool toWait) => throw NotAsked();
        public void InitializeDataset(IItemBaseInformation[] items, Action callbackAction = null) => throw NotAsked();
    }
}
