/*
 * Connects a WPF device screen to the device model: each call builds request messages for
 * DtmUiMessaging and turns the responses into out values, return codes or callbacks. Most calls
 * run the send in a DtmOperation started as "UiMessage" on a background thread and keep the
 * pending IAsyncResult in the shared handles set. They then either block on GetResult or return at
 * once and pass results to a callback, often through DispatchCall. CancelCommunication cancels and
 * awaits all "UiMessage" operations and empties handles. Most readers yield empty strings, null or
 * defaults instead of throwing, and calls that check deviceTypeChkResult return early for
 * BackupDeviceByDD.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Threading;
using System.Linq;

using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

using DeviceDtm;
using Welbetor.DragonX.Hart;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// Derived screens get blocking and callback-style access to the device model through this
    /// class. Blocking members wait on the caller's thread, so calling them from the UI thread
    /// holds the UI until the device model answers. Callbacks arrive on different threads: some
    /// through DispatchCall and some straight from the operation or send-completion thread, as
    /// noted for each member. Virtual members with fixed results are hooks for derived screens.
    /// </summary>
    public class YWpfFunction : WpfFunction, IWpfEddlCommunicateFunction
    {
        /// <summary>
        /// Pending send results of this function. Operation bodies add and remove entries from
        /// background threads, so every access is inside lock (handles). CancelCommunication
        /// empties the set after cancelling.
        /// </summary>
        protected HashSet<IAsyncResult> handles = new HashSet<IAsyncResult>();
        /// <summary>
        /// Send of the most recent GetItemValue call. It is set when that request goes out and
        /// reset to null once the response is taken, and it is shared by all calls on this
        /// instance.
        /// </summary>
        private IAsyncResult getItemValueAsyncResult;

        IAsyncResult handle = null;

        /// <summary>
        /// Cancelled when the function closes, so work still running for this screen stops.
        /// </summary>
        private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();

        public YWpfFunction() : base()
        {
        }

        /// <summary>
        /// Cancellation requested once the function has been closed.
        /// </summary>
        protected CancellationToken token
        {
            // Every read returns the token of the same source, so all holders observe the single
            // Cancel made in OnDtmFunctionClose.
            get { return this.tokenSource.Token; }
        }

        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            // Cancel comes before the base close, so code watching token sees the request while
            // the base class is still closing the function rather than afterwards.
            this.tokenSource.Cancel();
            base.OnDtmFunctionClose(progress, asyncState);
        }

        /// <summary>
        /// メッセージクラスを作成する時に親で作成する必要があります。ここでうまくいかなかったのでここで作ります。
        /// </summary>
        /// <param name="model">モデル名</param>
        /// <param name="devType">機器タイプ名</param>
        /// <param name="devTypeId">機器タイプのId</param>
        /// <param name="devRev">機器のリビジョン</param>
        /// <param name="vendor">機器のベンダー名</param>
        /// <param name="vendorId">機器のベンダーID</param>
        public void ReadDeviceInformation(out String model, out String devType, out String devTypeId, out String devRev, out String vendor, out String vendorId)
        {
            // Blocks until the device model answers one device information request. Every path
            // that does not find a ReadDeviceInformationResponseMessage as the first response sets
            // all six outputs to empty strings, so callers never get null from here. Those paths
            // are a cancel, a send failure, an empty or null result, and another message type.
            try
            {
                // This request is keyed by Function.InvokeId, unlike the configuration folder
                // readers, which use Function.FunctionId.
                var request = new DeviceDtm.Dtm.Messages.ReadDeviceInformationRequestMessage(Function.InvokeId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      // Runs on the operation's background thread. EndSendMessages blocks there
                      // until the response arrives, and a failure leaves result null, which then
                      // becomes the operation's result.
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      // The pending send is listed in handles only while EndSendMessages is
                      // waiting. Both changes take the lock because several operations can run at
                      // once.
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                // Starting under the name "UiMessage" is what lets CancelCommunication cancel and
                // await this operation.
                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                // Starts empty. If GetResult throws, responses stays empty and First() below
                // throws, which the outer catch turns into six empty strings. A null result from
                // the operation body ends the same way.
                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        responses = operation.GetResult();
                    }
                    else
                    {
                        model = "";
                        devType = "";
                        devTypeId = "";
                        devRev = "";
                        vendor = "";
                        vendorId = "";
                        return;
                    }
                }
                catch (Exception) { }
                // Only the first response is inspected; any further responses in the list are
                // ignored.
                if (responses.First() is DeviceDtm.Dtm.Messages.ReadDeviceInformationResponseMessage)
                {
                    var r = (DeviceDtm.Dtm.Messages.ReadDeviceInformationResponseMessage)responses.First();
                    model = r.Model;
                    devType = r.DeviceType;
                    devTypeId = r.DeviceTypeId;
                    devRev = r.DeviceRevision;
                    vendor = r.Vendor;
                    vendorId = r.VendorId;
                }
                else
                {
                    model = "";
                    devType = "";
                    devTypeId = "";
                    devRev = "";
                    vendor = "";
                    vendorId = "";
                }
            }
            catch (Exception)
            {
                model = "";
                devType = "";
                devTypeId = "";
                devRev = "";
                vendor = "";
                vendorId = "";
            }
        }

        public void ReadDeviceConfigFolderPath(out String folderpath)
        {
            // Blocking read of the configuration folder path, keyed by Function.FunctionId. Only a
            // ReadDeviceConfigFolderResponseMessage as the first response supplies FolderPath. A
            // cancel, a GetResult error, a null or empty response list, or a first response of
            // another type all yield an empty string.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ReadDeviceConfigFolderRequestMessage(Function.FunctionId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        responses = operation.GetResult();
                    }
                    else
                    {
                        folderpath = "";
                        return;
                    }
                }
                catch (Exception)
                {
                    // Unlike ReadDeviceInformation, a GetResult error returns here at once instead
                    // of falling through to First().
                    folderpath = "";
                    return;
                }
                if (responses.First() is DeviceDtm.Dtm.Messages.ReadDeviceConfigFolderResponseMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.ReadDeviceConfigFolderResponseMessage)responses.First();
                    folderpath = response.FolderPath;
                }
                else
                {
                    folderpath = "";
                }
            }
            catch (Exception)
            {
                folderpath = "";
            }
        }

        /// <summary>
        /// 本メソッドは複数のメソッドから呼び出される可能性があるので同時に呼び出しても問題なく動く様にしてください。
        /// </summary>
        /// <param name="folderpath"></param>
        public void ReadConfigFolderPath(out String folderpath)
        {
            // Sends the same ReadDeviceConfigFolderRequestMessage as ReadDeviceConfigFolderPath,
            // but takes the path only from a ReadConfigFolderResponseMessage. Any other first
            // response, including a ReadDeviceConfigFolderResponseMessage, yields an empty string.
            // Each call builds its own request and operation and keeps only locals apart from the
            // locked handles set, so parallel calls share no other state.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ReadDeviceConfigFolderRequestMessage(Function.FunctionId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      FdtList<DtmResponseMessage> result = null;
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        responses = operation.GetResult();
                    }
                    else
                    {
                        folderpath = "";
                        return;
                    }
                }
                catch (Exception)
                {
                    folderpath = "";
                    return;
                }
                if (responses.First() is DeviceDtm.Dtm.Messages.ReadConfigFolderResponseMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.ReadConfigFolderResponseMessage)responses.First();
                    folderpath = response.FolderPath;
                }
                else
                {
                    folderpath = "";
                }
            }
            catch (Exception)
            {
                folderpath = "";
            }
        }

        public void ReadEddlItemInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            // Batch lookup by item id. One ReadEddlItemInformationRequestMessage per id, each with
            // an empty symbol name, goes out in a single send, and the caller blocks until that
            // send completes. The items reach callbackAction only when the first response is a
            // ReadEddlItemInformationResponseMessage. Otherwise, or with no callback, nothing is
            // reported and the method still returns normally.
            try
            {
                FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();

                for (int i = 0; i < itemIds.Count(); i++)
                {
                    var request = new DeviceDtm.Dtm.Messages.ReadEddlItemInformationRequestMessage(Function.FunctionId, itemIds[i], "");
                    requests.Add(request);
                }

                var asyncResult = DtmUiMessaging.BeginSendMessages(requests
                , asyncSendMessages =>
                {
                    FdtList<DtmResponseMessage> responses = null;
                    // Starts sized to the ids but is replaced by an array sized to the responses,
                    // so the callback gets one entry per response, in response order.
                    IItemBaseInformation[] items = new IItemBaseInformation[itemIds.Count()];
                    try
                    {
                        responses = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                    }
                    catch (Exception) { }

                    // responses stays null when EndSendMessages throws, and the null check keeps
                    // First() from running on it.
                    if (responses != null && responses.First() is DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)
                    {
                        lock (handles) { handles.Remove(asyncSendMessages); }

                        IItemBaseInformation[] wkitems = new IItemBaseInformation[responses.Count];
                        // Example: ids {10, 20} answered by two responses fill wkitems[0] and
                        // wkitems[1] with their BaseItem values, in that order.
                        for (int i = 0; i < responses.Count; i++)
                        {
                            var response = (DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)responses[i];
                            wkitems[i] = response.BaseItem;
                        }
                        items = wkitems;
                        if (callbackAction != null)
                        {

                            // The callback is handed to DispatchCall rather than called on the
                            // send-completion thread.
                            DispatchCall(() =>
                            {
                                callbackAction(items);
                            });
                        }
                    }
                });
                lock (handles) { handles.Add(asyncResult); }
                WaitHandle waitHandle = null;
                // WaitOne without a timeout returns only after the send completes, so the caller
                // stays here until then.
                while (true)
                {
                    waitHandle = asyncResult.AsyncWaitHandle;
                    if (waitHandle.WaitOne())
                    {
                        break;
                    }
                }
            }
            catch (Exception) { }
        }

        public void ReadEddlItemInformation2(uint[] itemIds)
        {
            // Sends all ids in one ReadEddlItemInformationEventRequestMessage and returns without
            // waiting. The completion callback only ends the send and removes its entry from
            // handles, so no result of this request comes back through this method.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ReadEddlItemInformationEventRequestMessage(Function.FunctionId, itemIds);

                var asyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request)
                , asyncSendMessages =>
                {
                    var total = itemIds.Count();
                    FdtList<DtmResponseMessage> responses = null;
                    try
                    {
                        responses = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                    }
                    catch (Exception) { }
                    lock (handles) { handles.Remove(asyncSendMessages); }
                });
                lock (handles) { handles.Add(asyncResult); }
            }
            catch (Exception) { }
        }

        public void ReadEddlItemInformation(uint itemId, out IItemBaseInformation item)
        {
            // Blocking lookup of one item by id. A cancel before GetResult, a cancelled-operation
            // exception from GetResult, or a first response of another type gives null. Any other
            // exception reaches the outer catch and also gives null, including one from GetResult
            // or from First() on an empty or null list.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ReadEddlItemInformationRequestMessage(Function.FunctionId, itemId, "");

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessage",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      lock (handles) { handles.Add(asyncSendMessages); }

                      FdtList<DtmResponseMessage> result = null;
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      finally
                      {
                          // The removal sits in finally, so it runs on every exit from the try
                          // block.
                          lock (handles) { handles.Remove(asyncSendMessages); }
                      }

                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        responses = operation.GetResult();
                    }
                    else
                    {
                        item = null;
                        return;
                    }
                }
                catch (FdtOperationCancelledException)
                {
                    item = null;
                    return;
                }
                if (responses.First() is DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)responses.First();
                    item = response.BaseItem;
                }
                else
                {
                    item = null;
                }

            }
            catch (Exception)
            {
                item = null;
            }
        }

        public void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items)
        {
            // items is created before anything can fail, so the caller always gets a list. It is
            // empty when symNames is null, because the foreach then throws into the outer catch.
            items = new List<IItemBaseInformation>();

            try
            {
                // One blocking request per symbol name, sent in sequence with item id 0 so that
                // the name selects the item. A cancelled operation skips the name with no entry,
                // an exception for a name also adds no entry, and a first response of another type
                // adds null. Example: {"a","b","c"} where "b" gets another response type and "c"
                // is cancelled yields [item of a, null], so positions can shift against symNames.
                foreach (var symName in symNames)
                {
                    IItemBaseInformation wkitem = null;
                    try
                    {
                        var request = new DeviceDtm.Dtm.Messages.ReadEddlItemInformationRequestMessage(Function.FunctionId, 0, symName);

                        DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                        "DeviceModel.ProcessUiMessages",
                          (context, cancelToken) =>
                          {
                              FdtList<DtmResponseMessage> result = null;
                              var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                              lock (handles) { handles.Add(asyncSendMessages); }

                              try
                              {
                                  result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                              }
                              catch (Exception) { }
                              lock (handles) { handles.Remove(asyncSendMessages); }
                              return result;
                          });

                        DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                        IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                        try
                        {
                            if (!operation.IsCancelled)
                            {
                                responses = operation.GetResult();
                            }
                            else
                            {
                                continue;
                            }
                        }
                        catch (Exception) { }
                        if (responses.First() is DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)
                        {
                            var response = (DeviceDtm.Dtm.Messages.ReadEddlItemInformationResponseMessage)responses.First();
                            wkitem = response.BaseItem;
                        }
                        else
                        {
                            wkitem = null;
                        }

                        items.Add(wkitem);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same lookup as the two-argument overload; the callback, when given, receives the items.
        /// </summary>
        public void ReadEddlItemInformation(string[] symNames, out List<IItemBaseInformation> items, Action<List<IItemBaseInformation>> callbackAction)
        {
            // Fills items through the two-argument overload first. The callback then runs
            // synchronously on the calling thread with that same list, after all lookups have
            // finished.
            ReadEddlItemInformation(symNames, out items);
            if (callbackAction != null)
            {
                callbackAction(items);
            }
        }

        public virtual bool GetItemValue(List<String> symNames, Action<Dictionary<String, byte[]>, Dictionary<String, byte>, Dictionary<String, byte>, CommunicationErrorData> callbackAction = null, Boolean useDragonX = false)
        {
            // Starts one GetItemValueRequestMessage and returns without waiting. True means the
            // request was started, or that there was nothing to ask, not that values were read.
            // False comes from a BackupDeviceByDD device or a setup exception, such as a null
            // symNames. The callback is called straight from the operation body on its background
            // thread, not through DispatchCall, so it has to marshal any WPF UI work itself.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return false;
                }

                // An empty list returns true at once, with no request and no callback.
                if (symNames.Count() == 0)
                {
                    return true;
                }

                var request = new DeviceDtm.Dtm.Messages.GetItemValueRequestMessage(Function.FunctionId, symNames, useDragonX);

                DtmOperation operation = new DtmOperation(
                "DeviceModel.ProcessUiMessage",
                  (context, cancelToken) =>
                  {
                      // The send is also kept in getItemValueAsyncResult until its response is
                      // taken.
                      getItemValueAsyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> responses = null;
                      lock (handles) { handles.Add(getItemValueAsyncResult); }

                      try
                      {
                          responses = DtmUiMessaging.EndSendMessages(getItemValueAsyncResult);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(getItemValueAsyncResult); }
                      getItemValueAsyncResult = null;

                      // With no response list, after a send failure, the callback is skipped, so a
                      // caller waiting for it gets nothing.
                      if (responses == null)
                      {
                          return;
                      }

                      Dictionary<String, byte[]> callbackItem = new Dictionary<String, byte[]>();
                      Dictionary<String, byte> callbackCodes = new Dictionary<string, byte>();
                      Dictionary<String, byte> statuses = new Dictionary<string, byte>();

                      // Defaults: when no GetItemValueResponseMessage is among the responses, the
                      // callback gets three empty dictionaries and a no-error
                      // CommunicationErrorData.
                      var communicationError = new CommunicationErrorData(false, "");

                      // If several matching responses arrive, each one replaces the previous
                      // values, so the last one wins.
                      foreach (var response in responses)
                      {
                          if (response is DeviceDtm.Dtm.Messages.GetItemValueResponseMessage)
                          {
                              var result = (DeviceDtm.Dtm.Messages.GetItemValueResponseMessage)response;

                              callbackItem = result.Results;
                              callbackCodes = result.ResponseCodes;
                              statuses = result.DeviceStatuses;
                              communicationError = result.CommunicationError;
                              // SetCommunicationErrorStatus is called here on the operation's
                              // thread, before the callback.
                              this.SetCommunicationErrorStatus(communicationError.IsCommunicationError);
                          }
                      }


                      if (callbackAction != null)
                      {
                          callbackAction(callbackItem, callbackCodes, statuses, communicationError);
                      }
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public Boolean SetItemValue(Dictionary<String, byte[]> downloadItems, Action callbackAction = null)
        {

            // Writes the given symbol-name to raw-value pairs in one SetItemValueRequestMessage
            // and returns without waiting; true means the write was started. False comes from a
            // BackupDeviceByDD device, an empty dictionary, or a setup exception such as the one a
            // null dictionary throws on Count.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return false;
                }

                if (downloadItems.Count < 1)
                {
                    return false;
                }

                var requestMessage = new FdtList<DtmRequestMessage>();
                requestMessage.Add(new DeviceDtm.Dtm.Messages.SetItemValueRequestMessage(Function.FunctionId, downloadItems));

                if (requestMessage.Count == 0)
                {
                    return false;
                }

                DtmOperation operation = new DtmOperation("DeviceModel.ProcessUiMessage",
                  (context, cancelToken) =>
                  {
                      IAsyncResult asyncSendMessages = DtmUiMessaging.BeginSendMessages(requestMessage);

                      FdtList<DtmResponseMessage> responses = null;
                      lock (handles) { handles.Add(asyncSendMessages); }

                      // EndSendMessages is not wrapped here. If it throws, the operation body ends
                      // at this line and neither the callback nor the error status follows.
                      responses = DtmUiMessaging.EndSendMessages(asyncSendMessages);

                      var isCommunicationError = false;
                      foreach (var response in responses)
                      {
                          if (response is DeviceDtm.Dtm.Messages.SetItemValueResponseMessage)
                          {
                              var result = (DeviceDtm.Dtm.Messages.SetItemValueResponseMessage)response;

                              // Parsed as (a || b) ? true : false, so the flag can only turn on
                              // and then stays on. Example: responses reporting no error, error,
                              // no error end with true.
                              isCommunicationError = result.CommunicationError.IsCommunicationError || isCommunicationError ? true : false;
                          }

                      }

                      // The error status is reported only when a callback is given, and then
                      // together with the callback through DispatchCall.
                      if (callbackAction != null)
                      {
                          DispatchCall(() =>
                          {
                              this.SetCommunicationErrorStatus(isCommunicationError);
                              callbackAction();
                          });
                      }


                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

            }

            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public Boolean SetItemValue(Dictionary<String, byte[]> downloadItems, Action<Dictionary<String, byte[]>> callbackAction = null)
        {

            // Same write as the overload above, but the callback also receives ResultData from the
            // response.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return false;
                }

                if (downloadItems.Count < 1)
                {
                    return false;
                }

                var requestMessage = new FdtList<DtmRequestMessage>();
                requestMessage.Add(new DeviceDtm.Dtm.Messages.SetItemValueRequestMessage(Function.FunctionId, downloadItems));

                if (requestMessage.Count == 0)
                {
                    return false;
                }

                DtmOperation operation = new DtmOperation("DeviceModel.ProcessUiMessage",
                  (context, cancelToken) =>
                  {
                      IAsyncResult asyncSendMessages = DtmUiMessaging.BeginSendMessages(requestMessage);

                      FdtList<DtmResponseMessage> responses = null;
                      lock (handles) { handles.Add(asyncSendMessages); }

                      responses = DtmUiMessaging.EndSendMessages(asyncSendMessages);

                      Dictionary<String, byte[]> callbackItem = new Dictionary<String, byte[]>();
                      var isCommunicationError = false;
                      Dictionary<String, byte[]> results = new Dictionary<String, byte[]>();
                      foreach (var response in responses)
                      {
                          if (response is DeviceDtm.Dtm.Messages.SetItemValueResponseMessage)
                          {
                              var result = (DeviceDtm.Dtm.Messages.SetItemValueResponseMessage)response;

                              isCommunicationError = result.CommunicationError.IsCommunicationError || isCommunicationError ? true : false;
                              // Each matching response replaces results, so the last one is handed
                              // to the callback. With no matching response the callback gets an
                              // empty dictionary.
                              results = result.ResultData;

                          }

                      }
                      if (callbackAction != null)
                      {
                          DispatchCall(() =>
                          {
                              this.SetCommunicationErrorStatus(isCommunicationError);
                              callbackAction(results);
                          });
                      }

                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

            }

            catch (Exception)
            {
                return false;
            }
            return true;
        }


        public void PreSetItemValue(int functionId, string symbolName, byte[] value)
        {
            // Blocking send of one PreSetItemValueRequestMessage for the functionId given by the
            // caller, rather than this function's own id. No result is returned: the response is
            // fetched only to wait for it, and every error, including a cancel, is swallowed.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.PreSetItemValueRequestMessage(functionId, symbolName, value);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          try
                          {
                              result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                          }
                          catch (Exception) { }
                      }
                      finally
                      {
                          lock (handles) { handles.Remove(asyncSendMessages); }
                      }

                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);
                try
                {
                    if (!operation.IsCancelled)
                    {
                        // GetResult is called only to wait for the operation; its value is
                        // discarded.
                        operation.GetResult();
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception) { }
            }
            catch (Exception )
            {

            }

        }

        /// <summary>
        /// Datasetのデータを取得する
        /// </summary>
        /// <param name="symNames">シンボル名のリスト</param>
        /// <param name="callbackAction">取得したDatasetにひもづくデータ</param>
        /// <returns></returns>
        public Boolean GetDatasetValue(List<String> symNames, Action<Dictionary<String, byte[]>, Dictionary<String, byte[]>> callbackAction = null)
        {
            // Reads Offline dataset values for the given symbols without blocking. The request
            // goes straight to DtmUiMessaging, not as a "UiMessage" operation and not recorded in
            // handles, so CancelCommunication does not reach it. True means the send was begun.
            // The callback runs through DispatchCall only when the first response is a
            // GetDatasetValueResponseMessage.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.GetDatasetValueRequestMessage(Function.FunctionId, symNames, DeviceDtm.Dtm.DatasetType.Offline);

                var asyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request),
                    asyncSendMessages =>
                    {
                        FdtList<DtmResponseMessage> responses = null;
                        try
                        {
                            responses = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                        }
                        catch (Exception) { }
                        // ResultsとOfflineResultsを準備
                        if (responses != null && responses.First() is DeviceDtm.Dtm.Messages.GetDatasetValueResponseMessage)
                        {
                            Dictionary<String, byte[]> callbackItem = new Dictionary<String, byte[]>();
                            Dictionary<String, byte[]> callbackOfflineItem = new Dictionary<String, byte[]>();
                            var response = responses.First() as DeviceDtm.Dtm.Messages.GetDatasetValueResponseMessage;

                            // The dictionaries made above are replaced by the response's own
                            // Results and OfflineResults.
                            callbackItem = response.Results;
                            callbackOfflineItem = response.OfflineResults;
                            if (callbackAction != null)
                            {
                                DispatchCall(() =>
                                {
                                    callbackAction(callbackItem, callbackOfflineItem);
                                });
                            }
                        }

                    });
            }
            catch (Exception )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// DataSetのデータを設定する
        /// </summary>
        /// <param name="symName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean SetDatasetValue(string symName, byte[] value)
        {
            // Starts storing one value into the dataset and returns without waiting. The request
            // carries no function id, only the symbol name and the value.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.SetDatasetValueRequestMessage(symName, value);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

            }
            catch (Exception )
            {
            }
            // True is returned whether or not the operation could be started, so the result says
            // nothing about the store.
            return true;
        }


        /// <summary>
        /// 装置在庫一覧を更新する(基本の実施順番はClearStoredListをキャンセルしてからRefreshUnitRelationを処理する)
        /// </summary>
        /// <param name="callbackAction"></param>
        public void RefreshUnitRelation(Action callbackAction=null)
        {
            // Blocks until the device model has processed one RefreshUnitRelationRequestMessage,
            // which carries no function id, and then hands callbackAction to DispatchCall. The
            // callback also runs after a cancel, a failed send or a GetResult exception, so it
            // signals completion only, not success.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.RefreshUnitRelationRequestMessage();

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        operation.GetResult();      // paramはいらないからGetResultして終わり。なくてもいいが、再利用出来るようにとっておく
                   }
                }
                catch (Exception) { }
                if (callbackAction != null)
                {
                    DispatchCall(() =>
                    {
                        callbackAction();
                    });
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Unitのリストをクリアする(基本の実施順番はClearStoredListをキャンセルしてからRefreshUnitRelationを処理する)
        /// </summary>
        /// <param name="callbackAction"></param>
        public void ClearStoredList(Action callbackAction=null)
        {
            // Same blocking pattern as RefreshUnitRelation, except that the clear request is keyed
            // by Function.FunctionId. The callback likewise runs after success, cancel or failure.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ClearStoredListRequestMessage(Function.FunctionId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        operation.GetResult();  // paramはいらないからGetResultして終わり。なくてもいいが、再利用出来るようにとっておく
                    }
                }
                catch (Exception) { }
                if (callbackAction != null)
                {
                    DispatchCall(() =>
                    {
                        callbackAction();
                    });
                }

            }
            catch (Exception)
            {

            }
        }

        public virtual bool ExecuteMethod(String[] symName, Action callbackAction = null, bool needsUpdate = true)
        {
            // The base version runs nothing, never calls callbackAction and reports true. Derived
            // screens override it to run methods.
            return (true);
        }

        /// <summary>
        /// As ExecuteMethod; the base version ignores needsDisplayDisable as well.
        /// </summary>
        public virtual bool ExecuteMethod(String[] symName, Action callbackAction, bool needsUpdate, bool needsDisplayDisable)
        {
            return ExecuteMethod(symName, callbackAction, needsUpdate);
        }

        /// <summary>
        /// Base version runs no action and reports success, as ExecuteMethod. Screens override it.
        /// </summary>
        public virtual bool ExecuteAction(String[] symName, Action<OperationResult> callbackAction = null)
        {
            return (true);
        }

        /// <summary>
        /// Base version has no communication error display, so it reports none. Screens override it.
        /// </summary>
        public virtual bool HasCommunicationError()
        {
            return false;
        }

        /// <summary>
        /// Base version does nothing. Screens that edit values override it to update their state.
        /// </summary>
        public virtual void EditValueChangedCallback()
        {
        }

        /// <summary>
        /// Name of the job (ProgressInvoker) that the progress bar of this screen shows.
        /// </summary>
        public string Invoker { get; set; }

        /// <summary>
        /// Asks the frame to show the progress bar for Invoker.
        /// </summary>
        public void StartProgressbar()
        {
            // toWait is false, so this returns right after starting the send, and a failure to
            // start is ignored.
            SendUiMessage(new DeviceDtm.Dtm.Messages.StartProgressbarRequestMessage() { ProgressInvoker = Invoker }, false);
        }

        /// <summary>
        /// Asks the frame to end the progress bar for Invoker.
        /// </summary>
        public void StopProgressbar()
        {
            // Both progress calls send the current Invoker value, so changing Invoker between them
            // sends two different names.
            SendUiMessage(new DeviceDtm.Dtm.Messages.StopProgressbarRequestMessage() { ProgressInvoker = Invoker }, false);
        }

        /// <summary>
        /// Stores all values (symbol name - raw value) in the dataset in one message; with toWait
        /// the call returns when they are stored.
        /// </summary>
        public bool SetDatasetValueAll(Dictionary<string, byte[]> values, bool toWait)
        {
            // Builds one inner SetDatasetValueRequestMessage per entry, in dictionary enumeration
            // order, and wraps them all in a single SetDatasetValueAllRequestMessage. Example:
            // {"a": [1], "b": [2]} gives two inner messages and one send. The result is that of
            // SendUiMessage, which is false only when starting or waiting threw.
            var variables = values.Select(v => new DeviceDtm.Dtm.Messages.SetDatasetValueRequestMessage(v.Key, v.Value)).ToList();
            return SendUiMessage(new DeviceDtm.Dtm.Messages.SetDatasetValueAllRequestMessage(variables), toWait);
        }

        /// <summary>
        /// Stores all values (symbol name - raw value) as reference values of the dataset in one
        /// message; with toWait the call returns when they are stored.
        /// </summary>
        public bool SetDatasetRefValueAll(Dictionary<string, byte[]> values, bool toWait)
        {
            // Same wrapping as SetDatasetValueAll, with SetDatasetRefValueRequestMessage entries,
            // each built with false as its third argument.
            var variables = values.Select(v => new DeviceDtm.Dtm.Messages.SetDatasetRefValueRequestMessage(v.Key, v.Value, false)).ToList();
            return SendUiMessage(new DeviceDtm.Dtm.Messages.SetDatasetRefValueAllRequestMessage(variables), toWait);
        }

        /// <summary>
        /// Fills the dataset with the given offline items and returns when that is done; then the
        /// callback runs on the UI thread.
        /// </summary>
        public void InitializeDataset(IItemBaseInformation[] items, Action callbackAction = null)
        {
            // Waits for the operation, then dispatches the callback even when SendUiMessage
            // reported false, because that result is not checked.
            SendUiMessage(new DeviceDtm.Dtm.Messages.InitDatasetRequestMessage() { Variables = items }, true);
            if (callbackAction != null)
            {
                DispatchCall(() =>
                {
                    callbackAction();
                });
            }
        }

        /// <summary>
        /// Asks the device model for the items below menu menuId whose text holds keyWord and
        /// returns when the answer is in. With no answer the result holds no item.
        /// </summary>
        public void FindKeyWord(string keyWord, uint menuId, out KeyWordResult keyWordResult)
        {
            DtmResponseMessage response;
            // Waits for the answer and takes the first response, or null if none came back.
            SendUiMessage(new DeviceDtm.Dtm.Messages.FindKeyWordRequestMessage(FunctionId, keyWord, menuId), true, out response);
            var findResponse = response as DeviceDtm.Dtm.Messages.FindKeyWordResponseMessage;
            // A null response, a response of another type and a null KeyWordResult all give a new
            // empty KeyWordResult, so callers never receive null.
            keyWordResult = (findResponse != null && findResponse.KeyWordResult != null) ? findResponse.KeyWordResult : new KeyWordResult();
        }

        /// <summary>
        /// As FindKeyWord, answered with the collection form of the results.
        /// </summary>
        public void FindKeyWordNew(string keyWord, uint menuId, out KeyWordResults keyWordResults)
        {
            DtmResponseMessage response;
            SendUiMessage(new DeviceDtm.Dtm.Messages.FindKeyWordNewRequestMessage(FunctionId, keyWord, menuId), true, out response);
            var findResponse = response as DeviceDtm.Dtm.Messages.FindKeyWordNewResponseMessage;
            // Same fallback as FindKeyWord: a new empty KeyWordResults when no usable answer comes
            // back.
            keyWordResults = (findResponse != null && findResponse.KeyWordResults != null) ? findResponse.KeyWordResults : new KeyWordResults();
        }

        /// <summary>
        /// Has the device model read the conditional variables (those the conditions of other
        /// items depend on) again. True when the model reports success.
        /// </summary>
        public bool RefreshConditionalVariable()
        {
            DtmResponseMessage response;
            SendUiMessage(new DeviceDtm.Dtm.Messages.GetConditionalVariableRequestMessage(), true, out response);
            var conditionalResponse = response as DeviceDtm.Dtm.Messages.GetConditionalVariableResponseMessage;
            // False when nothing came back, when the response is of another type, or when the
            // model's Result is false.
            return conditionalResponse != null && conditionalResponse.Result;
        }

        /// <summary>
        /// Creates the device as CreateDevice(); with useDragonX it then also creates the DragonX
        /// device that screens talking by command (useDragonX requests) go through.
        /// </summary>
        protected void CreateDevice(bool useDragonX)
        {
            // CreateDevice() already returns for BackupDeviceByDD, and the check below keeps the
            // DragonX request from being sent for such a device too. The DragonX request is waited
            // for unless it is cancelled.
            CreateDevice();
            if (useDragonX && deviceTypeChkResult != DeviceTypeCheckResult.BackupDeviceByDD)
            {
                SendUiMessage(new DeviceDtm.Dtm.Messages.CreateDragonXRequestMessage(Function.FunctionId), true);
            }
        }

        /// <summary>
        /// As SetItemValue with the values callback; the callback also gets the operation results
        /// of the write, an empty list because the write response carries none per item.
        /// </summary>
        public Boolean SetItemValue(Dictionary<String, byte[]> downloadItems, Action<Dictionary<String, byte[]>, List<OperationResult>> callbackAction)
        {
            Action<Dictionary<String, byte[]>> valuesCallback = null;
            if (callbackAction != null)
            {
                // Each call gets a fresh, empty OperationResult list alongside the values. A null
                // callback passes null on, so the write still runs, just without a callback.
                valuesCallback = results => callbackAction(results, new List<OperationResult>());
            }
            return SetItemValue(downloadItems, valuesCallback);
        }

        /// <summary>
        /// The device model refreshes the unit relations of all items at once, which covers the
        /// given ones.
        /// </summary>
        public void RefreshUnitRelation(uint[] itemIds, Action callbackAction = null)
        {
            // itemIds is not used. The call is the same as RefreshUnitRelation(callbackAction), so
            // it blocks in the same way.
            RefreshUnitRelation(callbackAction);
        }

        /// <summary>
        /// Sends one request as a "UiMessage" operation (so CancelCommunication can stop it); with
        /// toWait it returns when the response is in. False when the request could not be sent.
        /// </summary>
        private bool SendUiMessage(DtmRequestMessage request, bool toWait)
        {
            DtmResponseMessage response;
            // The response is discarded and only the started or waited flag is returned.
            return SendUiMessage(request, toWait, out response);
        }

        /// <summary>
        /// As above; with toWait, response is the first response that came back (null if none).
        /// </summary>
        private bool SendUiMessage(DtmRequestMessage request, bool toWait, out DtmResponseMessage response)
        {
            // response stays null unless toWait is true, the operation was not cancelled and the
            // body returned a list. It is then the first element, or null for an empty list.
            // Example: with toWait false, the method returns true right after Start and response
            // is still null.
            response = null;
            try
            {
                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }
                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                // Started under "UiMessage", so CancelCommunication also cancels these sends.
                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                if (toWait && !operation.IsCancelled)
                {
                    var responses = operation.GetResult();
                    response = (responses == null) ? null : responses.FirstOrDefault();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public int CommunicationDevice(Int16 cmd, byte[] Reqeust, Action<byte[], byte, byte, CommunicationErrorData> callbackAction)
        {
            // Sends one device command with its request bytes and waits for the answer. The return
            // code is 0 on success, and also for a BackupDeviceByDD device, a cancelled operation,
            // a missing callback or a first response of another type. It is -1 only when an
            // exception reaches the outer catch. The callback runs through DispatchCall, after the
            // error status has been set.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return (0);
                }
                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                  "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      // The command request is built inside the operation body and keyed by
                      // Function.InvokeId.
                      var request = new DeviceDtm.Dtm.Messages.GetItemValueRequestCommandMessage(Function.InvokeId, cmd, Reqeust);
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }

                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      return result;
                  });
                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);
                IEnumerable<DtmResponseMessage> results = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        results = operation.GetResult();
                    }
                    else
                    {
                        return (0);
                    }
                }
                catch (Exception) { }

                // Example: if GetResult threw, results is still the empty list from above, so
                // First() throws and the method returns -1.
                if (results.First() is DeviceDtm.Dtm.Messages.GetItemValueResponseCommandMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.GetItemValueResponseCommandMessage)results.First();
                    if (callbackAction == null)
                    {
                        return (0);
                    }
                    else
                    {
                        DispatchCall(() =>
                        {
                            this.SetCommunicationErrorStatus(response.CommunicationError.IsCommunicationError);
                            callbackAction(response.ResponseData, response.ResponseCode, response.DeviceStatus, response.CommunicationError);
                            lock (handles) { handles.Remove(handle); }
                            handle = null;
                        }, true);
                    }

                }
            }
            catch (Exception)
            {
                return (-1);
            }

            return (0);
        }

        public int CommunicationDevice(HashSet<byte[]> requests, Action<Dictionary<byte[], byte[]>, CommunicationErrorData> callbackAction)
        {
            // Sends all command requests in one concatenated message and waits for the answer.
            // Return codes follow the single-command overload: 0 for success, skips and cancels,
            // and -1 when an exception reaches the outer catch.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return (0);
                }
                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                  "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      // All requests go into one GetItemValueRequestCommandConcatenateMessage
                      // keyed by Function.InvokeId.
                      var request = new DeviceDtm.Dtm.Messages.GetItemValueRequestCommandConcatenateMessage(Function.InvokeId, requests);
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      FdtList<DtmResponseMessage> result = null;

                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Add(asyncSendMessages); }
                      return result;
                  });
                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);
                IEnumerable<DtmResponseMessage> results = new List<DtmResponseMessage>();
                try
                {
                    if (!operation.IsCancelled)
                    {
                        results = operation.GetResult();
                    }
                    else
                    {
                        return (0);
                    }
                }
                catch (Exception) { }

                if (results.First() is DeviceDtm.Dtm.Messages.GetItemValueResponseCommandConcatenateMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.GetItemValueResponseCommandConcatenateMessage)results.First();
                    if (callbackAction == null)
                    {
                        return (0);
                    }
                    else
                    {
                        // The error status is set before the callback runs, and both run through
                        // DispatchCall.
                        DispatchCall(() =>
                        {
                            this.SetCommunicationErrorStatus(response.CommunicationError.IsCommunicationError);
                            callbackAction(response.ResponseData, response.CommunicationError);
                            lock (handles) { handles.Remove(handle); }
                            handle = null;
                        });
                    }

                }
            }
            catch (Exception)
            {
                return (-1);
            }

            return (0);
        }


        public int FunctionId
        {
            // Shortcut for Function.FunctionId, which is the id used by most requests built in
            // this class.
            get { return Function.FunctionId; }
        }

        /// <summary>
        /// 子画面を表示する
        /// </summary>
        /// <param name="functionId">表示するチャイルド画面のIndex(0≦index≦チャイルド画面総数)</param>
        /// <returns></returns>
        public Boolean ExecuteUiFunction(int functionId, bool isModal)
        {
            // Fire-and-forget: true only means the open request was handed to BeginSendMessages.
            // The completion callback ends the send and drops any error, so a failed open is not
            // reported.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.OpenUiFunctionRequestMessage(functionId, isModal);
                DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request),
                    result =>
                    {
                        try
                        {
                            DtmUiMessaging.EndSendMessages(result);
                        }
                        catch (Exception) { }
                    });
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// メッセージボックスを表示する
        /// </summary>
        /// <param name="message">メッセージ本文</param>
        /// <param name="caption">タイトルバー</param>
        /// <param name="button">メッセージボックスボタン</param>
        /// <param name="icon">アイコン</param>
        /// <param name="callbackAction">コールバックメソッド</param>
        /// <returns></returns>
        public bool ShowMessageBox(String message, String caption = null, MessageBoxButton button = MessageBoxButton.OK,
                        MessageBoxImage icon = MessageBoxImage.None, Action<MessageBoxResult> callbackAction = null)
        {
            // Shows the box through the device model without blocking; true means the request was
            // handed over. callbackAction receives the response's DefaultResult and runs on the
            // thread that completes the send, not through DispatchCall.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.ShowMessageBoxRequestMessage(FunctionId, message, caption, button, icon);
                DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request),
                    result =>
                    {
                        FdtList<DtmResponseMessage> responses = null;
                        try
                        {
                            responses = DtmUiMessaging.EndSendMessages(result);
                        }
                        catch (Exception) { }
                        if (responses != null && responses.First() is DeviceDtm.Dtm.Messages.ShowMessageBoxResponseMessage)
                        {
                            var response = responses.First() as DeviceDtm.Dtm.Messages.ShowMessageBoxResponseMessage;
                            //メッセージボックスの選択結果をコールバックに返却する
                            if (callbackAction != null)
                            {
                                callbackAction(response.DefaultResult);
                            }
                        }
                        else if (callbackAction != null)
                        {
                            // A failed request reports no button, so a caller waiting for the
                            // callback goes on.
                            callbackAction(MessageBoxResult.None);
                        }
                    });
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 子画面を閉じる
        /// </summary>
        /// <param name="funcions">閉じるチャイルド画面</param>
        /// <returns></returns>
        public Boolean CloseUiFunction(List<IUserInterfaceFunctionController> funcions)
        {

            // Puts one close request per function, each with that function's FunctionId and
            // InvokeId, into a single batch. There is no try here, so an exception from a null
            // list or from BeginSendMessages reaches the caller. Otherwise the result is always
            // true, and a close failure is dropped in the callback.
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();
            for (int i = 0; i < funcions.Count; i++)
            {
                var request = new DeviceDtm.Dtm.Messages.CloseUiFunctionRequestMessage(funcions[i].FunctionId, new InvokeId(funcions[i].InvokeId), false);
                requests.Add(request);
            }

            DtmUiMessaging.BeginSendMessages(requests,
                                              result =>
                                              {
                                                  try
                                                  {
                                                      DtmUiMessaging.EndSendMessages(result);
                                                  }
                                                  catch (Exception) { }
                                              });
            return true;
        }

        /// <summary>
        /// 通信処理をキャンセルする
        /// </summary>
        public void CancelCommunication()
        {
            // Cancels every operation started as "UiMessage" and waits for all of them to end,
            // inside an operation started as "Releasing" on a dedicated thread, while the caller
            // waits on that operation. Operations started without that name, such as those of
            // CreateDevice and SetUIGeoId, are not covered. Neither are sends made directly
            // through DtmUiMessaging.
            try
            {
                DtmOperation operation = new DtmOperation("BeginRelease",
                context =>
                {
                    DtmOperation.CancelAll("UiMessage");
                    DtmOperation.WaitAll("UiMessage");
                });
               
                DtmOperation.Start("Releasing", operation, DeviceDtmOperationExecutionType.DedicatedThread);
                operation.Wait();
            }
            catch (Exception)
            {
            }
            finally
            {
                // handles is emptied in finally, so it is cleared even when cancelling or waiting
                // throws.
                lock (handles) { handles.Clear(); }
            }
        }

        /// <summary>
        /// 通信中か（true:応答待ち中、false:非通信中）
        /// </summary>
        /// <returns></returns>
        public Boolean GetCommunicationStatus()
        {
            return this.IsCommunicationAllowed;
        }

        /// <summary>
        /// ドラゴンFDXRで出力したDD情報をfdt.ini内のEDDL情報に反映させる。ただしEDDLファイルパスと予約後EDDLファイル名が
        /// 一致し、かつUI支援可であること
        /// </summary>
        /// <returns>処理成功時true、失敗時false</returns>
        public virtual Boolean Copy2DdsData(uint symId)
        {
            // The base version changes nothing and reports success; symId is not used.
            return true;
        }

        /// <summary>
        /// 書き込み許可状態を返す
        /// </summary>
        /// <param name="WriteProtect">書き込み許可状態</param>
        public void GetWriteProtectValue(out WriteProtectEnum WriteProtect)
        {

            // Blocking read of the write-protect state. Every failure path yields
            // NotWriteProtected, so a failed read looks the same to the caller as an unprotected
            // device.
            try
            {
                var request = new DeviceDtm.Dtm.Messages.GetWriteProtectValueRequestMessage(Function.InvokeId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessage",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                      lock (handles) { handles.Add(asyncSendMessages); }
                      FdtList<DtmResponseMessage> result = null;
                      try
                      {
                         result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

                DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
                // Unlike the other readers, GetResult has no inner try here. Its errors go to the
                // outer catch, which also gives NotWriteProtected.
                if (!operation.IsCancelled)
                {
                    responses = operation.GetResult();
                }
                else
                {
                    WriteProtect = WriteProtectEnum.NotWriteProtected;
                    return;
                }


                if (responses.First() is DeviceDtm.Dtm.Messages.GetWriteProtectValueResponseMessage)
                {
                    var response = (DeviceDtm.Dtm.Messages.GetWriteProtectValueResponseMessage)responses.First();
                    WriteProtect = response.WriteProtect;
                    // The communication error flag is passed on only when a matching response
                    // arrived, and it runs on the calling thread.
                    SetCommunicationErrorStatus(response.CommunicationError.IsCommunicationError);
                }
                else
                {
                    WriteProtect = WriteProtectEnum.NotWriteProtected;
                }

            }
            catch (Exception)
            {
                WriteProtect = WriteProtectEnum.NotWriteProtected;
            }
        }

        /// <summary>
        /// マニュアル制御の画面構築時にUIのGeoIDが設定されていないと
        /// 小数点が"."で表示されたり、振動解析の所で正弦掃引開始周波数を更新するとリアルタイムデータに
        /// 不正な値が設定さており小数点を"."でいれるとエラーが発生していたため起動時に現在Windows側で設定
        /// されているGeoIDをUIに設定する。(FDT公式でも設定している)
        /// </summary>
        protected void SetUIGeoId()
        {
            // The culture sent is that of the thread that calls this method, together with the
            // system's nation geo id. Errors are swallowed. The operation is started without the
            // "UiMessage" name, so CancelCommunication does not cancel it. The caller waits for
            // the send unless the operation reports itself cancelled right after Start.
            try
            {
                //FDXRのシステムのGeoId取得
                int hartGeoID = DllWrapper.WrapGetUserGeoID(SysGeoClass.GEOCLASS_NATION);
                //UIの初期言語のGeoIDをCultureInfoにしてContractに渡す
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;

                var request = new DeviceDtm.Dtm.Messages.SetUIGeoIdRequestMessage(Function.FunctionId, hartGeoID, culture);

                var operation = new DtmOperation("DeviceModel.ProcessUiMessages",
                context =>
                {
                    var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                    try
                    {
                      DtmUiMessaging.EndSendMessages(asyncSendMessages);
                    }
                    catch (Exception) { }
                });

                DtmOperation.Start(operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                if (!operation.IsCancelled)
                {
                    operation.Wait();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initalize時にコールするCreateDeviceの実処理実行
        /// </summary>
        protected void CreateDevice()
        {
            // Asks the device model to create the device, repeating until it reports success.
            // Returns at once for BackupDeviceByDD; otherwise it blocks through every attempt, and
            // all errors are swallowed.
            try
            {
                if (deviceTypeChkResult == DeviceTypeCheckResult.BackupDeviceByDD)
                {
                    return;
                }

                var request = new DeviceDtm.Dtm.Messages.CreateDeviceRequestMessage(Function.FunctionId);

                DtmOperation<IEnumerable<DtmResponseMessage>> operation = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      IEnumerable<DtmResponseMessage> result = null;
                      // Up to 600 attempts, each failure followed by a 100 ms sleep, so the worst
                      // case is about 60 seconds of sleeping plus send time. Example: success on
                      // the third attempt means two sleeps, 200 ms in all.
                      for (int i = 0; i < 600; i++)
                      {
                          var asyncSendMessages = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request));
                          try
                          {
                              while (!asyncSendMessages.AsyncWaitHandle.WaitOne()) ;
                              // The wait loop above ends only once the send has completed, so
                              // EndSendMessages does not block here.
                              result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                          }
                          catch (Exception) { }
                          DeviceDtm.Dtm.Messages.CreateDeviceResponseMessage response = (DeviceDtm.Dtm.Messages.CreateDeviceResponseMessage)result.First();
                          // A true result ends the retries, and the last response list becomes the
                          // operation's result.
                          if (response.result)
                              break;
                          Thread.Sleep(100);
                      }
                      return result;
                  });

                // Started without the "UiMessage" name, so CancelCommunication does not stop the
                // retries.
                DtmOperation.Start(operation, DeviceDtmOperationExecutionType.AppDomainBackground);

                if (!operation.IsCancelled)
                {
                    operation.GetResult();  // paramはいらないからGetResultして終わり。なくてもいいが、再利用出来るようにとっておく
                }
                else
                {
                    return;
                }

            }
            catch (Exception)
            {
            }
        }

        public void SetStandardAction(bool enabledApply, bool enabledClose, bool enabledHelp = false)
        {
            // The standard buttons are listed in the order Close, Apply, Help, each with its own
            // enabled flag. Help stays disabled unless the caller asks for it.
            var standardActions = new FdtList<StandardActionItem>();
            standardActions.Add(new StandardActionItem(enabledClose, StandardActionId.Close));
            standardActions.Add(new StandardActionItem(enabledApply, StandardActionId.Apply));
            standardActions.Add(new StandardActionItem(enabledHelp, StandardActionId.Help));
            Function.SetStandardActions(standardActions);
        }

        public bool IsInitializedChildItem { get; set; }

        /// <summary>
        /// The base version ignores the flag. GetItemValue calls it on the operation thread,
        /// GetWriteProtectValue on the caller's thread, and other members through DispatchCall, so
        /// an override has to cope with any of these threads.
        /// </summary>
        public virtual void SetCommunicationErrorStatus(bool isError)
        {
        }

        /// <summary>
        /// Device Revisionを取得する
        /// </summary>
        /// <param name="deviceRevision"></param>
        /// <param name="useDragonX"></param>
        public void GetDeviceRevision(out byte deviceRevision, bool useDragonX = false)
        {
            // 0 is kept when the read is cancelled, when nothing matches or when any error occurs,
            // so 0 also stands for an unknown revision.
            deviceRevision = 0;
            // Device Revision取得
            List<string> itemName = new List<string>();
            itemName.Add("transmitter_revision");

            // Reads the single item "transmitter_revision" through the same
            // GetItemValueRequestMessage as GetItemValue, but blocks for the answer. Building and
            // starting the operation sit outside the try, so their exceptions reach the caller.
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();
            requests.Add(new DeviceDtm.Dtm.Messages.GetItemValueRequestMessage(Function.FunctionId, itemName, useDragonX));

            Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<IEnumerable<DtmResponseMessage>> operation = new Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<IEnumerable<DtmResponseMessage>>(
                "DeviceModel.ProcessUiMessages",
                  (context, cancelToken) =>
                  {
                      var asyncSendMessages = DtmUiMessaging.BeginSendMessages(requests);
                      FdtList<DtmResponseMessage> result = null;
                      lock (handles) { handles.Add(asyncSendMessages); }

                      try
                      {
                          result = DtmUiMessaging.EndSendMessages(asyncSendMessages);
                      }
                      catch (Exception) { }
                      lock (handles) { handles.Remove(asyncSendMessages); }
                      return result;
                  });

            DtmOperation.Start("UiMessage", operation, DeviceDtmOperationExecutionType.AppDomainBackground);

            IEnumerable<DtmResponseMessage> responses = new List<DtmResponseMessage>();
            try
            {
                if (operation.IsCancelled)
                {
                    return;
                }

                responses = operation.GetResult();

                // With several matching responses, the last one sets the revision.
                foreach (var response in responses)
                {
                    if (response is DeviceDtm.Dtm.Messages.GetItemValueResponseMessage)
                    {
                        var result = (DeviceDtm.Dtm.Messages.GetItemValueResponseMessage)response;


                        // Only the first byte of the value is used. Example: a value of {7} gives
                        // revision 7. If the key is missing, FirstOrDefault returns a pair with a
                        // null Value, so indexing it throws, and the catch logs the error and
                        // leaves 0.
                        var tmp = result.Results.FirstOrDefault(r => r.Key == "transmitter_revision");
                        deviceRevision = tmp.Value[0];
                    }
                }
            }
            catch (Exception)
            {
                GuiComponent.Logger.LogError(this, "DeviceRevision was not resolved...");
            }


        }

    }
}
