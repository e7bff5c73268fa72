/*
 * Serves offline parameter reads and writes by turning each batch of requests into request
 * messages for the device model and turning the response messages back into per-parameter results.
 * BeginRead and BeginWrite first run CreateDevice, which may block on a modal device-revision
 * selection dialog, and then start asynchronous processing on the device model. The IAsyncResult
 * they return must be passed to EndRead, EndWrite or the Cancel methods, which hand it back to the
 * same device model. When no device model is set, the Begin methods return null and the End
 * methods return empty lists.
 */
namespace DeviceDtm.Dtm
{
    using Dtm.Messages;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.Functions;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.DataTypes;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.Dds.Hart;
    using Welbetor.IA.Dtm.AdvanceFunction;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;

    /// <summary>
    /// Implements IInstanceDataAccess by routing each call through the device model given at
    /// construction, always with the offline-parameters function ID.
    /// </summary>
    public class YInstanceDataAccess : IInstanceDataAccess
    {
        /// <summary>
        /// Converts between typed values and the byte or string forms the device messages carry,
        /// using the variable's EDDL description to choose the format.
        /// </summary>
        private AFPDataConverter dataConverter = new AFPDataConverter();
        /// <summary>
        /// Device model that processes every message; a null model makes the Begin methods return
        /// null and the End methods return empty lists.
        /// </summary>
        private YDeviceModel deviceModel;

        #region 生成処理

        public YInstanceDataAccess(YDeviceModel _deviceModel)
        {
            this.deviceModel = _deviceModel;
        }

        /// <summary>
        /// Both accessors are empty, so handlers are discarded and nothing in this class raises the
        /// event.
        /// </summary>
        public event DataValueChanged OnDataValueChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        #endregion 生成処理

        #region IAF Method

        /// <summary>
        /// Sends value reads as one dataset-value message and datatype-info reads as one
        /// item-information message, or both messages when a batch mixes the two.
        /// </summary>
        IAsyncResult IDataAccess.BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var result = default(IAsyncResult);
            if (this.deviceModel != null)
            {
                // Device creation runs before any message is built, so a revision chosen in the
                // selection dialog applies to this read.
                this.CreateDevice(KnownFunctions.OfflineParameters.Id);

                // Deferred query; it is only enumerated by ToList in the all-values branch, so the
                // IDs keep the request order.
                var eddlItemIdList = readRequests.Select(item => item.Parameter.ID);
                // Maps each parameter ID to its request ID so responses can be matched to
                // requests; Add throws if two requests name the same parameter.
                Dictionary<string, Guid> ids = new Dictionary<string, Guid>();
                foreach (var item in readRequests)
                {
                    ids.Add(item.Parameter.ID, item.ID);
                }

                // All is true for an empty batch, so zero requests still send one dataset-value
                // message with empty lists.
                if (readRequests.Select(s => s).All(s => s.DataAttributeType == DataAttributeType.Value))
                {
                    var requestMessage = new GetDatasetValueRequestMessageAFP(ids, KnownFunctions.OfflineParameters.Id, eddlItemIdList.ToList<string>(), DatasetType.Offline);
                    var requestMessages = new List<DtmRequestMessage> { requestMessage };
                    result = deviceModel.BeginProcessMessages(requestMessages, null, callback, asyncState);
                }
                else if (readRequests.Select(s => s).All(s => s.DataAttributeType == DataAttributeType.DatatypeInfo))
                {
                    // Item-information requests fetch EDDL descriptions such as enumeration
                    // entries instead of values.
                    var requestMessage = new ReadEddlItemInformationRequestMessageAFP(ids, KnownFunctions.OfflineParameters.Id, readRequests.Select(s => s.Parameter.ID).ToList());
                    var requestMessages = new List<DtmRequestMessage> { requestMessage };
                    result = deviceModel.BeginProcessMessages(requestMessages, null, callback, asyncState);
                }
                else
                {
                    // Mixed batch: requests are split by attribute type, and any type other than
                    // Value or DatatypeInfo is dropped. For example, two value reads and one
                    // datatype read give a two-entry and a one-entry ID map.
                    var requestReadRequests = default(List<ReadRequestInfo>);
                    var requestEddlReadRequests = default(List<ReadRequestInfo>);
                    requestReadRequests = new List<ReadRequestInfo>();
                    requestEddlReadRequests = new List<ReadRequestInfo>();

                    var requestids = new Dictionary<string, Guid>();
                    var requestEddlIds = new Dictionary<string, Guid>();

                    foreach (var item in readRequests)
                    {
                        if (item.DataAttributeType == DataAttributeType.Value)
                        {
                            requestReadRequests.Add(item);
                            requestids.Add(item.Parameter.ID, item.ID);
                        }
                        else if (item.DataAttributeType == DataAttributeType.DatatypeInfo)
                        {
                            requestEddlReadRequests.Add(item);
                            requestEddlIds.Add(item.Parameter.ID, item.ID);
                        }
                    }

                    var requestMessage = new GetDatasetValueRequestMessageAFP(requestids, KnownFunctions.OfflineParameters.Id, requestReadRequests.Select(s => s.Parameter.ID).ToList(), DatasetType.Offline);
                    var requestEddlMessage = new ReadEddlItemInformationRequestMessageAFP(requestEddlIds, KnownFunctions.OfflineParameters.Id, requestEddlReadRequests.Select(s => s.Parameter.ID).ToList());
                    // The list always holds both messages here, even if one of them ends up with
                    // no IDs.
                    var requestMessages = new List<DtmRequestMessage> { requestMessage, requestEddlMessage };

                    result = deviceModel.BeginProcessMessages(requestMessages, null, callback, asyncState);
                }
            }
            // Null when no device model is set.
            return result;
        }

