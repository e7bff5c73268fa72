namespace Welbetor.IA.AdvFunc.FF
{
    using Fdt;
    using Fdt.Datatypes;
    using Fdt.Dtm.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.AdvFunc.FF.Datatypes;
    using Welbetor.IA.AdvFunc.FF.Interfaces;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.AdvFunc.FF.Properties;

    using DataAccessError = Fdt.Dtm.DataAccess.DataAccessError;
    using DataValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue;
    using ParameterInfo = Welbetor.IA.AdvFunc.FF.Interfaces.ParameterInfo;

    /// <summary>
    /// This type holds implementation required for advance functionality to communicate with the device. It uses methods exposed by 
    /// the advance function adaptor to read and write data to the device.
    /// </summary>
    public class DeviceDataAccess : IDeviceDataAccess
    {
        #region Private Members

        /// <summary>
        /// Operation method to perform the write access.
        /// </summary>
        private Func<IEnumerable<WriteRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>,
                                IEnumerable<TransactionResponseInfo>> writeAction;

        /// <summary>
        /// Operation method to perform the read access.
        /// </summary>
        private Func<IEnumerable<ReadRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>,
                                IEnumerable<TransactionResponseInfo>> readAction;

        /// <summary>
        /// Dictionary holding all parameter information supported to be read from device.
        /// </summary>
        private IDictionary<string, FFParameterInfo> parameters;

        /// <summary>
        /// Instance of parameter information builder.
        /// </summary>
        private IDatatypeInfoBuilder dataInfoBuilder;

        #endregion

        #region Public Events

        /// <summary>
        /// Informs that the DTM has read a value directly from the hardware and the DTM is not in online
        /// mode and thus the DTM is not in sync any more with the hardware.
        /// When this event is triggered all displayed values need to be released if possible. 
        /// </summary>
        /// <remarks>This event is not used by host, as the host is directly sending this information to the 
        /// function control. 
        /// </remarks>
        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        /// <summary>
        /// Gets notification when the read happens from the device.
        /// </summary>
        /// <remarks>
        /// At the moment this informs the host that the data has changed in offline mode. The host
        /// can now build a DataSet from the tables supplied, save the DataSet and after accepting the changes 
        /// update the device offline storage through the DataStorage interface of the DTM.
        /// </remarks>
        public event DataValueChanged OnDataValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Informs to the host about data that has been modified in the device but not yet
        /// read into the DTM. It is especially useful for HART where some commands may read 
        /// values from the device.
        /// </summary>
        public Fdt.Dtm.DataAccess.ModificationInDevice ModifiedInDevice
        {
            // The property always throws, so a host reading it gets NotSupportedException rather
            // than a modification state.
            get { throw new NotSupportedException(); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDataAccess" /> class.
        /// </summary>
        public DeviceDataAccess()
        {
            // Both operations run through delegates so that BeginInvoke and EndInvoke can run
            // DoRead and DoWrite on a thread-pool thread and hand back an IAsyncResult.
            this.readAction = this.DoRead;
            this.writeAction = this.DoWrite;
        }

        #region IDeviceDataAccess Implementation

        /// <summary>
        /// Starts an asynchronous data access transaction to read data from a device parameter or datatype id.
        /// </summary>
        /// <param name="readRequests">Collection of read request info.</param>
        /// <param name="progress">Progress reporter.</param>
        /// <param name="callback">An optional asynchronous callback, to be called when the operation is complete.</param>
        /// <param name="asyncState">A user-provided object that distinguishes this particular asynchronous read request from other requests.</param>
        /// <returns>An IAsyncResult object that represents the asynchronous operation command, which could still be pending.</returns>
        public IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests,
            ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // The request list is enumerated on the worker thread, so a caller must not change it
            // until EndRead has completed.
            return readAction.BeginInvoke(readRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Starts an asynchronous data access transaction to write data to a device parameter or datatype id.
        /// </summary>
        /// <param name="writeRequests">Collection of write request info.</param>
        /// <param name="progress">Progress reporter.</param>
        /// <param name="callback">An optional asynchronous callback, to be called when the operation is complete.</param>
        /// <param name="asyncState">A user-provided object that distinguishes this particular asynchronous write request from other requests.</param>
        /// <returns>An IAsyncResult object that represents the asynchronous write request, which could still be pending.</returns>
        public IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests,
            ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback,
            object asyncState)
        {
            // The request list is enumerated on the worker thread, so a caller must not change it
            // until EndWrite has completed.
            return writeAction.BeginInvoke(writeRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Cancels the asynchronous read operation.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult object that represents the asynchronous operation command, which could still be pending.</param>
        public void CancelRead(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Cancels the asynchronous write operation.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult object that represents the asynchronous operation command, which could still be pending.</param>
        public void CancelWrite(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Function that the host calls in response to a BeginRead method that uses IAsyncResult to return results.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult object that represents the asynchronous operation command, which could still be pending.</param>
        /// <returns>Response returned from the asynchronous read operation.</returns>
        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            IEnumerable<TransactionResponseInfo> transactionResponse = null;
            try
            {
                // EndInvoke blocks until DoRead finishes and rethrows any exception it raised.
                transactionResponse = readAction.EndInvoke(asyncResult);
            }
            catch (Exception) { }
            // An exception from the worker is swallowed here, so null means either a null request
            // list or a failed read, and the caller cannot tell which.
            return transactionResponse;
        }

        /// <summary>
        /// Function that the host calls in response to a BeginWrite method that uses IAsyncResult to return results.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult object that represents the asynchronous operation command, which could still be pending.</param>
        /// <returns>Response returned from the asynchronous write operation.</returns>
        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            IEnumerable<TransactionResponseInfo> transactionResponse = null;
            try
            {
                // EndInvoke blocks until DoWrite finishes and rethrows any exception it raised.
                transactionResponse = writeAction.EndInvoke(asyncResult);
            }
            catch (Exception) { }
            // An exception from the worker is swallowed here, so null means either a null request
            // list or a failed write.
            return transactionResponse;
        }

        #endregion

        /// <summary>
        /// Initializes the entity.
        /// </summary>
        /// <param name="paramInfoBuilder">Instance of parameter information builder.</param>
        /// <param name="adaptor">Instance of advance function adaptor.</param>
        public void Initialize(IParameterInfoBuilder paramInfoBuilder, IAdvanceFunctionAdaptor adaptor)
        {
            // Initialize must run before any Begin call, because DoRead and DoWrite use the
            // parameters and adaptor fields set below without checking them for null.
            if (paramInfoBuilder == null)
            {
                throw new ArgumentNullException("parameterInfoBuilder");
            }

            if (adaptor == null)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            // The adaptor is stored before parameter info is fetched, so if GetParameterInfo
            // returns null and throws, the adaptor is kept but the parameters are not.
            this.advanceFunctionAdaptor = adaptor;

            var parametersInfo = paramInfoBuilder.GetParameterInfo();
            if (parametersInfo == null)
            {
                throw new ArgumentException("GetParameterInfo() shall not return a null value.", "parameterInfoBuilder");
            }

            this.parameters = parametersInfo;
            // The datatype builder may be null; GetParameterDatatypeInfo then returns a null
            // response instead of failing.
            this.dataInfoBuilder = paramInfoBuilder.GetDatatypeInfoBuilder();
        }

        #region Private Members

        /// <summary>
        /// Performs a write operation.
        /// </summary>
        /// <param name="writeRequests">Collection of write request info.</param>
        /// <param name="progressCallback">Progress reporter.</param>
        /// <returns>Collection of transaction responses.</returns>
        private IEnumerable<TransactionResponseInfo> DoWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progressCallback)
        {
            // The result stays null when writeRequests is null; otherwise it holds one entry per
            // request, in request order.
            var responses = default(List<TransactionResponseInfo>);
            if (writeRequests != null)
            {
                responses = new List<TransactionResponseInfo>();

                foreach (var item in writeRequests)
                {
                    var transactionResponse = default(WriteResponseInfo);
                    // A null request or an ID not in the parameter table adds a null entry, which
                    // keeps the responses aligned by position with the requests.
                    if (item != null && parameters.ContainsKey(item.Parameter.ID))
                    {
                        var parameterInfo = parameters[item.Parameter.ID];

                        try
                        {
                            // The value is packed into a byte array of the configured DataLength, and
                            // that same length is passed to the adaptor.
                            var data = DeviceDataParser.GetDataArrayFromDataValue(item.Value, parameterInfo.DataLength);

                            var ffParameterInfo = new ParameterInfo()
                            {
                                BlockTag = parameterInfo.Block.Name,
                                ParameterName = parameterInfo.ParameterName,
                                ElementName = parameterInfo.ParameterElementName,
                                IsReadByIndex = parameterInfo.IsReadByIndex
                            };

                            var result = advanceFunctionAdaptor.WriteDeviceData(ffParameterInfo, data, parameterInfo.DataLength);
                            // Success is assumed at first; a null result from the adaptor counts
                            // as success.
                            transactionResponse = new WriteResponseInfo(item.ID, item.Parameter, null);

                            // Any non-zero result code is reported as an application error with no
                            // descriptor text.
                            if (result != null && result.ResultCode != 0)
                            {
                                transactionResponse.ErrorInfo = new DataAccessErrorInfo()
                                {
                                    ErrorType = DataAccessError.ApplicationError
                                };
                            }
                        }
                        catch (Exception ex)
                        {
                            // An adaptor or parsing exception becomes an Unknown error whose
                            // descriptor is the exception message, so one failed item does not
                            // stop the rest of the batch.
                            transactionResponse = new WriteResponseInfo(item.ID, item.Parameter, new DataAccessErrorInfo()
                            {
                                Descriptor = ex.Message,
                                ErrorType = DataAccessError.Unknown,
                            });
                        }
                    }

                    responses.Add(transactionResponse);
                }
            }

            return responses;
        }

        /// <summary>
        /// Performs a read operation.
        /// </summary>
        /// <param name="readRequests">Requests to read parameters.</param>
        /// <param name="progressCallback">Progress reporter.</param>
        /// <returns>Collection of transaction responses.</returns>
        private IEnumerable<TransactionResponseInfo> DoRead(IEnumerable<ReadRequestInfo> readRequests,
            ProgressCallback<IEnumerable<TransactionResponseInfo>> progressCallback)
        {
            // The result is null for a null request list; otherwise it has one entry per request,
            // with null for null requests, unknown IDs, or no datatype builder.
            var responses = default(List<TransactionResponseInfo>);
            if (readRequests != null)
            {
                responses = new List<TransactionResponseInfo>();

                foreach (var item in readRequests)
                {
                    var transactionResponse = default(TransactionResponseInfo);

                    if (item != null)
                    {
                        // Every attribute type other than Value is treated as a request for
                        // datatype information.
                        if (item.DataAttributeType == DataAttributeType.Value)
                        {
                            transactionResponse = this.ReadDeviceParameter(item);
                        }
                        else
                        {
                            transactionResponse = GetParameterDatatypeInfo(item);
                        }
                    }
                    responses.Add(transactionResponse);
                }
            }
            return responses;
        }

        /// <summary>
        /// Gets the datatype information.
        /// </summary>
        /// <param name="item">Parameter to get datatype information</param>
        /// <returns>Datatype information of parameter.</returns>
        private TransactionResponseInfo GetParameterDatatypeInfo(ReadRequestInfo item)
        {
            TransactionResponseInfo transactionResponse = null;
            if (dataInfoBuilder != null)
            {
                // The lookup is tried by parameter ID first and by symbol name only when that
                // returns null.
                var datatypeInfo = this.dataInfoBuilder.GetDatatypeInfo(item.Parameter.ID);

                if (datatypeInfo == null)
                {
                    var parameterInfo = default(FFParameterInfo);
                    if (this.parameters.TryGetValue(item.Parameter.ID, out parameterInfo))
                    {
                        datatypeInfo = dataInfoBuilder.GetDatatypeInfo(parameterInfo.SymbolName);
                    }
                }

                // A response is built even when both lookups fail, so the caller gets a
                // DatatypeInfoValue wrapping null rather than an error.
                transactionResponse = new ReadResponseInfo(item.ID, item.Parameter, null)
                {
                    DataValue = new DatatypeInfoValue(datatypeInfo)
                };
            }
            return transactionResponse;
        }

        /// <summary>
        /// Reads a parameter from device.
        /// </summary>
        /// <param name="item">Parameter to read.</param>
        /// <returns>Read response.</returns>
        private TransactionResponseInfo ReadDeviceParameter(ReadRequestInfo item)
        {
            TransactionResponseInfo transactionResponse = null;

            if (parameters.ContainsKey(item.Parameter.ID))
            {
                var parameterInfo = parameters[item.Parameter.ID];
                try
                {
                    var elementName = parameterInfo.ElementName;
                    // A blank or whitespace-only ElementName falls back to ParameterElementName;
                    // for example, "  " is replaced, while "A" is kept.
                    if (string.IsNullOrEmpty(parameterInfo.ElementName) || parameterInfo.ElementName.Trim().Length < 1)
                    {
                        elementName = parameterInfo.ParameterElementName;
                    }

                    var ffParameterInfo = new ParameterInfo()
                    {
                        BlockTag = parameterInfo.Block.Name,
                        ElementName = elementName,
                        ParameterName = parameterInfo.ParameterName,
                        SymbolName = parameterInfo.SymbolName,
                        IsReadByIndex = parameterInfo.IsReadByIndex
                    };

                    var dataResponse = advanceFunctionAdaptor.ReadDeviceData(ffParameterInfo);

                    // A null response, null data, zero length or non-zero result code all give the
                    // same resource-text application error and skip parsing.
                    if (dataResponse == null || dataResponse.Data == null || dataResponse.DataLength < 1 || dataResponse.ResultCode != 0)
                    {
                        transactionResponse = new ReadResponseInfo(item.ID, item.Parameter, null);
                        transactionResponse.ErrorInfo = new DataAccessErrorInfo()
                        {
                            Descriptor = Resources.ErrorReadingParameterFromDevice,
                            ErrorType = DataAccessError.ApplicationError
                        };

                        return transactionResponse;
                    }

                    // Parsing starts at offset 0 and uses the length the device returned, not the
                    // configured DataLength.
                    DataValue dataValue = DeviceDataParser.Parse(dataResponse.Data, parameterInfo, dataResponse.DataLength, 0);

                    if (parameterInfo.DataValueType == Dtm.AdvanceFunction.DataTypes.Datatype.Enum && dataInfoBuilder != null)
                    {
                        // Enum labels use the same lookup order as datatype requests: parameter
                        // ID, then symbol name.
                        var datatypeInfo = dataInfoBuilder.GetDatatypeInfo(item.Parameter.ID);

                        if (datatypeInfo == null)
                        {
                            datatypeInfo = dataInfoBuilder.GetDatatypeInfo(parameterInfo.SymbolName);
                        }

                        if (datatypeInfo != null && datatypeInfo.Enumerator != null && datatypeInfo.Enumerator.EnumEntries != null)
                        {
                            // If no entry has a matching index, FirstOrDefault yields null and
                            // EnumValue wraps null rather than the raw number; for example, a raw
                            // value of 5 with entries indexed 0 to 3 gives EnumValue(null).
                            var datatypeVal = datatypeInfo.Enumerator.EnumEntries.Where(e => e.Index == Convert.ToInt32(dataValue.Value)).FirstOrDefault();

                            // The parsed numeric value is replaced only when enum entries exist;
                            // otherwise the raw parsed value is returned.
                            dataValue = new EnumValue(datatypeVal);
                        }
                    }
                    transactionResponse = new ReadResponseInfo(item.ID, item.Parameter, null)
                    {
                        DataValue = dataValue
                    };
                }
                catch (Exception ex)
                {
                    // Exceptions, including a failed Convert.ToInt32 on the parsed value, are
                    // reported per item as Unknown errors carrying the exception message.
                    transactionResponse = new ReadResponseInfo(item.ID, item.Parameter, new DataAccessErrorInfo()
                    {
                        Descriptor = ex.Message,
                        ErrorType = DataAccessError.Unknown,
                    });
                }

                return transactionResponse;
            }

            // An ID missing from the parameter table gives a null response instead of an error
            // entry.
            return transactionResponse;
        }

        #endregion

        #region Private Fields

        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        #endregion
    }
}
