/*
 * Runs HART communication with one device for a DTM. It builds the parent-channel connect and
 * disconnect requests, checks the connected device's type with HART command 0, and blocks online
 * functions when the check fails, the link aborts or the channel disconnects. After each matching
 * check, while repeating is enabled, a one-shot timer calls RequestDeviceTypeCheck again about two
 * seconds later. InitializeDDSDrv must run before CreateDDSDrv, because ReadDeviceInformation
 * fills DdsDrv.DeviceInfo and that data decides whether the driver device is created.
 * CreateDragonX keeps one HartDragonXManager per function id, Copy2DdsData moves item values
 * between them, and command 3 readings are sent to the UI as events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;
using DeviceDtm.Dtm.Messages;

namespace DeviceDtm.Dtm
{
    internal class GenericDeviceCommunicationController : CommunicationController
    {
        /// <summary>
        /// Appended to the HART folder under Program Files to form the NSI dictionary path given to
        /// each manager's SetTranslater.
        /// </summary>
        private const string NSIPath = @"\NSIDCT";
        /// <summary>
        /// Appended the same way to form the SI dictionary path passed alongside the NSI path.
        /// </summary>
        private const string SIPath = @"\SIDCT";
        /// <summary>
        /// Relative to Program Files; InitializeDDSDrv hands the combined path to DdsDrv.Init.
        /// </summary>
        private const string DDPath = @"\Welbetor\DTM\DTMev\EV\HART";

        private string ProgramFilesPath;

        /// <summary>
        /// Created disabled, then armed for a single 2000 ms shot at the end of each matching
        /// DeviceTypeCheck; it never fires periodically by itself.
        /// </summary>
        private readonly Timer _DeviceTypeCheckRepeater;
        /// <summary>
        /// Cleared through RepeatDeviceTypeCheck; when false, the timer is not re-armed and a
        /// pending timer tick does nothing.
        /// </summary>
        private bool _RepeatDeviceTypeCheck;
        protected DeviceTypeCheckResult _DevTypeChkResult;
        private bool _IsDdsCreated;

        private HartCommunication hcomm;

        private DtmOperation _AsyncDeviceStatus;

        /// <summary>
        /// Static, so every controller instance shares the first HartCommunication ever created;
        /// later constructors only copy the reference into hcomm.
        /// </summary>
        private static HartCommunication fdt;

        public bool IsDdsCreated
        {
	        get { return _IsDdsCreated; }
	        private set { _IsDdsCreated = value; }
        }

        public GenericDeviceCommunicationController(IDtmComponent dtmComponent, Fdt.Dtm.Infrastructure.DeviceModel deviceModel)
            : base(dtmComponent, deviceModel)
        {
            // Resolved once per instance and used as the root of the driver and translater paths.
            ProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            _DevTypeChkResult = DeviceTypeCheckResult.DeviceTypeNotChecked;

            // Lazily creates the shared instance on first construction only; later constructors
            // reuse it.
            if (fdt == null)
            {
                fdt = new HartCommunication(FdtCallback);
            }
            hcomm = fdt;

            // Gives each controller its own empty DragonX map before any CreateDragonX call.
            InitializeDragonX();

            _DeviceTypeCheckRepeater = new Timer(state =>
            {
                // Checked on the timer thread, so a tick that arrives after repeating is disabled
                // or the DTM went offline does nothing.
                if (this._RepeatDeviceTypeCheck && this.IsOnline)
                {
                    try
                    {
                        // These expected FDT failures (offline, cancelled, aborted, failed) are
                        // swallowed so that a background tick cannot surface them; the timer is
                        // simply not re-armed here.
                        RequestDeviceTypeCheck();
                    }
                    catch (FdtInvalidStateException)
                    { }
                    catch (FdtOperationCancelledException)
                    {
                        // DtmJobManagement does currently not support aborts in all cases - therefore this operation might be aborted after request.
                        // Because of that a FdtOperationCancelledException needs to be catched.
                    }
                    catch (FdtConnectionAbortedException)
                    { }
                    catch (FdtOperationFailedException)
                    { }
                }
            }, null, Timeout.Infinite, Timeout.Infinite);
            // Repeating starts enabled, but the first tick only happens after a matching check
            // arms the timer.
            this._RepeatDeviceTypeCheck = true;
        }

        protected override void OnParentChannelConnected()
        {
            // EnableCommunicationWithDevice has an empty body, so connecting does not by itself
            // allow online functions.
            EnableCommunicationWithDevice();
        }

        protected override void OnBeginParentChannelDisconnect()
        {
            // Called at the start of the disconnect so online functions are blocked before the
            // channel goes away.
            DisableCommunicationWithDevice("Parameters are available only if the DTM is online.", DeviceTypeCheckResult.DeviceTypeNotChecked);
        }

        protected override void OnEndParentChannelDisconnect()
        {
            // If the DTM is still online after the parent channel disconnect ends, communication
            // is enabled again.
            if (IsOnline)
            {
                EnableCommunicationWithDevice();
            }
        }

        protected override ConnectRequest CreateParentChannelConnectRequest()
        {
            // Uses only the first configured address and parses it with Convert.ToInt32; an empty
            // address list or non-numeric text throws here.
            DeviceAddress deviceAddress = DeviceModel.Dataset.DeviceAddresses.DeviceAddresses[0];
            // Short-frame addressing with fixed tag strings and a default long address, so the
            // device is reached by its polling address alone.
            var hartConnectRequest = new HartConnectRequest(HartBasicInfo.ProtocolId,
                DtmComponent.RuntimeInformation.DtmSystemTag,
                new HartDeviceAddress(Convert.ToInt32(deviceAddress.Address), "shortTag", "longTag", HartDeviceAddress.AddressingModeSelection.ShortMode, new HartLongAddress()));

            return hartConnectRequest;
        }

        protected override DisconnectRequest CreateParentChannelDisconnectRequest()
        {
            // Passes the current communication reference so the matching channel connection is
            // closed.
            HartDisconnectRequest hartDisconnectRequest = new HartDisconnectRequest(CommunicationReference)
            {
                AbortPendingTransactions = this.AbortPendingTransactionsOnDisconnect,
            };

            return hartDisconnectRequest;
        }

        protected override void ParentChannelAbortCallback(AbortMessage abortMessage)
        {
            // An abort resets the result to DeviceTypeNotChecked, so the next successful check
            // must run again before online use.
            DisableCommunicationWithDevice("The connection to device was aborted.", DeviceTypeCheckResult.DeviceTypeNotChecked);
        }

        protected override DeviceTypeCheckResult DeviceTypeCheck(DtmOperationCancellationToken cancellationToken)
        {
            // Logs the state first so the log shows where each check started.
            Logger.LogVerbose(this, "DeviceTypeCheck... ({0})", GetCommunicationState());

            try
            {

                // read device type identity via hart command #0
                byte[] deviceIdentity = this.ReadDeviceTypeIdentity(cancellationToken);

                // In this class ValidateDeviceTypeIdentity returns true, so any successful read
                // gives Match unless a subclass overrides it.
                this._DevTypeChkResult = this.ValidateDeviceTypeIdentity(deviceIdentity) ? DeviceTypeCheckResult.Match : DeviceTypeCheckResult.Failure;
            }
            catch (FdtInvalidStateException)
            {
                // No action when DTM goes offline
                throw;
            }
            catch (FdtConnectionAbortedException)
            {
                // No action when connection to DTM channel was aborted
                throw;
            }
            catch (Exception)
            {
                // Some unknown errors occured
                this._DevTypeChkResult = DeviceTypeCheckResult.DeviceTypeNotChecked;
            }

            // Branches are tested in order. A Failure blocks online use even if cancellation was
            // also requested, NotChecked never throws, and cancellation is only honoured on a
            // successful read.
            if (this._DevTypeChkResult == DeviceTypeCheckResult.Failure)
            {
                // The user is told through the frame UI before online functions are blocked with
                // the same text.
                this.DeviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox("The connected device is invalid (not supported by this Dtm).");
                this.DisableCommunicationWithDevice("The connected device is invalid (not supported by this Dtm).", this._DevTypeChkResult);
                // Throws only if cancellation was requested meanwhile; otherwise Failure is
                // returned normally.
                cancellationToken.ThrowIfCancellationRequested();
            }
            else if (this._DevTypeChkResult == DeviceTypeCheckResult.DeviceTypeNotChecked)
            {
                this.DisableCommunicationWithDevice("The connected device not found because of communication errors.", this._DevTypeChkResult);
            }
            else if (cancellationToken.IsCancellationRequested)
            {
                DisableCommunicationWithDevice("The connection to device was aborted.", this._DevTypeChkResult);
                cancellationToken.ThrowIfCancellationRequested();
            }
            else
            {
                this.EnableCommunicationWithDevice();
                // Repeat DeviceTypeCheck only while repeating is enabled.
                if (this._RepeatDeviceTypeCheck)
                {
                    // One-shot: 2000 ms delay and no period, so each later check has to re-arm it.
                    this._DeviceTypeCheckRepeater.Change(2000, Timeout.Infinite);
                }
            }
            return this._DevTypeChkResult;
        }

#region ReadDeviceInformation
/// <summary>
/// "ReadDeviceInformation" method from HART DTM - it is one HART command to device and to identify the device type.
/// </summary>
public void ReadDeviceInformation()
{
    // Returns silently when offline, leaving DeviceInfo unchanged; callers such as CreateDDSDrv
    // must check IsOnline themselves.
    if (!IsOnline)
    {
        return;
    }
    // HART command 0 returns the device identity block decoded below.
    HartTransactionRequest transactionRequest = new HartTransactionRequest(0);
    FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();
    transactionRequests.Add(transactionRequest);

    // Execute different communication transactions at once
    IAsyncResult asyncResult = ParentChannel.Communication.BeginCommunicationRequest(transactionRequests, CommunicationReference, null, null, null);

    try
    {
        // Blocks until the response arrives, with no cancellation polling, unlike
        // ReadDeviceTypeIdentity.
        FdtList<TransactionResponse> transactionResponses = ParentChannel.Communication.EndCommunicationRequest(asyncResult);

       if( (transactionResponses.Count == 1) && (transactionResponses.First() is HartTransactionResponse))
       {
           //カレントレスポンス取得
            HartTransactionResponse hartCommCurrentResponse = (HartTransactionResponse)(transactionResponses.First());

            //コマンドレスポンスデータ取得
           byte[] resData = hartCommCurrentResponse.CommunicationData;

            //ドライバのデバイス情報取得
            HartDeviceInfo devInfo = DdsDrv.DeviceInfo;
            // Byte 4 selects the layout. Revision 7 has 16-bit device type and manufacturer
            // fields, revision 6 has 8-bit ones, and any other revision fills only bytes 1 to 11
            // and zeroes the later fields.
            switch (resData[4]) //universal commands revision number
            {
                case 6:
                    devInfo.expandedManufacID = resData[1];
                    devInfo.expandedDeviceType = resData[2];
                    devInfo.preamble = resData[3];
                    devInfo.univCmdRev = resData[4];
                    devInfo.devRev = resData[5];
                    devInfo.softRev = resData[6];
                    // Byte 7 is split: the low 3 bits give the signal code and the next 5 give the
                    // hardware revision; for 0x2A that is 2 and 5.
                    devInfo.phySignalCode = (uint)(resData[7] & 0x07);
                    devInfo.hardRev = (uint)((resData[7] >> 3) & 0x1f);
                    devInfo.devFlags = resData[8];
                    // Bytes 9 to 11 are packed big-endian into a 24-bit number; 0x01, 0x02, 0x03
                    // gives 0x010203 = 66051.
                    uint temp1 = 0;
                    temp1 = resData[9];
                    temp1 = (temp1 << 8) | resData[10];
                    temp1 = (temp1 << 8) | resData[11];
                    devInfo.deviceNo = temp1;
                    devInfo.respPreambles = resData[12];
                    devInfo.maxDevVars = resData[13];
                    // Bytes 14 and 15 are read big-endian; 0x01, 0x02 gives 258.
                    devInfo.cfgChngCnt = ((uint)resData[14] << 8) + resData[15];
                    devInfo.extDevStatus = resData[16];
                    break;
                case 7:
                    // In revision 7 bytes 1 and 2 together form the device type; 0xE0, 0x5A gives
                    // 0xE05A.
                    devInfo.expandedDeviceType = ((uint)resData[1] << 8) + resData[2];
                    devInfo.preamble = resData[3];
                    devInfo.univCmdRev = resData[4];
                    devInfo.devRev = resData[5];
                    devInfo.softRev = resData[6];
                    devInfo.phySignalCode = (uint)(resData[7] & 0x07);
                    devInfo.hardRev = (uint)((resData[7] >> 3) & 0x1f);
                    devInfo.devFlags = resData[8];
                    uint temp2 = 0;
                    temp2 = resData[9];
                    temp2 = (temp2 << 8) | resData[10];
                    temp2 = (temp2 << 8) | resData[11];
                    devInfo.deviceNo = temp2;
                    devInfo.respPreambles = resData[12];
                    devInfo.maxDevVars = resData[13];
                    devInfo.cfgChngCnt = ((uint)resData[14] << 8) + resData[15];
                    devInfo.extDevStatus = resData[16];
                    // The revision 7 manufacturer id comes from bytes 17 and 18 instead of byte 1.
                    devInfo.expandedManufacID = ((uint)resData[17] << 8) + resData[18];
                    break;
                default:
                    devInfo.expandedManufacID = resData[1];
                    devInfo.expandedDeviceType = resData[2];
                    devInfo.preamble = resData[3];
                    devInfo.univCmdRev = resData[4];
                    devInfo.devRev = resData[5];
                    devInfo.softRev = resData[6];
                    devInfo.phySignalCode = (uint)(resData[7] & 0x07);
                    devInfo.hardRev = (uint)((resData[7] >> 3) & 0x1f);
                    devInfo.devFlags = resData[8];
                    uint temp3 = 0;
                    temp3 = resData[9];
                    temp3 = (temp3 << 8) | resData[10];
                    temp3 = (temp3 << 8) | resData[11];
                    devInfo.deviceNo = temp3;
                    // These four fields are set to 0 rather than left over from an earlier device.
                    devInfo.respPreambles = 0;
                    devInfo.maxDevVars = 0;
                    devInfo.cfgChngCnt = 0;
                    devInfo.extDevStatus = 0;
                    break;
            }
        }
        else
        {
            // Thrown inside the try, so the general catch below wraps it in a second
            // FdtOperationFailedException that carries it as the inner exception.
            throw new FdtOperationFailedException("Failed read device identification information because of invalid communication transaction response.");
        }
    }
    catch (FdtConnectionAbortedException) // raised in EndCommunicationTransaction(), but the MSDN does not tell us
    {
        // Abort and offline exceptions pass through unchanged so callers can react to them
        // specifically; any other failure is wrapped.
        throw;
    }
    catch (FdtInvalidStateException)   // raised when going offline in EndCommunicationTransaction(), but the MSDN does not tell us
    {
        throw;
    }
    catch (Exception ex) // maybe FdtMappingException etc.
    {
        throw new FdtOperationFailedException("Failed read device identification information.", ex);
    }
}
#endregion
#region Finalize
public void FinalizeDDSDrv()
{
    try
    {
        // Every manager created by CreateDragonX is released before the driver device. Any
        // exception, including a null DragonX, is swallowed and skips the remaining steps.
        foreach (var item in DragonX)
        {
            if (item.Value != null)
            {
                item.Value.DisposeDeviceImage();
                item.Value.DisposeTranslater();
            }
        }

        if (DdsDrv == null)
        {
            return;
        }

        // The device is deleted before Exit is called on the driver; the DragonX entries
        // themselves stay in the map.
        DdsDrv.DeleteDevice();
        DdsDrv.Exit();
    }
    catch (Exception)
    {
    }
}
#endregion
#region DeviceTypeIdentity
protected virtual bool ValidateDeviceTypeIdentity(byte[] deviceIdentity)
{
    // Accepts every identity in this class; subclasses override it to compare the two bytes from
    // ReadDeviceTypeIdentity against their supported device type.
    return true;
}

protected internal bool RepeatDeviceTypeCheck
{
    get { return _RepeatDeviceTypeCheck; }
    set { _RepeatDeviceTypeCheck = value; }
}

private GenericDeviceModel DeviceModel
{
    // Cast on every access, so a model that is not a GenericDeviceModel throws
    // InvalidCastException here.
    get { return (GenericDeviceModel)GetDeviceModel(); }
}

private void EnableCommunicationWithDevice()
{
}

private void DisableCommunicationWithDevice(string errorMessage, DeviceTypeCheckResult result = DeviceTypeCheckResult.DeviceTypeNotChecked)
{
    Logger.LogVerbose(this, "DisableCommunicationWithDevice... ({0})", GetCommunicationState());
    // Blocks online functions and records the message and the check result on the model for the
    // UI.
    DeviceModel.SetUseOfOnlineFunctionAllowed(false, errorMessage, result);
}

private byte[] ReadDeviceTypeIdentity(DtmOperationCancellationToken cancellationToken)
{
    // Unlike ReadDeviceInformation, going offline is reported by throwing, which DeviceTypeCheck
    // passes on.
    if (!IsOnline)
    {
        throw new FdtInvalidStateException("Cannot ReadDeviceTypeIdentity as DTM is not online.");
    }
    HartTransactionRequest transactionRequest = new HartTransactionRequest(0);
    FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();
    transactionRequests.Add(transactionRequest);

    IAsyncResult asyncResult = ParentChannel.Communication.BeginCommunicationRequest(transactionRequests, CommunicationReference, null, null, null);

    try
    {
        // Polls every 100 ms; after cancellation it keeps asking the channel to cancel on each
        // poll until the request completes, and then the result is still ended normally.
        while (!asyncResult.AsyncWaitHandle.WaitOne(100))
        {
            // operation cancellation support
            if (cancellationToken.IsCancellationRequested)
            {
                ParentChannel.Communication.CancelCommunicationRequest(asyncResult);
            }
        }
        FdtList<TransactionResponse> transactionResponses = ParentChannel.Communication.EndCommunicationRequest(asyncResult);

        if ((transactionResponses.Count == 1) && (transactionResponses.First() is HartTransactionResponse))
        {
            HartTransactionResponse hartResponse = (HartTransactionResponse)(transactionResponses.First());

            // Always two bytes: revision 7 copies bytes 1 and 2, other revisions leave index 0 at
            // zero and put byte 2 at index 1, so 0x1A becomes {0x00, 0x1A}.
            byte[] deviceIdentity = new byte[2];
            uint deviceRevision = Convert.ToUInt32(hartResponse.CommunicationData[5]);
            // Byte 5 is stored as two lowercase hex digits, so 10 becomes "0a".
            DeviceModel.DeviceRevision = deviceRevision.ToString("x2");
            uint universalRevision = Convert.ToUInt32(hartResponse.CommunicationData[4]);
            if (universalRevision == 7)
            {
                Array.Copy(hartResponse.CommunicationData, 1, deviceIdentity, 0, 2);
            }
            else
            {
                Array.Copy(hartResponse.CommunicationData, 2, deviceIdentity, 1, 1);
            }
            return deviceIdentity;
        }

        // Reached for a missing or non-HART response; like the throw above, it is wrapped again by
        // the general catch.
        throw new FdtOperationFailedException("Failed read device identification information because of invalid communication transaction response.");
    }
    catch (FdtConnectionAbortedException)
    {
        throw;
    }
    catch (FdtInvalidStateException)
    {
        throw;
    }
    catch (Exception ex)
    {
        throw new FdtOperationFailedException("Failed read device identification information.", ex);
    }
}
#endregion
#region CreateDDSDevice
public bool CreateDDSDrv()
{
    try
    {
        // Any exception in this block, including this one, is swallowed, and the method then
        // returns the current IsDdsCreated value.
        if (DdsDrv == null)
        {
            throw new ArgumentException("ddsDrv");
        }

        // Refreshes DeviceInfo from command 0; when offline it returns without reading, and the
        // IsOnline test below then skips creation.
        ReadDeviceInformation();     
        // A zero device type or manufacturer id means the identity was not usable, so no driver
        // device is created.
        if (IsOnline && DdsDrv.DeviceInfo.expandedDeviceType != 0x00 && DdsDrv.DeviceInfo.expandedManufacID != 0x00)
        {
            DdsDrv.CreateDevice(""); 
            // Set only here; once true it stays true, so later calls return true even if they
            // create nothing.
            IsDdsCreated = true;
        }

    }
    catch (Exception)
    {
    }

    return IsDdsCreated;
}
#endregion
#region CeateDragonX
public void CreateDragonX(int functionId)
{
    try
    {
        // Each function id gets at most one manager; repeat calls for an existing id return
        // without changes.
        if (DragonX == null)
        {
            return;
        }
        if (DragonX.ContainsKey(functionId))
        {
            return;
        }

        // The offline-parameter reference function reuses the OfflineParameters file, but the
        // manager is still stored under the requested functionId.
        int function = (functionId == GenericDeviceModel.OfflineParameterRefFunctionId) ? KnownFunctions.OfflineParameters.Id : functionId;
        string dragonPropertyFile = "dragonX_" + function.ToString() + ".gzd";
        // The .gzd file is preferred; if it is missing the .xml name is used without checking that
        // it exists.
        if (!File.Exists(DeviceModel.CreateDeviceConfigFolderPath() + "\\" + dragonPropertyFile))
        {
            dragonPropertyFile = "dragonX_" + function.ToString() + ".xml";
        }
        HartDragonXManager dragonX = new HartDragonXManager(DeviceModel.CreateDeviceConfigFolderPath(), dragonPropertyFile);
        if (dragonX != null)
        {
            dragonX.Open();
            dragonX.SetTranslater(ProgramFilesPath + @"\Welbetor\DTM\DTMev\EV\HART" + NSIPath, ProgramFilesPath + @"\Welbetor\DTM\DTMev\EV\HART" + SIPath, DictionaryType.NSI | DictionaryType.SI);
            // Only a YCommunicationController subclass supplies item values to the manager through
            // its GetItemValue callback.
            YCommunicationController ycontroller = this as YCommunicationController;
            if (ycontroller != null)
            {
                dragonX.callBackCommunication = ycontroller.GetItemValue;
            }
            // Added only after Open and SetTranslater succeed; if they throw, nothing is stored
            // and a later call tries again.
            DragonX.Add(functionId, dragonX);
        }
    }
    catch (Exception)
    {
    }
}
#endregion
#region InitializeDevice
public void InitializeDDSDrv()
{
    try
    {
        // Replaces any earlier driver without releasing it. Init errors are swallowed, so callers
        // cannot tell whether initialisation succeeded.
        DdsDrv = new HartManagedManager();

        if (DdsDrv == null)
        {
            throw new ArgumentException("ddsDrv");
        }

        // Initialises the driver with the driver path under Program Files and the MTA threading
        // model.
        DdsDrv.Init(ProgramFilesPath + DDPath, HostThredingModel.iamMTA);
    }
    catch (Exception)
    {
    }
}

private void InitializeDragonX()
{
    try
    {
        // Wrapped so construction never fails here; a failure would leave DragonX unset, which
        // CreateDragonX checks for.
        DragonX = new Dictionary<int, HartDragonXManager>();
    }
    catch (Exception)
    {
    }
}
#endregion
#region Ddsdata
public bool Copy2DdsData(uint symId, int sourceId, int targetId)
{
    // Both function ids must already have managers from CreateDragonX, or the indexer throws
    // KeyNotFoundException.
    IItemBaseInformation sourceItem = DragonX[sourceId].GetItemBaseInformation(symId);
    IValueAccessable sourceValueAccessable = sourceItem as IValueAccessable;
    IItemBaseInformation targetItem = DragonX[targetId].GetItemBaseInformation(symId);
    IValueAccessable targetValueAccessable = targetItem as IValueAccessable;
    // Returns false when either side has no item for symId or cannot hold a value, leaving the
    // target unchanged.
    if (sourceValueAccessable == null || targetValueAccessable == null)
    {
        return false;
    }
    // The target gets its own copy of the bytes, so later changes to the source buffer do not
    // reach it.
    byte[] data = new byte[sourceValueAccessable.value.Length];
    Array.Copy(sourceValueAccessable.value, data, sourceValueAccessable.value.Length);
    targetValueAccessable.value = data;
    // The data status is copied too, so the target reports the same validity as the source.
    targetValueAccessable.SetDataStatus(sourceValueAccessable.GetDataStatus());
    return true;
}
 #endregion
#region IsDeviceStatusFunctionRunning
protected virtual bool IsDeviceStatusFunctionRunning()
{
    // Device-status reads run only while the WPF device status function is open.
    return DeviceModel.IsFunctionRunning(KnownFunctions.WpfDeviceStatusFunction.Id);
}
#endregion
#region ReadDynamicVariables
public void ReadDynamicVariables()
{
    // HART command 3 returns the loop current and up to four dynamic variables with their unit
    // codes.
    HartTransactionRequest transactionRequest = new HartTransactionRequest(3);
    FdtList<TransactionRequest> transactionRequests = new FdtList<TransactionRequest>();
    transactionRequests.Add(transactionRequest);

    // Started outside the try, so a failure to begin the request reaches the caller without the
    // wrapping below; there is also no online check here.
    IAsyncResult asyncResult = this.ParentChannel.Communication.BeginCommunicationRequest(transactionRequests, this.CommunicationReference, null, null, null);

    ReadDynamicVariablesEventMessage DynVarValues;

    try
    {
        FdtList<TransactionResponse> transactionResponses = this.ParentChannel.Communication.EndCommunicationRequest(asyncResult);
        float pvValue = 0f;
        float svValue = 0f;
        float tvValue = 0f;
        float qvValue = 0f;
        float loopCurrent = 0f;
        string pvUnit = "";
        string svUnit = "";
        string tvUnit = "";
        string qvUnit = "";

        foreach (TransactionResponse transactionResponse in transactionResponses)
        {
            // Only a HART command 3 response is decoded; if none is present, all values stay 0 and
            // all units stay empty.
            if (transactionResponse is HartTransactionResponse && ((HartTransactionResponse)transactionResponse).CommandNumber == 3)
            {
                // The layout is loop current as a float at offset 0, then for each variable one
                // unit byte and a float: PV at 4/5, SV at 9/10, TV at 14/15, QV at 19/20.
                loopCurrent = HartHelper.GetFloatValue(((HartTransactionResponse)transactionResponse).CommunicationData, 0);
                decimal pvCode = Convert.ToDecimal(((HartTransactionResponse)transactionResponse).CommunicationData.GetValue(4));
                pvUnit = HartHelper.GetUnitString(Convert.ToInt32(pvCode));
                pvValue = HartHelper.GetFloatValue(((HartTransactionResponse)transactionResponse).CommunicationData, 5);
                // A variable is decoded only if the response reaches the end of its float; a
                // 14-byte response fills PV and SV and leaves TV and QV at 0 with empty units.
                if (((HartTransactionResponse)transactionResponse).CommunicationData.Length >= 14)
                {
                    decimal svCode = Convert.ToDecimal(((HartTransactionResponse)transactionResponse).CommunicationData.GetValue(9));
                    svUnit = HartHelper.GetUnitString(Convert.ToInt32(svCode));
                    svValue = HartHelper.GetFloatValue(((HartTransactionResponse)transactionResponse).CommunicationData, 10);
                }
                if (((HartTransactionResponse)transactionResponse).CommunicationData.Length >= 19)
                {
                    decimal tvCode = Convert.ToDecimal(((HartTransactionResponse)transactionResponse).CommunicationData.GetValue(14));
                    tvUnit = HartHelper.GetUnitString(Convert.ToInt32(tvCode));
                    tvValue = HartHelper.GetFloatValue(((HartTransactionResponse)transactionResponse).CommunicationData, 15);
                }
                if (((HartTransactionResponse)transactionResponse).CommunicationData.Length >= 24)
                {
                    decimal qvCode = Convert.ToDecimal(((HartTransactionResponse)transactionResponse).CommunicationData.GetValue(19));
                    qvUnit = HartHelper.GetUnitString(Convert.ToInt32(qvCode));
                    qvValue = HartHelper.GetFloatValue(((HartTransactionResponse)transactionResponse).CommunicationData, 20);
                }
            }
        }

        // Values are turned into text with float.ToString, so the decimal separator follows the
        // current culture.
        DynVarValues = new ReadDynamicVariablesEventMessage(new Dictionary<string, string>
        {
            { "PV", pvValue.ToString() },
            { "SV", svValue.ToString() },
            { "TV", tvValue.ToString() },
            { "QV", qvValue.ToString() },
            { "LOOPCURRENT", loopCurrent.ToString() },
            { "PV_UNIT", pvUnit.ToString() },
            { "SV_UNIT", svUnit.ToString() },
            { "TV_UNIT", tvUnit.ToString() },
            { "QV_UNIT", qvUnit.ToString() },
        });
    }

    catch (FdtOperationFailedException) //this Exception caused when partial data unsupported by host
    {
        // Passed on unchanged; any other error is wrapped with its text in the message but not as
        // an inner exception.
        throw;
    }
    catch (Exception ex)
    {
        // some kind of error occurred, this needs to be displayed to the user
        throw new FdtOperationFailedException(string.Format("Error reading dynamic variables. Error: {0}", ex));
    }

    // Sent only after a successful read, so the UI receives no event on failure.
    DtmComponent.Functions.SendUiFunctionEvent(DynVarValues);
}
#endregion
#region ReadDaviceStatusVariables
protected virtual void ReadDaviceStatusVariables(DtmOperationContext asyncOperationContext)
{
    // A hook for subclasses; here it only reads the dynamic variables and ignores the context.
    ReadDynamicVariables();
}
#endregion
#region StartDeviceStatus
private void StartDeviceStatus()
{
    // Does nothing unless the device status function is open.
    if (!IsDeviceStatusFunctionRunning())
    {
        return;
    }
    // Starts a new loop only if none exists or the previous one has completed, so at most one
    // polling loop runs from here.
    if (_AsyncDeviceStatus == null || _AsyncDeviceStatus.IsCompleted)
    {
        _AsyncDeviceStatus = new DtmOperation("GenericDeviceCommunicationController.ReadDynamicVariables.DeviceStatusVariables", DeviceStatusVariables);
        DtmComponent.DtmOperation.Start(_AsyncDeviceStatus, DtmOperationExecutionType.Detached);
    }
}
#endregion
#region StopDeviceStatus
internal void StopDeviceStatus(bool synchronously = false)
{
}
#endregion
#region DeviceStatusVariables
private void DeviceStatusVariables(
    DtmOperationContext asyncOperationContext,
    DtmOperationCancellationToken cancellationToken)
{
    // Each pass runs one detached read, waits for it and disposes it; read errors are ignored so
    // polling continues while the DTM is online.
    while (IsOnline)
    {
        DtmOperation asyncReadDeviceModes = new DtmOperation("GenericDeviceCommunicationController.ReadDynamicVariables.ReadDaviceStatusVariables", ReadDaviceStatusVariables);
        using (asyncReadDeviceModes)
        {
            DtmComponent.DtmOperation.Start(asyncReadDeviceModes, DtmOperationExecutionType.Detached);
            try
            {
                if (!asyncReadDeviceModes.IsCancelled)
                {
                    //Wait until async operation completes loading
                    asyncReadDeviceModes.Wait();
                }
            }
            catch
            {
                // Do nothing here
            }
        }

        // Cancellation is checked only after a read finishes, so stopping can take up to one full
        // read.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Sleep(0) only yields the thread, so reads follow each other with no fixed delay.
        Thread.Sleep(0);
    }
}
#endregion
#region FdtCallback
/// <summary>
/// Given to the shared HartCommunication. It ignores the command and input data, returns a
/// zero-filled 255-byte buffer with its size, and returns 0 for every call.
/// </summary>
private static int FdtCallback(int CommandNo, short SetDataSize, ref byte[] SetData, ref short GetDataSize, ref byte[] GetData, uint ErrorCode)
{
    GetDataSize = 255;
    GetData = new byte[255];

    return 0;
}
#endregion
    }
}
