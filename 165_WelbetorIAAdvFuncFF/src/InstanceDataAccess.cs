namespace Welbetor.IA.AdvFunc.FF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.IO.Compression;
    using System.Xml.Serialization;
    using System.Collections;
    using Fdt.Datatypes;
    using Welbetor.IA.AdvFunc.FF.Datatypes;
    using Interface = Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.AdvFunc.FF.Interfaces;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;

    /// <summary>
    /// Defines a class used to read and write variables in an AO-DTM instance
    /// </summary>
    public class InstanceDataAccess : Interface.IInstanceDataAccess
    {
        #region Fields

        /// <summary>
        /// Class var used to build datatypes(EDD)
        /// </summary>
        private IDatatypeInfoBuilder datatypeInfoBuilder;

        /// <summary>
        /// A dictionary containing the format (value) of each parameter (key)
        /// </summary>
        private IDictionary<string, Datatypes.FFParameterInfo> parameters;

        /// <summary>
        /// A list containing the parameter information from the DataSet
        /// </summary>
        private List<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo> dataSet;

        /// <summary>
        /// Defines instance of Advance function adaptor
        /// </summary>
        private Interfaces.IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Function used to read data asynchronously
        /// </summary>
        private Func<IEnumerable<ReadRequestInfo>, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> readAction;

        /// <summary>
        /// Function used to write data asynchronously
        /// </summary>
        private Func<IEnumerable<WriteRequestInfo>, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> writeAction;

        #endregion

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public InstanceDataAccess()
        {
            // Both actions are bound to delegates so that the Begin and End methods can use the
            // delegate's BeginInvoke and EndInvoke. That runs DoRead or DoWrite on a thread-pool
            // thread.
            this.writeAction = this.DoWrite;
            this.readAction = this.DoRead;
        }

        /// <summary>
        ///  This event is raised when a data value, which has been marked as to be monitored, has changed.
        /// </summary>
        public event Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValueChanged OnDataValueChanged;

        #region Methods

        /// <summary>
        /// This method does nothing because of asynchronous read/write
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous read request.</param>
        public void CancelRead(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// This method does nothing because of asynchronous read/write
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous write request.</param>
        public void CancelWrite(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Gets information and initializes the communication layer of the advance function instance.
        /// <param name="parameterInfoBuilder">Provides parameter information about the connected instance</param>
        /// <param name="adaptor">Provides methods for advance function request and response</param>
        /// </summary>
        public void Initialize(IParameterInfoBuilder parameterInfoBuilder, IAdvanceFunctionAdaptor adaptor)
        {
            if (null == parameterInfoBuilder)
            {
                throw new ArgumentNullException("parameterInfoBuilder");
            }

            if (null == adaptor)
            {
                throw new ArgumentNullException("adaptor");
            }

            IDictionary<string, Datatypes.FFParameterInfo> tempParams = parameterInfoBuilder.GetParameterInfo();
            if (null == tempParams)
            {
                throw new ArgumentException("Parameter Information returned by parameterInfoBuilder is null.", "parameterInfoBuilder");
            }

            // Fields are assigned only after all checks pass, so a failed Initialize leaves the
            // previous state unchanged.
            this.advanceFunctionAdaptor = adaptor;
            this.parameters = tempParams;
            this.datatypeInfoBuilder = parameterInfoBuilder.GetDatatypeInfoBuilder();
        }

        /// <summary>
        /// Reads (asynchronously) data variables from the connected instance.
        /// </summary>
        /// <param name="readRequests">Read request information</param>
        /// <param name="progress">Used to inform about the progress of the execution</param>
        /// <param name="callback">Used to provide a callback function for the asynchronous write operation (null: no callback is required).</param>
        /// <param name="asyncState">Used to provide an asynchronous state object which is forwarded to the callback function (null: no state object is required).</param>
        /// <returns>An IAsyncResult that references the asynchronous read request</returns>
        public IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // EndRead must later be called with this same result to collect the responses, and any
            // exception from DoRead is rethrown there.
            return this.readAction.BeginInvoke(readRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Writes (asynchronously) data variables to the connected instance.
        /// </summary>
        /// <param name="writeRequests">A generic list containing the write request information</param>
        /// <param name="progress">Used to inform about the progress of the execution</param>
        /// <param name="callback">Used to provide a callback function for the asynchronous write operation (null: no callback is required).</param>
        /// <param name="asyncState">Used to provide an asynchronous state object which is forwarded to the callback function (null: no state object is required).</param>
        /// <returns>An IAsyncResult that references the asynchronous read request</returns>
        public IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // EndWrite must later be called with this same result, and any exception from DoWrite
            // is rethrown there.
            return this.writeAction.BeginInvoke(writeRequests, progress, callback, asyncState);
        }

        /// <summary>
        /// Retrieves the result of the asynchronous read operation.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous read request</param>
        /// <returns>IEnumerable collection containing the Responses for the read requests.</returns>
        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return this.readAction.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Stores the result of the asynchronous write operation.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous read request</param>
        /// <returns>IEnumerable collection containing the Responses for the write requests.</returns>
        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return this.writeAction.EndInvoke(asyncResult);
        }

        /// <summary>
        /// This method updates the manageddata set with data restored by advance function.
        /// </summary>
        private List<Interfaces.ParameterInfo> RefreshManagedDataSet()
        {
            List<Interfaces.ParameterInfo> tempManaged = new List<Interfaces.ParameterInfo>();
            try
            {
                // Restoring the data set runs again on every read, so each read sees the latest
                // stored data. Any exception during the restore leaves the list empty, and every
                // DataSetValue read then returns a null value.
                IEnumerable<Interfaces.ParameterInfo> restored = this.advanceFunctionAdaptor.RestorDataSet();
                if (restored != null && restored.Count() > 0)
                {
                    tempManaged.AddRange(restored);
                }
            }
            catch (Exception)
            {
                // Ignore the exception. We can fallback to the stored datasets from met.
            }

            return tempManaged;
        }

        /// <summary>
        /// This method processes single read request.
        /// </summary>
        /// <param name="item">read request</param>
        /// <param name="param">parameter</param>
        /// <param name="dataSet">advance function stored dataset</param>
        private ReadResponseInfo ProcessReadRequest(ReadRequestInfo item, FFParameterInfo param, IEnumerable<Interfaces.ParameterInfo> dataSet)
        {
            if (item.DataAttributeType == DataAttributeType.DataSetValue)
            {
                // A stored entry matches in one of two ways. For a Custom parameter, its
                // SymbolName must equal the parameter ID (null ID compares as empty). Otherwise
                // the block tag must equal the block name when the parameter has a block (any tag
                // matches when it has none), and ParameterName, SymbolName and ElementName must
                // all match. A null ElementName is compared as empty, and a stored ElementName of
                // "0" matches any element. The first match in restore order wins, so duplicates
                // after it are never read.
                Interfaces.ParameterInfo dsItem = dataSet.Where(d => d != null && param != null && ((string.Compare(d.SymbolName, param.ID ?? "") == 0 && param.Type == ParameterValueType.Custom) || (((param.Block != null && string.Compare(d.BlockTag, param.Block.Name.ToString()) == 0) || param.Block == null) && string.Compare(d.ParameterName, param.ItemName ?? "") == 0 && string.Compare(d.SymbolName, param.SymbolName) == 0 && (string.Compare(d.ElementName, param.ElementName ?? "") == 0 || d.ElementName == "0")))).FirstOrDefault();

                // When no stored entry matches, or its text does not parse for the parameter's
                // type, DataValue is null and the response still carries no error.
                return new ReadResponseInfo(item.ID, item.Parameter, null) { DataValue = ConvertDataSetValueToDataValue(dsItem, param) };
            }
                else if (null == datatypeInfoBuilder)
                {
                    return new ReadResponseInfo(item.ID, item.Parameter, new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.NotSupported) { Descriptor = Properties.Resources.DatatypeInfoNotFound });
                }
                else
                {
                    // look for the data type if the parameter id is still in edd(no aliasing)
                    var datatype = datatypeInfoBuilder.GetDatatypeInfo(item.Parameter.ID);

                    // if not found under the given parameter it, look for if its aliased
                    if (datatype == null)
                    {
                        datatype = datatypeInfoBuilder.GetDatatypeInfo(param.SymbolName);
                    }

                    // The response carries the type description rather than a stored value, and
                    // the datatype may still be null if neither lookup found it.
                    return new ReadResponseInfo(item.ID, item.Parameter, null) { DataValue = new DatatypeInfoValue(datatype) };
                }
            }

        /// <summary>
        /// This method generate data value for given  parameter symbol and index.
        /// </summary>
        /// <param name="dsItem">param info</param>
        private DataValue ConvertDataSetValueToDataValue(Interfaces.ParameterInfo dsItem, FFParameterInfo param)
        {
            if (dsItem == null)
            {
                return null;
            }

            DataValue value = null;
            Datatype currentType = param.DataValueType;

            switch (currentType)
            {
                case Datatype.Float:
                    // Float, Double and Int text is parsed with the current culture. Text saved
                    // under a culture with a different decimal separator may fail to parse and
                    // yield no value; for example, "1,5" is read as 1.5 under a comma culture.
                    float floatValue = 0;
                    if (float.TryParse(dsItem.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out floatValue))
                    {
                        value = new FloatValue(floatValue);
                    }

                    break;
                case Datatype.Double:
                    double doubleValue = 0;

                    if (double.TryParse(dsItem.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleValue))
                    {
                        value = new DoubleValue(doubleValue);
                    }

                    break;

                case Datatype.Int:
                    int intValue = 0;

                    if (int.TryParse(dsItem.Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out intValue))
                    {
                        value = new IntValue(intValue);
                    }

                    break;
                case Datatype.Index:
                    uint uintValue = 0;

                    // Index text is parsed with the default overload, which also uses the current
                    // culture. Negative text such as "-1" fails and gives no value.
                    if (uint.TryParse(dsItem.Value, out uintValue))
                    {
                        value = new UIntValue(uintValue);
                    }

                    break;
                case Datatype.String:
                    value = new StringValue(dsItem.Value);
                    break;
                case Datatype.Opaque:
                    // Opaque data is stored as Base64, the same form DataValueToString writes.
                    // Empty or null text gives no value rather than an empty array.
                    if (!string.IsNullOrEmpty(dsItem.Value))
                    {
                        // Text that is not Base64, such as the placeholder of a null value,
                        // gives no value, as text that does not parse does for the other types.
                        try
                        {
                            byte[] opaqueData = Convert.FromBase64String(dsItem.Value);
                            value = new BinaryByteArrayValue(opaqueData);
                        }
                        catch (FormatException)
                        {
                        }
                    }

                    break;
                case Datatype.Enum:
                    // Enum type info is searched in three steps: by ID at the default location,
                    // then by symbol name at Location.Others, then by ID at Location.Others. The
                    // first non-null result is used.
                    var enumDatatypeInfo = this.datatypeInfoBuilder.GetDatatypeInfo(param.ID);
                    if (enumDatatypeInfo == null)
                    {
                        enumDatatypeInfo = this.datatypeInfoBuilder.GetDatatypeInfo(param.SymbolName, Interfaces.Location.Others);
                    }

                    if (enumDatatypeInfo == null)
                    {
                        enumDatatypeInfo = this.datatypeInfoBuilder.GetDatatypeInfo(param.ID, Interfaces.Location.Others);
                    }

                    if (enumDatatypeInfo != null && enumDatatypeInfo.Enumerator != null && enumDatatypeInfo.Enumerator.EnumEntries != null)
                    {
                        // The stored text may hold either the entry's numeric index or its label,
                        // and the comparison is case-sensitive. For example, stored "2" matches
                        // the entry whose Index is 2. If nothing matches, EnumValue is built with
                        // a null entry.
                        var enumEntry = enumDatatypeInfo.Enumerator.EnumEntries.Where<EnumEntry>(e => e != null && (string.Compare(e.Index.ToString(), dsItem.Value, false) == 0 || string.Compare(e.Label, dsItem.Value, false) == 0)).FirstOrDefault();
                        value = new EnumValue(enumEntry);
                    }

                    break;

                case Datatype.Boolean:
                    bool boolValue = false;

                    // bool.TryParse accepts only "True" or "False" in any letter case. Text like
                    // "1" or "0" yields no value.
                    if (bool.TryParse(dsItem.Value, out boolValue))
                    {
                        value = new BooleanValue(boolValue);
                    }

                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// This method executes read request.
        /// </summary>
        /// <param name="requests">read request</param>
        private IEnumerable<TransactionResponseInfo> DoRead(IEnumerable<ReadRequestInfo> requests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress)
        {
            if (requests == null)
            {
                return null;
            }

            // initialize response
            List<TransactionResponseInfo> responses = new List<TransactionResponseInfo>();

            // recover the data set
            List<Interfaces.ParameterInfo> dataSet = this.RefreshManagedDataSet();
            if (dataSet == null)
            {
                return from s in requests select s == null ? null : new ReadResponseInfo(s.ID, s.Parameter, null);
            }

            // for each request append the response
            foreach (ReadRequestInfo item in requests)
            {
                TransactionResponseInfo response = null;
                // Null requests, and requests without a parameter or ID, add a null entry to the
                // responses. Known IDs not found in the parameter dictionary get an empty response
                // with no value and no error. Either way, responses stay in step with the request
                // order.
                if (item != null && item.Parameter != null && item.Parameter.ID != null)
                {
                    response = new ReadResponseInfo(item.ID, item.Parameter, null);

                    // look for the ff data info
                    if (this.parameters.ContainsKey(item.Parameter.ID))
                    {
                        response = this.ProcessReadRequest(item, this.parameters[item.Parameter.ID], dataSet);
                    }
                }

                responses.Add(response);
            }

            return responses;
        }

        /// <summary>
        /// This method executes write requests and cache it in advane functions.
        /// </summary>
        /// <param name="requests">write request</param>
        private IEnumerable<TransactionResponseInfo> DoWrite(IEnumerable<WriteRequestInfo> requests, Fdt.ProgressCallback<IEnumerable<TransactionResponseInfo>> progress)
        {
            if (requests == null)
            {
                return null;
            }

            List<TransactionResponseInfo> responses = new List<TransactionResponseInfo>();

            // collect the advance function managed dataset
            List<Interfaces.ParameterInfo> parameterList = new List<Interfaces.ParameterInfo>();

            // Update the parameter based on request
            foreach (WriteRequestInfo item in requests)
            {
                TransactionResponseInfo response = null;

                // check if the item is valid
                if (item != null && this.parameters.ContainsKey(item.Parameter.ID))
                {
                    FFParameterInfo param = this.parameters[item.Parameter.ID];
                    if (param.Type == ParameterValueType.Custom)
                    {
                        response = this.UpdateUserData(item, ref parameterList);
                    }
                    else
                    {
                        response = this.UpdateParameter(param, item, ref parameterList);
                    }
                }

                responses.Add(response);
            }

            // store the dataset
            try
            {
                // Any failure to store is swallowed, so the write responses still report success
                // even when nothing was saved.
                this.advanceFunctionAdaptor.StoreDataSet(parameterList);
            }
            catch (Exception)
            {
                // We ignore this report and do nothing with the result
            }

            return responses;
        }

        /// <summary>
        /// This updates the advance function managed data set for user data.
        /// </summary>
        /// <param name="item">write request</param>
        /// <param name="parameterList">managed data set</param>
        private TransactionResponseInfo UpdateUserData(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo item, ref List<Interfaces.ParameterInfo> parameterList)
        {
            Interfaces.ParameterInfo parameterInfo = new Interfaces.ParameterInfo();
            // User data has no block or element. The parameter ID serves as both name and symbol,
            // which is what the Custom branch of the read match looks for.
            parameterInfo.ParameterName = item.Parameter.ID;
            parameterInfo.SymbolName = item.Parameter.ID;
            parameterInfo.Value = DataValueToString(item.Value);
            parameterList.Add(parameterInfo);

            // create response
            return new WriteResponseInfo(item.ID, item.Parameter, null);
        }

        /// <summary>
        /// This updates the advance function managed data set for parameters in edd.
        /// </summary>
        /// <param name="param">parameter info</param>
        /// <param name="request">write request</param>
        /// <param name="parameterList">managed data set</param>
        private TransactionResponseInfo UpdateParameter(FFParameterInfo param, WriteRequestInfo request, ref List<Interfaces.ParameterInfo> parameterList)
        {
            // A value whose Datatype is Unknown is rejected with NotSupported and is not added to
            // the list. A null value is accepted and stored as the placeholder text.
            if (null != request.Value && request.Value.Datatype == Datatype.Unknown)
            {
                TransactionResponseInfo response = new WriteResponseInfo(request.ID, request.Parameter, null);
                response.ErrorInfo = new Fdt.Dtm.DataAccess.DataAccessErrorInfo(Fdt.Dtm.DataAccess.DataAccessError.NotSupported);
                response.ErrorInfo.Descriptor = Properties.Resources.DatatypeInfoStoreInDatasetNotAllowed;
                return response;
            }
            else
            {
                // Set the parameter info.
                Interfaces.ParameterInfo parameterInfo = new Interfaces.ParameterInfo();
                // A parameter without a block is stored with an empty block tag. On read, a
                // blockless parameter matches any tag.
                parameterInfo.BlockTag = param.Block == null ? string.Empty : param.Block.Name.ToString();
                parameterInfo.SymbolName = param.SymbolName;
                // A null element name is stored as empty, as the read match compares it.
                parameterInfo.ElementName = param.ElementName ?? string.Empty;
                parameterInfo.ParameterName = param.ItemName;
                parameterInfo.Value = DataValueToString(request.Value);

                // Add the parameter to the list
                parameterList.Add(parameterInfo);

                // create response
                return new WriteResponseInfo(request.ID, request.Parameter, null);
            }
        }

        /// <summary>
        /// This converts the data value value into a string.
        /// </summary>
        /// <param name="dataValue">data value</param>
        private string DataValueToString(DataValue dataValue)
        {
            // A null value, or a value whose inner Value is null, is written as this fixed
            // placeholder text. Reading it back for a numeric type fails to parse and yields no
            // value.
            string value = "-/-";
            if (null == dataValue || null == dataValue.Value)
            {
                return value;
            }

            switch (dataValue.Datatype)
            {
                case Datatype.Float:
                    // Floats are formatted by InstanceDataParser and not by ToString, so the
                    // stored text follows that parser's format.
                    value = InstanceDataParser.ToDataSetFloatValue(dataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue);
                    break;
                case Datatype.Opaque:
                    byte[] array = (dataValue as BinaryByteArrayValue).Value;

                    if (array != null)
                    {
                        // Opaque bytes are written as Base64 so the read side can decode them with
                        // FromBase64String.
                        value = Convert.ToBase64String(array, 0, array.Length);
                    }
                    break;
                default:
                    // Every other type uses ToString, which for numbers follows the current
                    // culture. This matches the culture-sensitive parsing on read only when both
                    // run under the same culture.
                    value = dataValue.Value.ToString();
                    break;
            }

            return value;
        }

        #endregion
    }
}
