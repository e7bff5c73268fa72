using Fdt;
using Fdt.Datatypes;
using Fdt.Dtm.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.FlowNavigator.FF.Datatypes;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using ParameterInfo = Welbetor.IA.FlowNavigator.FF.Interfaces.ParameterInfo;
using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;

namespace Welbetor.IA.FlowNavigator.FF
{
    /// <summary>
    /// Specifies the Parameter Access definition.
    /// </summary>
    public class DeviceDataAccess : IDeviceDataAccess
    {
        private Func<IEnumerable<WriteRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> writeAction;
        private Func<IEnumerable<ReadRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> readAction;
        private IDictionary<string, FFParameterInfo> parameters;
        private IDatatypeInfoBuilder dataInfoBuilder;
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDataAccess" /> class.
        /// </summary>
        public DeviceDataAccess()
        {
            // Both operations are bound to delegates once so that BeginInvoke and EndInvoke run
            // DoRead and DoWrite on a thread pool thread and pair up through the same delegate
            // instance.
            this.readAction = new Func<IEnumerable<ReadRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>>(this.DoRead);
            this.writeAction = new Func<IEnumerable<WriteRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>>(this.DoWrite);
        }

        /// <summary>
        /// Gets a value indicating whether the device has a modification state.
        /// </summary>
        /// <exception cref="System.NotSupportedException">
        /// Always thrown; the modification state is not supported.
        /// </exception>
        public ModificationInDevice ModifiedInDevice
        {
            get
            {
                // Throws on every access, so callers must not query this property.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the modified in device changed event handler.
        /// </summary>
        /// <value>
        /// The modified state of the device data has been changed/reported.
        /// </value>
        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        /// <summary>
        /// Begins the read.
        /// </summary>
        /// <param name="readRequests">The read requests.</param>
        /// <param name="progress">The progress callback.</param>
        /// <param name="callback">Callback to get the result or exception.</param>
        /// <param name="asyncState">Sate of the asynchronous.</param>
        /// <returns>
        /// Get the current physical parameter values in one transaction.
        /// </returns>
        public IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // Initialize must have run first, or DoRead fails on the null parameter map; that
            // exception only surfaces through EndRead.
            return this.readAction.BeginInvoke(readRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Begins the write.
        /// </summary>
        /// <param name="writeRequests">The write requests.</param>
        /// <param name="progress">The progress callback.</param>
        /// <param name="callback">Callback to get the result or exception.</param>
        /// <param name="asyncState">Sate of the asynchronous.</param>
        /// <returns>
        /// Sets the parameter values in one transaction
        /// </returns>
        public IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // As with reads, Initialize must have run first; the write runs on a pool thread and
            // its result is collected by EndWrite.
            return this.writeAction.BeginInvoke(writeRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Cancels the asynchronous Read method.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void CancelRead(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Cancels the asynchronous Write method.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void CancelWrite(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Ends the read.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>
        /// Get the current physical parameter values in one transaction.
        /// </returns>
        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            // Stays null if the delegate threw or the request list was null, so callers get null
            // rather than an exception.
            IEnumerable<TransactionResponseInfo> results = null;
            try
            {
                // Any exception from DoRead, including one from an unknown or null request
                // parameter, is swallowed here.
                results = this.readAction.EndInvoke(asyncResult);
            }
            catch (Exception)
            {
            }

            return results;
        }

        /// <summary>
        /// Ends the write.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>
        /// Sets the parameter values in one transaction
        /// </returns>
        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            // Null is returned both for a null request list and for any exception raised while
            // writing.
            IEnumerable<TransactionResponseInfo> results = null;
            try
            {
                results = this.writeAction.EndInvoke(asyncResult);
            }
            catch (Exception)
            {
            }

            return results;
        }

        /// <summary>
        /// Gets or sets the data value changed event.
        /// </summary>
        /// <value>
        /// The data value changed event.
        /// </value>
        public event DataValueChanged OnDataValueChanged;

        /// <summary>
        /// Initializes the specified parameter information builder.
        /// </summary>
        /// <param name="paramInfoBuilder">The parameter information builder.</param>
        /// <param name="adaptor">The advance function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">
        /// parameterInfoBuilder
        /// </exception>
        public void Initialize(IParameterInfoBuilder paramInfoBuilder, IAdvanceFunctionAdaptor adaptor)
        {
            if (paramInfoBuilder == null)
            {
                throw new ArgumentNullException("parameterInfoBuilder");
            }

            if (adaptor == null)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            this.advanceFunctionAdaptor = adaptor;

            // The map is keyed by parameter ID and is later used by reads, writes and datatype
            // lookups.
            var parameterInfos = paramInfoBuilder.GetParameterInfo();

            if (parameterInfos == null)
            {
                throw new ArgumentException("GetParameterInfo() shall not return a null value.", "parameterInfoBuilder");
            }

            this.parameters = parameterInfos;
            // May be null; datatype reads then yield null results and enum reads keep the parsed
            // number.
            this.dataInfoBuilder = paramInfoBuilder.GetDatatypeInfoBuilder();
        }

        /// <summary>
        /// The private implementation of a Write method.
        /// </summary>
        /// <param name="writeRequests">The write requests to be executed.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>The details about the execution status of the write method.</returns>
        private IEnumerable<TransactionResponseInfo> DoWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progressCallback)
        {
            List<TransactionResponseInfo> results = null;
            if (writeRequests != null)
            {
                results = new List<TransactionResponseInfo>();
                foreach (var request in writeRequests)
                {
                    TransactionResponseInfo result = null;
                    // Requests that are null or whose ID is unknown still add a null entry, so
                    // results keep the same count and order as the requests.
                    if (request != null && parameters.ContainsKey(request.Parameter.ID))
                    {
                        var parameter = parameters[request.Parameter.ID];
                        WriteResponse response = null;
                        try
                        {
                            // The value is packed to the configured DataLength before the call, and
                            // that same length is passed to the device.
                            var writeValue = DeviceDataParser.GetDataArrayFromDataValue(request.Value, parameter.DataLength);

                            var parameterInfo = new ParameterInfo
                                {
                                    BlockTag = parameter.Block.Name,
                                    ParameterName = parameter.ParameterName,
                                    ElementName = parameter.ParameterElementName
                                };

                            response = this.advanceFunctionAdaptor.WriteDeviceData(parameterInfo, writeValue, parameter.DataLength);
                            // A null response from the adaptor counts as success; only a nonzero
                            // result code marks the write as failed.
                            result = new WriteResponseInfo(request.ID, request.Parameter, null);
                            if (response != null && response.ResultCode != 0)
                            {
                                result.ErrorInfo = new DataAccessErrorInfo
                                    {
                                        ErrorType = DataAccessError.GeneralError,
                                    };
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception, whether from the adaptor or from building the
                            // parameter info, is reported as a symbol type mismatch carrying the
                            // exception message.
                            result = new WriteResponseInfo(request.ID, request.Parameter, new DataAccessErrorInfo
                                    {
                                        Descriptor = ex.Message,
                                        ErrorType = DataAccessError.SymbolTypeMismatch
                                    });
                        }
                    }

                    // One entry per request, null or not, so result positions match request
                    // positions.
                    results.Add(result);
                }
            }

            return results;
        }

        /// <summary>
        /// The private implementation of a Read method.
        /// </summary>
        /// <param name="readRequests">The read requests to be executed.</param>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>
        /// The details about the execution status of the read method.
        /// </returns>
        private IEnumerable<TransactionResponseInfo> DoRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progressCallback)
        {
            List<TransactionResponseInfo> results = null;
            if (readRequests != null)
            {
                results = new List<TransactionResponseInfo>();
                foreach (var item in readRequests)
                {
                    TransactionResponseInfo result = null;
                    if (item != null)
                    {
                        // Only physical parameter requests reach the device; every other attribute
                        // type is answered from the datatype information.
                        if (item.DataAttributeType == DataAttributeType.Value)
                        {
                            result = this.ReadDeviceParameter(item);
                        }
                        else
                        {
                            result = this.GetParameterDatatypeInfo(item);
                        }
                    }

                    // Null request items give a null entry here so that result positions stay
                    // aligned with the requests.
                    results.Add(result);
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the parameter datatype information.
        /// </summary>
        /// <param name="item">The read request item.</param>
        /// <returns>Returns the data type information</returns>
        private TransactionResponseInfo GetParameterDatatypeInfo(ReadRequestInfo item)
        {
            TransactionResponseInfo result = null;
            if (dataInfoBuilder != null)
            {
                // Lookup by parameter ID comes first; the symbol name is used as a fallback only
                // when that lookup returns null.
                DatatypeInfo dataInfo = dataInfoBuilder.GetDatatypeInfo(item.Parameter.ID);

                if (dataInfo == null)
                {
                    FFParameterInfo paramInfo = null;
                    if (this.parameters.TryGetValue(item.Parameter.ID, out paramInfo))
                    {
                        dataInfo = dataInfoBuilder.GetDatatypeInfo(paramInfo.SymbolName);
                    }
                }

                // Returned even when both lookups fail, in which case it wraps null datatype info
                // and carries no error.
                result = new ReadResponseInfo(item.ID, item.Parameter, null)
                {
                    DataValue = new DatatypeInfoValue(dataInfo)
                };
            }

            return result;
        }

        /// <summary>
        /// Reads the device parameter.
        /// </summary>
        /// <param name="item">The read request item.</param>
        /// <returns>The read result information.</returns>
        private TransactionResponseInfo ReadDeviceParameter(ReadRequestInfo item)
        {
            TransactionResponseInfo result = null;
            if (this.parameters.ContainsKey(item.Parameter.ID))
            {
                FFParameterInfo parameter = this.parameters[item.Parameter.ID];
                try
                {
                    string elementName = parameter.ElementName;
                    // An empty or whitespace ElementName falls back to ParameterElementName.
                    if (string.IsNullOrEmpty(parameter.ElementName) || parameter.ElementName.Trim().Length < 1)
                    {
                        elementName = parameter.ParameterElementName;
                    }

                    var paramInfo = new ParameterInfo()
                        {
                            BlockTag = parameter.Block.Name,
                            ElementName = elementName,
                            ParameterName = parameter.ParameterName,
                            SymbolName = parameter.SymbolName
                        };

                    var response = this.advanceFunctionAdaptor.ReadDeviceData(paramInfo);
                    // Null data, an empty length or a nonzero result code all become the same
                    // general error, with no detail from the device.
                    if (response == null || response.Data == null || response.DataLength < 1 || response.ResultCode != 0)
                    {
                        result = new ReadResponseInfo(item.ID, item.Parameter, null);
                        result.ErrorInfo = new DataAccessErrorInfo()
                            {
                                Descriptor = Properties.Resources.ErrorReadingParameterFromDevice,
                                ErrorType = DataAccessError.GeneralError
                            };
                        return result;
                    }
                    else
                    {
                        // The raw bytes are parsed from offset 0 over the length the device
                        // reported.
                        var dataValue = DeviceDataParser.Parse(response.Data, parameter, response.DataLength, 0);
                        if (parameter.DataValueType == Datatype.Enum && dataInfoBuilder != null)
                        {
                            // The same ID-then-symbol-name lookup order as in
                            // GetParameterDatatypeInfo applies here.
                            var datatypeInfo = dataInfoBuilder.GetDatatypeInfo(item.Parameter.ID);
                            if (datatypeInfo == null)
                            {
                                datatypeInfo = dataInfoBuilder.GetDatatypeInfo(parameter.SymbolName);
                            }

                            if (datatypeInfo != null && datatypeInfo.Enumerator != null && datatypeInfo.Enumerator.EnumEntries != null)
                            {
                                // The parsed value is matched to an enum entry index; when no
                                // entry matches, the EnumValue wraps null instead of keeping the
                                // raw number.
                                var  enumEntry = datatypeInfo.Enumerator.EnumEntries.Where(e => e.Index == Convert.ToInt32(dataValue.Value)).FirstOrDefault();
                                dataValue = new EnumValue(enumEntry);
                            }
                        }                  

                        result = new ReadResponseInfo(item.ID, item.Parameter, null)
                           {
                               DataValue = dataValue
                           };
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during parsing or enum mapping, as well as from the device call,
                    // is reported as a symbol type mismatch carrying the exception message.
                    result = new ReadResponseInfo(item.ID, item.Parameter, new DataAccessErrorInfo
                    {
                        Descriptor = ex.Message,
                        ErrorType = DataAccessError.SymbolTypeMismatch
                    });
                }
            }

            // Null for an ID that is not in the parameter map.
            return result;
        }
    }
}