        /// <summary>
        /// Converts every value to bytes and sends them all in a single set-dataset message for the
        /// offline parameters.
        /// </summary>
        IAsyncResult IDataAccess.BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            var result = default(IAsyncResult);
            if (this.deviceModel != null)
            {
                // Runs before the item lookups below so they use the currently selected device
                // revision.
                this.CreateDevice(KnownFunctions.OfflineParameters.Id);

                Dictionary<string, Guid> ids = new Dictionary<string, Guid>();
                Dictionary<string, byte[]> datasetDictionary = new Dictionary<string, byte[]>();
                foreach (var item in writeRequests)
                {
                    ids.Add(item.Parameter.ID, item.ID);
                    // Non-string values need the variable's EDDL description to be encoded;
                    // string-typed values are stored as they are.
                    if (item.Value.Datatype != Datatype.DIA_STRING)
                    {
                        // Looks up the variable's description synchronously; the converter uses it
                        // to pick the byte layout for the value.
                        var readMessage = deviceModel.ProcessReadEddlItem(new ReadEddlItemInformationRequestMessage(KnownFunctions.OfflineParameters.Id, 0, item.Parameter.ID));
                        IVariable variable = readMessage.BaseItem as IVariable;
                        byte[] data = this.dataConverter.ConvertDataToByte(variable, item.Value);
                        datasetDictionary.Add(item.Parameter.ID, data);
                    }
                    else
                    {
                        // The value object must already be a byte array, because the cast throws
                        // for any other type.
                        datasetDictionary.Add(item.Parameter.ID, (byte[])item.Value.Value);
                    }
                }

                DtmRequestMessage[] requestMessages2 = new DtmRequestMessage[]
                {
                    new SetDatasetValueRequestMessageAFP(ids, KnownFunctions.OfflineParameters.Id, datasetDictionary),
                };
                result = deviceModel.BeginProcessMessages(requestMessages2, null, callback, asyncState);
            }

