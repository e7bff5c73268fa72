/*
 * Serves the device data-access interface through a YDeviceModel by turning framework read and
 * write requests into DTM request messages. Each Begin call first asks the model to create the
 * online-parameters device. It then builds one request message and hands it to the model's
 * asynchronous BeginProcessMessages. The matching End call collects the replies through
 * EndProcessMessages and turns them into per-parameter response records. A dictionary from
 * parameter ID to request Guid travels inside each message, and the End calls use it to label
 * every result. EDDL variable descriptions are fetched from the model by parameter ID so that
 * AFPDataConverter can convert between values and raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using DeviceDtm.Dtm.Messages;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// Adapter that answers the framework's device read and write calls with YDeviceModel messages
    /// until Dispose releases the model.
    /// </summary>
    public class YDeviceDataAccess : IDeviceDataAccess, IDisposable
    {
        /// <summary>
        /// Model that performs every device operation; Dispose sets it to null, after which
        /// BeginRead and BeginWrite return null.
        /// </summary>
        YDeviceModel deviceModel;
        /// <summary>
        /// Converts between framework values and raw bytes using the EDDL variable description; one
        /// instance is reused for every call.
        /// </summary>
        AFPDataConverter dataConverter = new AFPDataConverter();

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public YDeviceDataAccess(YDeviceModel _deviceModel)
        {
            deviceModel = _deviceModel;
        }

        #endregion

        #region メソッド

        #region IDataAccess のメンバ

        /// <summary>
        /// Value-change notification is not offered: subscribing or unsubscribing throws
        /// NotSupportedException.
        /// </summary>
        public event DataValueChanged OnDataValueChanged
        {
            add { throw new NotSupportedException(); }
            remove { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Starts an asynchronous read and returns the model's async handle, which EndRead or
        /// CancelRead expects. It returns null when there is no model, when device creation fails,
        /// or when the requests mix data attribute types. The progress callback is not passed on.
        /// </summary>
        IAsyncResult IDataAccess.BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            if(deviceModel != null)
            {
                // The online-parameters device must be created successfully before anything is
                // queued; a false result ends the read with null.
                CreateDeviceResponseMessage response = deviceModel.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
                if(response.result == false)
                {
                    return null;
                }

                var parameterIdList = readRequests.Select<ReadRequestInfo, string>(item => { return item.Parameter.ID; });
                // Maps each parameter ID to its request Guid; a duplicate parameter ID makes
                // Dictionary.Add throw ArgumentException.
                var ids = new Dictionary<string, Guid>();
                foreach (ReadRequestInfo readRequest in readRequests)
                {
                    ids.Add(readRequest.Parameter.ID, readRequest.ID);
                }

                // All requests must share one attribute type to choose the message kind. All is
                // true for an empty sequence, so an empty request list takes this device-variable
                // branch with empty lists.
                if(readRequests.Select(
                            s => s).All(s => s.DataAttributeType == DataAttributeType.DeviceVariable))
                {
                    //デバイス変数読み出し
                    var request = new GetItemValueRequestMessageAFP(ids, KnownFunctions.OnlineParameters.Id, parameterIdList.ToList(), false);

                    var messages = new List<Fdt.Dtm.DtmRequestMessage>() { request };

                    return deviceModel.BeginProcessMessages(messages, null, callback, asyncState);
                }
                else if (readRequests.Select(
                            s => s).All(s => s.DataAttributeType == DataAttributeType.EddlVariable))
                {
                    //EDDL読み出し
                    var request = new ReadEddlItemInformationRequestMessageAFP(ids, KnownFunctions.OnlineParameters.Id, readRequests.Select(s => s.Parameter.ID).ToList());

                    var messages = new List<Fdt.Dtm.DtmRequestMessage>() { request };

                    return deviceModel.BeginProcessMessages(messages, null, callback, asyncState);
                }

            }

            // Reached when the model is null or when the requests are not all device variables and
            // not all EDDL variables.
            return null;
        }

        /// <summary>
        /// Starts an asynchronous write. Ordinary parameters are converted to bytes and sent
        /// together in one set-value message. Parameters whose ID contains ExecCommand are sent as
        /// a raw device command instead, but only when no ordinary value was converted. Returns
        /// null when nothing is sent.
        /// </summary>
        IAsyncResult IDataAccess.BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {

            if (deviceModel != null)
            {
                CreateDeviceResponseMessage response = deviceModel.ProcessCreateDevice(new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
                if (response.result == false)
                {
                    return null;
                }

                var ids = new Dictionary<string, Guid>();
                var itemvalues = new Dictionary<string, byte[]>();
                // Command number and payload; with several ExecCommand requests the last one
                // overwrites both.
                Int16 commandindex = 0;
                byte[] commanddata = null;

                foreach (WriteRequestInfo writeRequest in writeRequests)
                {
                    if (writeRequest.Parameter.ID.Contains("ExecCommand"))
                    {
                        ids.Add(writeRequest.Parameter.ID, writeRequest.ID);
                        // The command number is the ID with ExecCommand removed, e.g.
                        // ExecCommand48 gives 48; a non-numeric remainder makes Convert.ToInt16
                        // throw FormatException.
                        commandindex = Convert.ToInt16(writeRequest.Parameter.ID.Replace("ExecCommand", ""));
                        // The request value must hold a byte array, otherwise the cast throws
                        // InvalidCastException.
                        commanddata = (byte[])writeRequest.Value.Value;

                    }
                    else
                    {
                        // The ID is registered before conversion, so it stays in the ID map even
                        // if its value cannot be converted below.
                        ids.Add(writeRequest.Parameter.ID, writeRequest.ID);
                        // Fetches the parameter's EDDL description so the converter knows its
                        // type.
                        ReadEddlItemInformationResponseMessage eddlmes = deviceModel.ProcessReadEddlItem(
                            new ReadEddlItemInformationRequestMessage(KnownFunctions.OnlineParameters.Id, 0, writeRequest.Parameter.ID));
                        var item = eddlmes.BaseItem as Welbetor.Dds.Hart.IVariable;

                        var itemdata = dataConverter.ConvertDataToByte(item, writeRequest.Value);
                        // A failed conversion is reported to the frame's audit trail and that
                        // parameter gets no value; the other parameters are still written.
                        if (itemdata == null)
                        {
                            //変換エラー
                            var notificationError = new Fdt.Frame.AuditTrail.GeneralNotification("Data Convert Error:" + writeRequest.Parameter.ID);
                            deviceModel.DtmComponent.FrameApplication.AuditTrail.Notify(
                                new Fdt.FdtList<Fdt.Frame.AuditTrail.AuditTrailNotification>(notificationError),
                                "AFP BeginWrite(Online)", true);
                        }
                        else
                        {
                            itemvalues.Add(writeRequest.Parameter.ID, itemdata);
                        }

                    }
                }

                // The set-value message is sent whenever at least one value converted; in that
                // case the command is not sent, though its ID stays in the map.
                if (itemvalues.Count != 0)
                {
                    var request = new SetItemValueRequestMessageAFP(ids, KnownFunctions.OnlineParameters.Id, itemvalues);

                    var messages = new List<Fdt.Dtm.DtmRequestMessage>() { request };

                    return deviceModel.BeginProcessMessages(messages, null, callback, asyncState);
                }
                else
                {
                    // With no converted values and no command payload nothing is sent, and the
                    // method falls through to return null.
                    if(commanddata != null)
                    {
                        //コマンド送信
                        var request = new GetItemValueRequestCommandMessageAFP(ids, commandindex, commanddata);

                        var messages = new List<Fdt.Dtm.DtmRequestMessage>() { request };

                        return deviceModel.BeginProcessMessages(messages, null, callback, asyncState);
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Cancellation is passed to the model; a null handle, as returned by a failed BeginRead,
        /// is ignored and any exception is rethrown to the caller.
        /// </summary>
        void IDataAccess.CancelRead(IAsyncResult asyncResult)
        {
            if (asyncResult != null)
            {
                try
                {
                    deviceModel.CancelProcessMessages(asyncResult);
                }
                catch(Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Same as CancelRead, for handles returned by BeginWrite.
        /// </summary>
        void IDataAccess.CancelWrite(IAsyncResult asyncResult)
        {
            if (asyncResult != null)
            {
                try
                {
                    deviceModel.CancelProcessMessages(asyncResult);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Completes a read started by BeginRead and turns each reply into ReadResponseInfo
        /// entries; message types other than the two read responses are skipped. The model's stored
        /// EDDL item list is cleared afterwards.
        /// </summary>
        IEnumerable<TransactionResponseInfo> IDataAccess.EndRead(IAsyncResult asyncResult)
        {
            var result = new List<TransactionResponseInfo>();

            if(deviceModel != null)
            {
                IEnumerable<Fdt.Dtm.DtmResponseMessage> response = deviceModel.EndProcessMessages(asyncResult);

                foreach (Fdt.Dtm.DtmResponseMessage message in response)
                {
                    if(message is GetItemValueResponseMessageAFP)
                    {
                        GetItemValueResponseMessageAFP getmes = message as GetItemValueResponseMessageAFP;

                        //通信エラー情報
                        Fdt.Dtm.DataAccess.DataAccessErrorInfo dataerror = null;
                        // A communication error marks every result in this message with
                        // MetaItemRequestFailed; otherwise the error info stays null.
                        if(getmes.CommunicationError.IsCommunicationError == true)
                        {
                            dataerror = new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.MetaItemRequestFailed);
                        }

                        foreach (KeyValuePair<string, byte[]> results in getmes.Results)
                        {
                            // Each returned key is looked up again in the EDDL description to
                            // decide its validity and how to decode its bytes.
                            ReadEddlItemInformationResponseMessage eddlmes = deviceModel.ProcessReadEddlItem(
                                new ReadEddlItemInformationRequestMessage(KnownFunctions.OnlineParameters.Id, 0, results.Key));
                            var item = eddlmes.BaseItem as Welbetor.Dds.Hart.IVariable;

                            var param = new Parameter(results.Key, "");

                            ReadResponseInfo responseInfo;

                            // No EDDL variable gives MetaItemRequestFailed. Validity 0 with no
                            // bytes gives NotSupported with a null value and skips conversion.
                            // Validity 0 with bytes is returned but marked hidden, and anything
                            // else is a normal result. Every case except NotSupported goes on to
                            // the conversion below.
                            if (item == null)
                            {
                                //EDDL情報がNULLの場合はエラー
                                responseInfo = new ReadResponseInfo(getmes.Ids[results.Key], param, new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.MetaItemRequestFailed));
                            }
                            else if (item.validity == 0 &&results.Value == null)
                            {
                                //Valid = false 且つ値なしの場合
                                responseInfo = new ReadResponseInfo(getmes.Ids[results.Key], param, new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.NotSupported));
                                responseInfo.DataValue.Value = null;
                                result.Add(responseInfo);
                                continue;
                            }
                            else if (item.validity == 0 && results.Value != null)
                            {
                                responseInfo = new ReadResponseInfo(getmes.Ids[results.Key], param, dataerror);
                                responseInfo.Parameter.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                responseInfo = new ReadResponseInfo(getmes.Ids[results.Key], param, dataerror);

                            }

                            DataValue dataValue;

                            // Decodes the raw bytes into a typed DataValue according to the EDDL
                            // variable; it replaces the value the response info held.
                            dataConverter.ConvertStrEachType(item, results.Value, out dataValue);

                            responseInfo.DataValue = dataValue;

                            result.Add(responseInfo);

                        }
                    }
                    else if(message is ReadEddlItemInformationResponseMessageAFP)
                    {
                        // EDDL read: each variable's enumeration is returned as an Enum datatype
                        // description rather than as a device value.
                        ReadEddlItemInformationResponseMessageAFP readmes = 
                            message as ReadEddlItemInformationResponseMessageAFP;

                        foreach (ReadEddlItemInformationResponseMessage readmessage in readmes.ResponseMessages)
                        {
                            ReadEddlItemInformationResponseMessage recmes = readmessage;
                            var item = recmes.BaseItem as Welbetor.Dds.Hart.IVariable;

                            var param = new Parameter(readmessage.BaseItem.sym_name, "");

                            var datatype = new Fdt.Datatypes.DatatypeInfo(Fdt.Datatypes.Datatype.Enum);
                            var enumInfo = new Fdt.Datatypes.EnumInfo(Fdt.Datatypes.EnumType.Normal, new Fdt.FdtList<Fdt.Datatypes.EnumEntry>(), Fdt.Datatypes.Datatype.Enum);
                            // Each ENUM_VALUE becomes one enum entry pairing its value with its
                            // description, in list order.
                            foreach (Welbetor.Dds.Hart.ENUM_VALUE enums in item.enums)
                            {
                                enumInfo.EnumEntries.Add(new Fdt.Datatypes.EnumEntry(enums.value, enums.desc));
                            }
                            datatype.Enumerator = enumInfo;

                            var value = new DatatypeInfoValue(datatype);

                            // Results are keyed by the variable's symbolic name, which must be a
                            // key of the request's ID map; no error info is attached.
                            var responseInfo = new ReadResponseInfo(readmes.Ids[readmessage.BaseItem.sym_name],param, null);
                            responseInfo.DataValue = value;
                            result.Add(responseInfo);
                        }

                    }
                }
            }

            //読み出しEddlItemのクリア
            deviceModel.ProcessClearStoredList(new ClearStoredListRequestMessage(KnownFunctions.OnlineParameters.Id));

            return result;
        }

        /// <summary>
        /// Completes a write. Set-value replies give one WriteResponseInfo per ID in the message's
        /// map, and command replies give ReadResponseInfo entries carrying the device's reply
        /// bytes. Other message types are ignored, and a null model yields an empty list.
        /// </summary>
        IEnumerable<TransactionResponseInfo> IDataAccess.EndWrite(IAsyncResult asyncResult)
        {
            var result = new List<TransactionResponseInfo>();

            if (deviceModel != null)
            {
                IEnumerable<Fdt.Dtm.DtmResponseMessage> response = deviceModel.EndProcessMessages(asyncResult);

                foreach (Fdt.Dtm.DtmResponseMessage message in response)
                {
                    if (message is SetItemValueResponseMessageAFP)
                    {
                        SetItemValueResponseMessageAFP setmes = message as SetItemValueResponseMessageAFP;

                        //通信エラー情報
                        Fdt.Dtm.DataAccess.DataAccessErrorInfo dataerror = null;
                        if (setmes.CommunicationError.IsCommunicationError == true)
                        {
                            dataerror = new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.MetaItemRequestFailed);
                        }

                        // Results follow the ID map rather than per-item outcomes, so every entry
                        // reports only the message-level communication error.
                        foreach (KeyValuePair<string, Guid> results in setmes.Ids)
                        {
                            var param = new Parameter(results.Key, "");

                            var responseInfo = new WriteResponseInfo(setmes.Ids[results.Key], param, dataerror);

                            result.Add(responseInfo);
                        }
                    }
                    else if (message is GetItemValueResponseCommandMessageAFP)
                    {
                        GetItemValueResponseCommandMessageAFP commes = message as GetItemValueResponseCommandMessageAFP;

                        //通信エラー情報
                        Fdt.Dtm.DataAccess.DataAccessErrorInfo dataerror = null;
                        if (commes.CommunicationError.IsCommunicationError == true)
                        {
                            dataerror = new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.MetaItemRequestFailed);
                        }

                        foreach (KeyValuePair<string, Guid> results in commes.Ids)
                        {

                            var param = new Parameter(results.Key, "");

                            var responseInfo = new ReadResponseInfo(commes.Ids[results.Key], param, dataerror);

                            // Every ID in a command reply receives the same reply bytes.
                            responseInfo.DataValue = new BinaryByteArrayValue(commes.ResponseData);

                            result.Add(responseInfo);

                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Drops the model reference; afterwards BeginRead and BeginWrite return null and EndWrite
        /// returns an empty list.
        /// </summary>
        void IDisposable.Dispose()
        {
            deviceModel = null;
        }

        #endregion

        #endregion
    }
}
