namespace Welbetor.IA.FlowNavigator.FF
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Fdt;
    using Fdt.Datatypes;
    using Fdt.Dtm.DataAccess;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.FlowNavigator.FF.Datatypes;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;
    using Welbetor.IA.FlowNavigator.FF.Properties;
    using ParameterInfo = Welbetor.IA.FlowNavigator.FF.Interfaces.ParameterInfo;
    using Datatype = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype;

    /// <summary>
    /// The InstanceDataAccess class handles the communication between the DataSet and
    /// the instancedata table in a FF Container DTM 
    /// </summary>
    public class InstanceDataAccess : IInstanceDataAccess
    {
        /// <summary>
        /// The type info object for FF blocks
        /// </summary>
        IDatatypeInfoBuilder datatypeInfoBuilder;

        /// <summary>
        /// A dictionary to located the FFParameterInfo by ID or an alias
        /// </summary>
        IDictionary<string, FFParameterInfo> parameters;

        /// <summary>
        /// A info set containing information about the blocks and parameters used in a FF Container DTM
        /// </summary>
        List<ParameterInfo> dataSet;

        /// <summary>
        /// The object which can store dataSets and get new dataSets from the client app
        /// </summary>
        IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Gets or sets the read action.
        /// </summary>
        private Func<IEnumerable<ReadRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> readAction;

        /// <summary>
        /// Gets or sets the write action.
        /// </summary>
        private Func<IEnumerable<WriteRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>> writeAction;

        /// <summary>
        /// Initializes a new instance of the InstanceData
        /// </summary>
        public InstanceDataAccess()
        {
            // Keeping the reads and writes as delegates lets BeginRead and BeginWrite run them on
            // the thread pool with BeginInvoke. EndRead and EndWrite must then call EndInvoke on
            // the same delegate instance.
            this.writeAction = new Func<IEnumerable<WriteRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>>(DoWrite);
            this.readAction = new Func<IEnumerable<ReadRequestInfo>, ProgressCallback<IEnumerable<TransactionResponseInfo>>, IEnumerable<TransactionResponseInfo>>(DoRead);
        }

        /// <summary>
        /// Initialize a data access service for a FF container DTM
        /// </summary>
        /// <param name="parameterInfoBuilder">Any object which implements IParameterInfoBuilder</param>
        /// <param name="adaptor">Any object which implements IAdvanceFunctionAdaptor</param>
        /// <remarks>
        /// This method can be overwritten to provide a different implementation which does not rely on the
        /// generic, default builder object and its interface function</remarks>
        public void Initialize(IParameterInfoBuilder parameterInfoBuilder, IAdvanceFunctionAdaptor adaptor)
        {
            if (parameterInfoBuilder == null)
            {
                throw new ArgumentNullException("parameterInfoBuilder");
            }
            
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            var paras = parameterInfoBuilder.GetParameterInfo();
            if (parameterInfoBuilder == null)
            {
                throw new ArgumentException("Parameter Information returned by parameterInfoBuilder is null.", "parameterInfoBuilder");
            }

            this.advanceFunctionAdaptor = adaptor;
            this.parameters = paras;
            this.datatypeInfoBuilder = parameterInfoBuilder.GetDatatypeInfoBuilder();
        }

        #region IInstanceDataAccessService
        public IAsyncResult BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // DoRead runs on a thread-pool thread. Any exception it throws is held until EndRead
            // is called, not raised here.
            return this.readAction.BeginInvoke(readRequests, progress, callback, asyncState);
        }

        public IAsyncResult BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // DoWrite runs on a thread-pool thread, so the read and write paths can run at the
            // same time against the same adaptor.
            return this.writeAction.BeginInvoke(writeRequests, progress, callback, asyncState);
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
        }

        public IEnumerable<TransactionResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            // Blocks until DoRead finishes. It rethrows any exception from DoRead, such as a
            // FormatException from bad Base64 text.
            return this.readAction.EndInvoke(asyncResult);
        }

        public IEnumerable<TransactionResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            // Blocks until DoWrite finishes and returns its response list.
            return this.writeAction.EndInvoke(asyncResult);
        }

        DataValueChanged dataValueChanged;
        /// <summary>
        /// Called when [on data value changed].
        /// </summary>
        public event DataValueChanged OnDataValueChanged
        {
            // Subscribes without a lock. Delegates are immutable, so Combine builds a new chain.
            // CompareExchange publishes it only if no other thread replaced the field since it was
            // read, and otherwise the loop retries with the newer chain.
            add
            {
                DataValueChanged prevHandler;
                DataValueChanged currHandler = this.dataValueChanged;
                do
                {
                    prevHandler = currHandler;
                    DataValueChanged newHandler = (DataValueChanged)Delegate.Combine(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.dataValueChanged, newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
            // Unsubscribes with the same compare-and-retry loop as add. Removing a handler that is
            // not subscribed leaves the chain unchanged.
            remove
            {
                DataValueChanged prevHandler;
                DataValueChanged currHandler = this.dataValueChanged;
                do
                {
                    prevHandler = currHandler;
                    DataValueChanged newHandler = (DataValueChanged)Delegate.Remove(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.dataValueChanged, newHandler, prevHandler);
                }
                while (currHandler != prevHandler);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Gets the dynamic data set
        /// </summary>
        /// <returns>A ParameterInfo array</returns>
        private List<ParameterInfo> RefreshManagedDataSet()
        {
            // This method never returns null. A restore that throws or returns nothing gives an
            // empty list, so every read then finds no stored item.
            var paramList = new List<ParameterInfo>();

            try
            {
                // Restor the dataSet from the client application
                var restoredSet = this.advanceFunctionAdaptor.RestorDataSet();
                // Only a non-empty restored set is copied in. A null or empty set both leave the
                // list empty.
                if ((restoredSet != null) && (restoredSet.Count() > 0))
                {
                    paramList.AddRange(restoredSet);
                }
            }
            catch (Exception)
            {
            }

            return paramList;
        }

        /// <summary>
        /// Processes the read request.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>A TransactionResponseInfo object, which contains the read data</returns>
        private ReadResponseInfo ProcessReadRequest(ReadRequestInfo item, FFParameterInfo param, IEnumerable<ParameterInfo> dataSet)
        {
            // A VALUE request returns the stored value. Any other attribute returns a type
            // description built from the datatype info instead.
            if (item.DataAttributeType == DataAttributeType.Value)
            {
                var dsItem = dataSet.Where(d =>
                {
                    if (d != null && param != null)
                    {
                        // User data is stored with its parameter ID as the symbol name, so it is
                        // matched on SymbolName against ID alone. Block and element are ignored
                        // for it.
                        if ((0 == string.Compare(d.SymbolName, param.ID ?? ""))
                            && ParameterValueType.Custom == param.Type)
                        {
                            return true;
                        }
                        else if (((param.Block != null && 0 == string.Compare(d.BlockTag, param.Block.Name.ToString()))
                            || param.Block == null)
                            && 0 == string.Compare(d.ParameterName, param.ItemName ?? "")
                            && 0 == string.Compare(d.SymbolName, param.SymbolName)
                            && (0 == string.Compare(d.ElementName, param.ElementName ?? "") || ("0" == d.ElementName)))
                        {
                            return true;
                        }
                    }

                    return false;
                }).FirstOrDefault();

                // When no stored item matches, the response carries a null DataValue and no error.
                var readRespInfo = new ReadResponseInfo(item.ID, item.Parameter, null);
                readRespInfo.DataValue = ConvertDataSetValueToDataValue(dsItem, param);
                return readRespInfo;
            }
            else
            {
                if (datatypeInfoBuilder == null)
                {
                    return new ReadResponseInfo(item.ID, item.Parameter, new DataAccessErrorInfo(DataAccessError.OtherFailure) { Descriptor = Resources.DatatypeInfoNotFound });
                }
                else
                {
                    // The lookup goes by the requested ID first, then falls back to the symbol
                    // name. If both fail, the response wraps a null info.
                    var info = datatypeInfoBuilder.GetDatatypeInfo(item.Parameter.ID);
                    if (info == null)
                    {
                        info = datatypeInfoBuilder.GetDatatypeInfo(param.SymbolName);
                    }

                    var readRespInfo = new ReadResponseInfo(item.ID, item.Parameter, null);
                    readRespInfo.DataValue = new DatatypeInfoValue(info);
                    return readRespInfo;
                }
            }
        }

        /// <summary>
        /// Converts the data set value to data value.
        /// </summary>
        /// <param name="dsItem">The item value.</param>
        /// <returns>A DataValue object, or null if the dataSetItem parameter is null</returns>
        private DataValue ConvertDataSetValueToDataValue(ParameterInfo dsItem, FFParameterInfo param)
        {
            // No matching stored item gives a null value.
            if (dsItem == null)
            {
                return null;
            }

            DataValue value = null;
            switch(param.DataValueType)
            {
                case Datatype.Opaque:
                {
                    if (!string.IsNullOrEmpty(dsItem.Value))
                    {
                        // Text that is not Base64, such as the "-/-" no-value marker, and empty
                        // or null text leave the value null.
                        try
                        {
                            var data = Convert.FromBase64String(dsItem.Value);
                            value = new BinaryByteArrayValue(data);
                        }
                        catch (FormatException)
                        {
                        }
                    }
                }
                break;
                case Datatype.Enum:
                {
                    // The lookup order is ID, then symbol name in Location.Others, then ID in
                    // Location.Others. The first non-null result is used.
                    var info = datatypeInfoBuilder.GetDatatypeInfo(param.ID); 
                    if (info == null)
                    {
                        info = datatypeInfoBuilder.GetDatatypeInfo(param.SymbolName, Location.Others);
                    }

                    if (info == null)
                    {
                        info = datatypeInfoBuilder.GetDatatypeInfo(param.ID, Location.Others);
                    }

                    if (info != null && info.Enumerator != null && info.Enumerator.EnumEntries != null)
                    {
                        var enumEntries = info.Enumerator.EnumEntries;
                        // The stored text may be either the entry index, such as "3", or its
                        // label. The comparison is case-sensitive. If nothing matches, an
                        // EnumValue is still built with a null entry.
                        var entry = enumEntries.Where(e => (e != null) && (0 == string.Compare(e.Index.ToString(), dsItem.Value, false) || 0 == string.Compare(e.Label, dsItem.Value, false))).FirstOrDefault();
                        value = new EnumValue(entry);
                    }
                } 
                break;
                case Datatype.Boolean:
                {
                    bool result = false;
                    // Text that does not parse, including the "-/-" no-value marker, leaves the
                    // value null.
                    if (bool.TryParse(dsItem.Value, out result))
                    {
                        value = new BooleanValue(result);
                    }
                }
                break;
                case Datatype.Float:
                {
                    float result = 0F;
                    // Parsing uses the current culture, so it matches text written with the
                    // current culture. For example, 1.5 written under a comma-decimal culture is
                    // stored as "1,5" and only reads back under such a culture.
                    if (float.TryParse(dsItem.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                    {
                        value = new FloatValue(result);
                    }
                }
                break;
                case Datatype.String:
                {
                    value = new StringValue(dsItem.Value);
                }
                break;
                case Datatype.Int:
                {
                    int result = 0;
                    if (int.TryParse(dsItem.Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out result))
                    {
                        value = new IntValue(result);
                    }
                }
                break;
                case Datatype.UInt:
                {
                    uint result = 0;
                    // The overload without a culture also parses with the current culture.
                    // Negative text fails and leaves the value null.
                    if (uint.TryParse(dsItem.Value, out result))
                    {
                        value = new UIntValue(result);
                    }
                }
                break;
                case Datatype.Double:
                {
                    double result = 0;
                    if (double.TryParse(dsItem.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                    {
                        value = new DoubleValue(result);
                    }
                }
                break;
            }

            return value;
        }

        /// <summary>
        /// Performs a read operation.
        /// </summary>
        /// <param name="requests">The requests.</param>
        /// <returns>A list of transaction responses</returns>
        private IEnumerable<TransactionResponseInfo> DoRead(IEnumerable<ReadRequestInfo> requests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress)
        {
            // A null request list gives a null result rather than an empty one.
            if (requests == null)
            {
                return null;
            }

            var responses = new List<TransactionResponseInfo>();

            // This data set contains the current content of the DataSet belonging to a FF Container DTM
            var dataSet = this.RefreshManagedDataSet();

            // If no data set is available, responses without values are produced
            if(dataSet == null)
            {
                return requests.Select(s =>
                {
                    if (s == null)
                    {
                        return null;
                    }

                    return new ReadResponseInfo(s.ID, s.Parameter);
                });
            }

            foreach (var r in requests)
            {
                TransactionResponseInfo response = null;
                // A null request, parameter or ID, or an ID that is not in the parameter
                // dictionary, gets a response with no value and no error.
                if ((r != null) && (r.Parameter != null) && (r.Parameter.ID != null))
                {
                    response = new ReadResponseInfo(r.ID, r.Parameter);

                    if (this.parameters.ContainsKey(r.Parameter.ID))
                    {                   
                        response = ProcessReadRequest(r, this.parameters[r.Parameter.ID], dataSet);
                    }
                }

                // A null response is still added, so responses stay in the same positions as their
                // requests.
                responses.Add(response);
            }

            return responses;
        }

        /// <summary>
        /// Performs a write operation.
        /// </summary>
        /// <param name="requests">The write requests.</param>
        /// <returns>A list of transaction responses</returns>
        private IEnumerable<TransactionResponseInfo> DoWrite(IEnumerable<WriteRequestInfo> requests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress)
        {
            if (requests == null)
            {
                return null;
            }

            var responses = new List<TransactionResponseInfo>();
            // Only the entries from this call are collected. The whole list is handed to
            // StoreDataSet in one call, so the stored set holds just the items written in this
            // request.
            var parameterList = new List<ParameterInfo>();

            foreach (var r in requests)
            {
                TransactionResponseInfo response = null;
                // An ID that is not in the parameter dictionary gets a null response and adds
                // nothing to the stored set.
                if ((r != null) && this.parameters.ContainsKey(r.Parameter.ID))
                {
                    var param = this.parameters[r.Parameter.ID];
                    if (ParameterValueType.Custom == param.Type)
                    {
                        response = UpdateUserData(r, ref parameterList);
                    }
                    else
                    {                   
                        response = UpdateParameter(param, r, ref parameterList);
                    }           
                }

                responses.Add(response);
            }

            try
            {
                // A throwing store is swallowed. The responses already built report success either
                // way.
                this.advanceFunctionAdaptor.StoreDataSet(parameterList);
            }
            catch (Exception)
            {
            }

            return responses;
        }


        /// <summary>
        /// Updates the user data, constructed by the container device object.
        /// </summary>
        /// <param name="item">The write request</param>
        /// <param name="parameterList">The list used to store all parameters for consumption when the write operation has been completed</param>
        /// <returns>A write response</returns>
        /// <remarks>
        /// A user data write operation does not have to be send to the device, so the entry goes directly
        /// into the parameterList parameter. The name must be different from all device parameters.
        /// </remarks>
        private TransactionResponseInfo UpdateUserData(WriteRequestInfo item, ref List<ParameterInfo> parameterList)
        {
            // The ID goes into both names so that the USER_DATA branch of the read, which matches
            // SymbolName against the ID, finds this entry again.
            var param = new ParameterInfo()
            { 
                ParameterName = item.Parameter.ID,
                SymbolName = item.Parameter.ID,
                Value = DataValueToString(item.Value),
            };

            parameterList.Add(param);

            return new WriteResponseInfo(item.ID, item.Parameter);
        }


        /// <summary>
        /// Updates the parameter iwth the input response.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <param name="request">The request.</param>
        /// <param name="parameterList">This list should contain all paramters once the write operation has been completed.</param>
        /// <returns>A write response</returns>
        private TransactionResponseInfo UpdateParameter(FFParameterInfo param, WriteRequestInfo request, ref List<ParameterInfo> parameterList)
        {

            // A value of unknown datatype is rejected with an error and not stored. A null value
            // passes and is stored as the no-value marker.
            if (null != request.Value && Datatype.Unknown == request.Value.Datatype)
            {
                var writeResp = new WriteResponseInfo(request.ID, request.Parameter);
                writeResp.ErrorInfo = new DataAccessErrorInfo(DataAccessError.OtherFailure) { Descriptor = Resources.DatatypeInfoStoreInDatasetNotAllowed };

                return writeResp;
            }

            // A parameter without a block is stored with an empty block tag. A missing element
            // name is stored as an empty string.
            var item = new ParameterInfo()
            { 
                BlockTag = param.Block == null ? "" : param.Block.Name.ToString(),
                SymbolName = param.SymbolName,
                ElementName = param.ElementName ?? "",
                ParameterName = param.ItemName,
                Value = DataValueToString(request.Value),
            };

            parameterList.Add(item);

            return new WriteResponseInfo(request.ID, request.Parameter);
        }

        /// <summary>
        /// Converts a DataValue object to its string representation.
        /// </summary>
        /// <param name="dataValue">The data value. Could be null</param>
        /// <returns>
        /// <c>-/-</c> in case dataValue is null otherwise the string representation of the
        /// DataValue object
        /// </returns>
        private string DataValueToString(DataValue dataValue)
        {
            // This marker is written for null values. When read back, the numeric, boolean and
            // enum conversions do not accept it, while a STRING read returns "-/-" itself.
            var noValue = "-/-";
            if (null == dataValue || null == dataValue.Value)
            {
                return noValue;
            }
            else
            {
                switch (dataValue.Datatype)
                {
                    case Datatype.Opaque:
                    {
                        var data = (dataValue as BinaryByteArrayValue).Value;
                        // Binary data is kept as Base64 so the read path can decode it with
                        // Convert.FromBase64String.
                        return data != null? Convert.ToBase64String(data, 0, data.Length): noValue;
                    }
                    case Datatype.Float:
                        {
                            return InstanceDataParser.ToDataSetFloatValue(dataValue as FloatValue);
                        }
                    default:
                        // Other types use their own ToString. For int and double that uses the
                        // current culture, which the read path also parses with.
                        return dataValue.Value.ToString();
                }
            }
        }
#endregion

    }
}