            return result;
        }

        /// <summary>
        /// Does nothing for a null result; otherwise cancellation is handed to the device model and
        /// any exception is thrown again.
        /// </summary>
        void IDataAccess.CancelRead(IAsyncResult asyncResult)
        {
            if (asyncResult != null)
            {
                try
                {
                    this.deviceModel.CancelProcessMessages(asyncResult);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same as CancelRead; reads and writes are cancelled through the one device-model call.
        /// </summary>
        void IDataAccess.CancelWrite(IAsyncResult asyncResult)
        {
            if (asyncResult != null)
            {
                try
                {
                    this.deviceModel.CancelProcessMessages(asyncResult);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Waits for the messages started by BeginRead and turns each response into
        /// ReadResponseInfo entries, one per returned parameter.
        /// </summary>
        IEnumerable<TransactionResponseInfo> IDataAccess.EndRead(IAsyncResult asyncResult)
        {
            List<TransactionResponseInfo> responses = new List<TransactionResponseInfo>();
            if (this.deviceModel != null)
            {
                var resulMessge = this.deviceModel.EndProcessMessages(asyncResult);
                foreach (var response in resulMessge)
                {
                    // Dataset-value responses carry each parameter's value as a string keyed by
                    // parameter ID; each is converted using its EDDL variable.
                    if (response is GetDatasetValueResponseMessageAFP)
                    {
                        var res = response as GetDatasetValueResponseMessageAFP;
                        foreach (var editValue in res.UserEditValue)
                        {
                            var readMessage = deviceModel.ProcessReadEddlItem(new ReadEddlItemInformationRequestMessage(KnownFunctions.OfflineParameters.Id, 0, editValue.Key));
                            IVariable variable = readMessage.BaseItem as IVariable;
                            Parameter paramter = new Parameter(editValue.Key, string.Empty);
                            ReadResponseInfo readResponse;
                            // A null variable means the item is not an IVariable, and its raw
                            // bytes are returned as a binary value.
                            if (variable != null)
                            {
                                // A validity of 0 attaches a read error but still converts and
                                // returns the value, so callers see both.
                                if (variable.validity == 0)
                                {
                                    readResponse = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadResponseInfo(res.Ids[editValue.Key], paramter, new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.Read));
                                }
                                else
                                {
                                    readResponse = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadResponseInfo(res.Ids[editValue.Key], paramter, null);
                                }
                                DataValue dataValue;
                                // Parses the string form into a DataValue typed from the
                                // variable's description.
                                this.dataConverter.ConvertStrEachType(variable, editValue.Value, out dataValue);
                                readResponse.DataValue = dataValue;
                            }
                            else
                            {
                                //// バイナリの場合はメッセージにVariableの情報が取れてこないので、EDDLをParseしているメソッドだけでは無理。
                                readResponse = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadResponseInfo(res.Ids[editValue.Key], paramter, null);

                                DataValue dataValue = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.BinaryByteArrayValue(editValue.Value);
                                readResponse.DataValue = dataValue;
                            }

                            responses.Add(readResponse);
                        }
                    }
                    else if (response is ReadEddlItemInformationResponseMessageAFP)
                    {
                        // Item-information responses become enumeration datatype info, one entry
                        // per EDDL enum value and description.
                        var eddlRes = response as ReadEddlItemInformationResponseMessageAFP;
                        foreach (var info in eddlRes.ResponseMessages)
                        {
                            var read = info as ReadEddlItemInformationResponseMessage;
                            IVariable variable = read.BaseItem as IVariable;

                            // The symbol name of the item is used as the parameter ID, which must
                            // match a key in the request ID map.
                            Parameter paramter = new Parameter(info.BaseItem.sym_name, string.Empty);
                            // The datatype is always reported as an enumeration, whatever the
                            // variable's real type.
                            Fdt.Datatypes.DatatypeInfo dataInfo = new Fdt.Datatypes.DatatypeInfo(Fdt.Datatypes.Datatype.TypeEnum);
                            Fdt.Datatypes.EnumInfo enumer = new Fdt.Datatypes.EnumInfo(Fdt.Datatypes.EnumType.EnumList, new Fdt.FdtList<Fdt.Datatypes.EnumEntry>(), Fdt.Datatypes.Datatype.TypeEnum);
                            // This assumes each item-information response carries an IVariable. If
                            // it does not, the enumerator is left with no entries.
                            if (variable != null)
                            foreach (var enumentry in variable.enums)
                            {
                                enumer.EnumEntries.Add(new Fdt.Datatypes.EnumEntry(enumentry.value, enumentry.desc));
                            }

                            dataInfo.Enumerator = enumer;
                            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DatatypeInfoValue datainfovalue = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DatatypeInfoValue(dataInfo);
                            // The error info is null, so every item-information result is reported
                            // as successful.
                            ReadResponseInfo readResponse = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadResponseInfo(eddlRes.Ids[info.BaseItem.sym_name], paramter, null);
                            readResponse.DataValue = datainfovalue;

                            responses.Add(readResponse);
                        }
                    }
                }
            }
            // After the responses are built, the device model's stored list for the
            // online-parameters function is cleared; the response is not used.
            var clearlist = deviceModel.ProcessClearStoredList(new ClearStoredListRequestMessage(KnownFunctions.OnlineParameters.Id));
            return responses;
        }

        /// <summary>
        /// Reports every written parameter as successful; the set-dataset response is only used for
        /// its ID map.
        /// </summary>
        IEnumerable<TransactionResponseInfo> IDataAccess.EndWrite(IAsyncResult asyncResult)
        {
            List<TransactionResponseInfo> responses = new List<TransactionResponseInfo>();
            if (this.deviceModel != null)
            {
                var resulMessge = this.deviceModel.EndProcessMessages(asyncResult);
                foreach (var response in resulMessge)
                {
                    if (response is SetDatasetValueResponseMessageAFP)
                    {
                        var res = response as SetDatasetValueResponseMessageAFP;

                        foreach (var editValue in res.Ids)
                        {
                            Parameter paramter = new Parameter(editValue.Key, string.Empty);
                            // Indexing by the key returns the same request ID as the entry's
                            // value.
                            WriteResponseInfo writeResponse = new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteResponseInfo(res.Ids[editValue.Key], paramter, null);
                            responses.Add(writeResponse);
                        }
                    }
                }
            }

            return responses;
        }

        /// <summary>
        /// Makes sure the device model has created the device, first letting the user choose a
        /// device revision when the model's custom info asks for a switch.
        /// </summary>
        private void CreateDevice(int functionId)
        {
            CustomInfo myCustomInfo = this.deviceModel.CustomInfo;

            if (myCustomInfo.DevRevSwitch.NeedSwitch)
            {
                // DTMのインスタンスが生成されるたびにUIを開く。
                var function = KnownFunctions.WpfDeviceRevisionSelectionFunction;
                // The dialog is opened modally; the End call below blocks until the user closes
                // it.
                UiFunction wpfDeviceRevisionSelectionFunction = function.CreateNewUiFunction(true, true);

                IAsyncResult asyncResult = this.deviceModel.DtmComponent.FrameApplication.FrameUi.BeginOpenDtmUiModal(wpfDeviceRevisionSelectionFunction, null, null);
                FunctionResult result = this.deviceModel.DtmComponent.FrameApplication.FrameUi.EndOpenDtmUiModal(asyncResult);

                // Null result parameters are treated as a cancel, and a revision of "1" is then
                // applied.
                if (result.ResultParameters == null)
                {
                    // Was Canceled
                    // とりあえず、１にしておく。
                    this.deviceModel.CustomInfo.DevRevSwitch.SelectedDevRev = "1";

                    // キャンセルされてもデバイスリビジョンが変更される可能性があるため、
                    // デバイスリビジョン切替後のDDゲット前処理を呼び出す。
                    this.deviceModel.ResetFunctions(this.deviceModel.CustomInfo.DevRevSwitch.SelectedDevRev);
                    // The selected revision is copied into the model, its configuration item data
                    // and the dataset so that all three agree.
                    this.deviceModel.DeviceRevision = this.deviceModel.CustomInfo.DevRevSwitch.SelectedDevRev;
                    this.deviceModel.DtmConfigurationItemData.DevRev = this.deviceModel.DeviceRevision;
                    ((YDeviceDataset)this.deviceModel.Dataset).DtmConfigurationItemData = this.deviceModel.DtmConfigurationItemData;

                    // 編集フラグをON
                    var myInstanceData = this.deviceModel.InstanceData as InstanceDataDummy;
                    // The dataset is marked as modified before it is saved, so the persisted copy
                    // carries the flag.
                    myInstanceData.SetModifiedInDtm(Fdt.Dtm.DataAccess.ModificationInDtm.Modified);
                    this.deviceModel.Dataset.ModifiedInDtm = myInstanceData.ModifiedInDtm;
                    // Persists the dataset under a fixed key so the revision choice is kept.
                    this.deviceModel.SavePersistentData("Welbetor_Devce_Dataset", this.deviceModel.Dataset);

                    // DD関係(デバイスリビジョン切替後)の処理を行うためにCreateDeviceメッセージハンドラ呼出し
                    var createDeviceResponse = this.deviceModel.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));

                    if (!createDeviceResponse.result)
                    {
                        return;
                    }
                }
                else
                {
                    // キャンセルされない場合でもデバイスリビジョン切替が行われなかった場合、
                    // DD系のWrapping(メモリ確保の再取得やデータのキャッシュ保持)を再度行わせない
                    // 目的のためにCreateDeviceメッセージハンドラ呼出し
                    var createDeviceResponse = this.deviceModel.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));

                    if (!createDeviceResponse.result)
                    {
                        return;
                    }
                }
            }
            else
            {
                CreateDeviceResponseMessage responseMassageCreateDevice;
                // No revision switch is needed, so the device is created directly; a failed result
                // only ends this method and the caller carries on.
                responseMassageCreateDevice = this.deviceModel.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));
                if (!responseMassageCreateDevice.result)
                {
                    return;
                }
            }
        }

        #endregion IAF Method
    }
}
