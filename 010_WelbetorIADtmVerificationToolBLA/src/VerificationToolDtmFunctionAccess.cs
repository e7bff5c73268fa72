using Fdt.Dtm.DataAccess;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART
{
    /// <summary>
    /// represents the ParameterParser
    /// </summary>
    public class ParameterParser

    {
        /// <summary>
        /// Initializes a new instance of the ParameterParser class.
        /// </summary>
        /// <param name="id">id argument</param>
        /// <param name="parser">parser argument</param>
        public ParameterParser(string id, IReadResponseParser parser)
        {
            this.ID = id;
            this.Parser = parser;
        }

        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets Parser
        /// </summary>
        public IReadResponseParser Parser { get; set; }
    }

    /// <summary>
    /// represents the HartVerificationToolDtmFunction
    /// </summary>
    public class HartVerificationToolDtmFunction
    {
        /// <summary>
        /// Gets or sets  ParameterAccess
        /// </summary>
        public IParameterAccess ParameterAccess { get; set; }

        /// <summary>
        /// Gets or sets DatasetAccess
        /// </summary>
        public DatasetAccess DatasetAccess { get; set; }

        /// <summary>
        /// Gets or sets Parameters
        /// </summary>
        public List<HartDeviceParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets  ReadCmdParameters
        /// </summary>
        public Dictionary<string, List<ParameterParser>> ReadCmdParameters { get; set; }

        /// <summary>
        /// Gets or sets WriteCmdParameters
        /// </summary>
        public Dictionary<string, string> WriteCmdParameters { get; set; }

        /// <summary>
        /// Gets or sets DataSetSymbolIdTable
        /// </summary>
        public Dictionary<string, string> DataSetSymbolIdTable { get; set; }

        #region Parameter Access
        /// <summary>
        /// Issues a Read command to the dtm of the specified device to obtain all of the specified parameter.
        /// </summary>
        /// <param name="ids">The id of the parameters.</param>
        /// <returns>True if the Write operation succeeds, false otherwise.</returns>
        public virtual bool ReadParameter(List<string> ids)
        {
            // Every public accessor branches on the simulator singleton, so switching modes
            // mid-session changes the data source for the next call.
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                var cmdNames = this.GetCmdNames(ids);
                return this.ReadCommand(cmdNames);
            }
            else
            {
                return DtmFunctionSimulator.Instance.ReadParameter(ids);
            }
        }

        /// <summary>
        /// parse read response data value with parser
        /// </summary>
        /// <param name="value">The value is ByteArray of dtm read response</param>
        /// <param name="errorInfo">error info</param>
        /// <param name="parsers">Parameter Parser instance</param>
        /// <returns>Read response data value</returns>
        private bool ParseReadResponse(DataValue value, DataAccessErrorInfo errorInfo, List<ParameterParser> parsers)
        {
            bool result = true;
            foreach (var p in parsers)
            {
                // Stops at the first parser that fails, so the parameters after it in the list
                // keep their previous values.
                if (!this.ParseReadResponse(value, errorInfo, p))
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// parse read response data value with parser
        /// </summary>
        /// <param name="value">The value is ByteArray of dtm read response</param>
        /// <param name="errorInfo">error info</param>
        /// <param name="parser">Parameter Parser instance</param>
        /// <returns>Read response data value</returns>
        private bool ParseReadResponse(DataValue value, DataAccessErrorInfo errorInfo, ParameterParser parser)
        {
            // The first parameter whose ID matches is used; an ID with no entry in Parameters
            // counts as a parse failure.
            var para = this.Parameters.Where(p => p.ID == parser.ID).ToList().FirstOrDefault();
            if (para != null)
            {
                return para.ParseReadResponse(value, errorInfo, parser.Parser);
            }

            return false;
        }

        /// <summary>
        /// Get cmd names via id list
        /// </summary>
        /// <param name="ids">id list</param>
        /// <returns>cmd names</returns>
        private List<string> GetCmdNames(List<string> ids)
        {
            List<string> names = new List<string>();
            foreach (var id in ids)
            {
                // An id is mapped to the first command that lists it, and a command shared by
                // several ids is read only once, in the order the ids first need it.
                foreach (var p in this.ReadCmdParameters)
                {
                    var idList = p.Value.Select(parser => parser.ID).ToList();
                    if (idList.Contains(id))
                    {
                        if (!names.Contains(p.Key))
                        {
                            names.Add(p.Key);
                        }

                        break;
                    }
                }
            }

            return names;
        }

        /// <summary>
        /// Issues a Read command to the dtm of the specified device to obtain all of the specified parameter.
        /// </summary>
        /// <param name="cmdNames">The name of the command which defined in DTM ParameterInfo.</param>
        /// <returns>True if the Write operation succeeds, false otherwise.</returns>
        private bool ReadCommand(List<string> cmdNames)
        {
            // With an empty command list, or when every read returns null, the result stays false.
            bool result = false;
            foreach (var cmdName in cmdNames)
            {
                if (!string.IsNullOrEmpty(cmdName))
                {
                    var readResult = this.ParameterAccess.Read(cmdName);
                    // A read that returns no value fails the whole batch.
                    if (readResult != null && readResult.Value != null)
                    {
                        // The command name comes from ReadCmdParameters keys, so this indexer
                        // lookup always finds an entry.
                        if (this.ParseReadResponse(readResult.Value, readResult.ErrorInfo, this.ReadCmdParameters[cmdName]))
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                            break;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Issues a Write command to the dtm of the specified device for all of the specified parameter.
        /// </summary>
        /// <param name="name">The name of the command which defined in DTM ParameterInfo.</param>
        /// <param name="dataValue">The value of the parameter to write.</param>
        /// <returns>True if the Write operation succeeds, false otherwise.</returns>
        public WriteResult WriteParameter(string name, DataValue dataValue)
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                string id = null;
                // WriteCmdParameters maps id to command name, so the search runs on values; if no
                // entry matches, null is passed as the id to Write.
                foreach (var p in this.WriteCmdParameters)
                {
                    if (p.Value == name)
                    {
                        id = p.Key;
                        break;
                    }
                }

                return this.ParameterAccess.Write(id, dataValue);
            }
            else
            {
                return DtmFunctionSimulator.Instance.WriteParameter(name, dataValue);
            }
        }

        #endregion

        #region Dataset Access

        /// <summary>
        /// Issues a Read for some symbols of the dataset
        /// </summary>
        /// <param name="ids">The ids of the parameters.</param>
        /// <param name="parameters">The parameters' values</param>
        /// <returns>True if the Read operation succeeds, false otherwise.</returns>
        public bool LoadParemeterFromDataset(List<string> ids, out List<VerificationToolParameter> parameters)
        {
            var result = false;
            parameters = new List<VerificationToolParameter>();
            var parameterDatas = new List<ParameterData>();
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                // Ids missing from DataSetSymbolIdTable are used as their own symbol ids.
                var symbollds = this.GetDatasetSymbolIds(ids);
                result = this.DatasetAccess.Read(symbollds.Values.ToList(), out parameterDatas);
                if (result)
                {
                    foreach (var p in parameterDatas)
                    {
                        if (p != null && p.Value != null)
                        {
                            // The dataset returns symbol ids, which are mapped back to the
                            // caller's parameter names; entries with null data or a null value are
                            // dropped.
                            VerificationToolParameter tempParameter = new VerificationToolParameter(this.FindParameterName(symbollds, p.Parameter.ID));
                            tempParameter.Value = p.Value;
                            parameters.Add(tempParameter);
                        }
                    }
                }
            }
            else
            {
                // In simulator mode, ids are returned in request order and every id yields an
                // entry once the read succeeds.
                if (DtmFunctionSimulator.Instance.ReadParameter(ids))
                {
                    result = true;
                    foreach (var id in ids)
                    {
                        var p = this.GetParameterData(id);
                        parameters.Add(p);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// get symbol id via parameter
        /// </summary>
        /// <param name="ids">id list</param>
        /// <returns>symbol id</returns>
        private Dictionary<string, string> GetDatasetSymbolIds(List<string> ids)
        {
            var result = new Dictionary<string, string>();
            foreach (var id in ids)
            {
                if (this.DataSetSymbolIdTable.ContainsKey(id))
                {
                    // Dictionary.Add throws if ids holds the same id twice.
                    result.Add(id, this.DataSetSymbolIdTable[id]);
                }
                else
                {
                    result.Add(id, id);
                }
            }

            return result;
        }

        /// <summary>
        /// Find parameter name via symbol id
        /// </summary>
        /// <param name="symbolDic">Symbol dictionary</param>
        /// <param name="symbolId">symbol id</param>
        /// <returns>symbol id</returns>
        private string FindParameterName(Dictionary<string, string> symbolDic, string symbolId)
        {
            // Falls back to the symbol id itself when no name maps to it, which matches the
            // identity mapping used for unknown ids.
            string result = symbolId;
            foreach (var p in symbolDic)
            {
                if (p.Value == symbolId)
                {
                    result = p.Key;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Issues a Write for some symbol of the dataset
        /// </summary>
        /// <param name="parameters">All of the write parameter</param>
        /// <param name="symbollds">All of the returned symbol ids</param>
        /// <returns>True if the Write operation succeeds, false otherwise.</returns>
        public bool SaveParemeterToDataset(List<VerificationToolParameter> parameters, Dictionary<string, string> symbollds)
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                bool result = true;
                var parameterDatas = new List<ParameterData>();
                // The batch is all-or-nothing: one parameter without a symbol id stops the build
                // and nothing is written.
                foreach (var p in parameters)
                {
                    var pa = this.CreateParameterData(p, symbollds);
                    if (pa != null)
                    {
                        parameterDatas.Add(pa);
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    result = this.DatasetAccess.Write(parameterDatas);
                }

                return result;
            }

            return DtmFunctionSimulator.Instance.SaveParemeterToDataset(parameters, symbollds);
        }

        /// <summary>
        /// Create parameter data
        /// </summary>
        /// <param name="parameter">The parameter argument.</param>
        /// <param name="symbollds">All of the returned symbol ids.</param>
        /// <returns>ParameterData item</returns>
        private ParameterData CreateParameterData(VerificationToolParameter parameter, Dictionary<string, string> symbollds)
        {
            if (this.DataSetSymbolIdTable.ContainsKey(parameter.ParameterName))
            {
                var symbolId = this.DataSetSymbolIdTable[parameter.ParameterName];
                // The caller's dictionary is filled in as an output, overwriting any earlier
                // symbol id for the same name.
                if (symbollds.ContainsKey(parameter.ParameterName))
                {
                    symbollds[parameter.ParameterName] = symbolId;
                }
                else
                {
                    symbollds.Add(parameter.ParameterName, symbolId);
                }

                var pp = new ParameterData()
                {
                    Parameter = new Parameter(symbolId, string.Empty),
                    Value = parameter.Value
                };

                return pp;
            }

            return null;
        }

        /// <summary>
        /// Get the parameter value via parameter id
        /// </summary>
        /// <param name="id">paramter item</param>
        /// <returns>DataValue</returns>
        public DataValue GetParameterValue(string id)
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                DataValue dataValue = null;
                foreach (var p in this.Parameters)
                {
                    if (p.ID == id)
                    {
                        dataValue = p.Value;
                        break;
                    }
                }

                return dataValue;
            }
            else
            {
                return DtmFunctionSimulator.Instance.GetParameterValue(id);
            }
        }

        /// <summary>
        /// Get the error info of paramter read result via parameter id
        /// </summary>
        /// <param name="id">paramter item</param>
        /// <returns>DataValue</returns>
        public DataAccessErrorInfo GetParameterDataErrorInfo(string id)
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                DataAccessErrorInfo errorInfo = null;
                foreach (var p in this.Parameters)
                {
                    if (p.ID == id)
                    {
                        errorInfo = p.ReadErrorInfo;
                        break;
                    }
                }

                return errorInfo;
            }
            else
            {
                return DtmFunctionSimulator.Instance.GetParameterDataErrorInfo(id);
            }
        }

        /// <summary>
        /// Get the parameter data via parameter id
        /// </summary>
        /// <param name="id">parameter id</param>
        /// <returns>DataValue</returns>
        public VerificationToolParameter GetParameterData(string id)
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                return new VerificationToolParameter(id) { Value = this.GetParameterValue(id) };
            }
            else
            {
                return DtmFunctionSimulator.Instance.GetParameterData(id);
            }
        }

        /// <summary>
        /// Issues a Read for some symbols of the dataset
        /// </summary>
        /// <param name="bytes">The parameters' values</param>
        /// <returns>True if the Read operation succeeds, false otherwise.</returns>
        public bool LoadVerificationResultFromDataset(out byte[] bytes)
        {
            bool result = false;
            bytes = null;
            ParameterData parameterData = null;
            string verificationResultDataName = VerificationResultParameters.GetVerificationResultDataName();
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                result = this.DatasetAccess.Read(verificationResultDataName, out parameterData);
            }
            else
            {
                DataValue value = null;
                result = DtmFunctionSimulator.Instance.LoadParemeterFromDataset(verificationResultDataName, out value);
                if (result)
                {
                    parameterData = new ParameterData()
                    {
                        Parameter = new Parameter(verificationResultDataName, string.Empty),
                        Value = value
                    };
                }
            }

            // The ID check rejects data read under another name; a value that is not a byte array
            // leaves bytes null while the result can still be true.
            if (result
                && parameterData != null
                && parameterData.Parameter.ID == verificationResultDataName)
            {
                BinaryByteArrayValue byteArray = parameterData.Value as BinaryByteArrayValue;
                if (byteArray != null)
                {
                    bytes = byteArray.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Save verification result to dataset
        /// </summary>
        /// <param name="resultData">verification result byte array</param>
        /// <returns>True if save succeeded, false otherwise</returns>
        public bool SaveVerificationResultToDataset(byte[] resultData)
        {
            ParameterData parameterData = VerificationResultParameters.CreateVerificationResultDatasetParameterDatas(resultData);
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                // The same ParameterData is handed to whichever store is active, so both modes
                // keep the result under one name.
                return this.DatasetAccess.Write(parameterData);
            }

            return DtmFunctionSimulator.Instance.SaveParemeterToDataset(parameterData.Parameter.ID, parameterData.Value);
        }

        #endregion

        /// <summary>
        /// Get dtm device type id
        /// </summary>
        /// <returns>Device Type ID</returns>
        public string GetDeviceTypeID()
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                // Reads the runtime information through DatasetAccess, so DatasetAccess must be
                // set even when only device identity is needed.
                return DatasetAccess.FunctionAdaptor.DtmRuntimeInformation.DeviceTypeID;
            }
            else
            {
                return DtmFunctionSimulator.Instance.GetDeviceTypeID();
            }
        }

        /// <summary>
        /// Get dtm device software revision
        /// </summary>
        /// <returns>Device Software Revision</returns>
        public string GetDeviceRevision()
        {
            if (!DtmFunctionSimulator.Instance.IsSimulateMode)
            {
                return DatasetAccess.FunctionAdaptor.DtmRuntimeInformation.SoftwareRevision;
            }
            else
            {
                return DtmFunctionSimulator.Instance.GetDeviceSoftwareRevision();
            }
        }
    }
}
