/*
 * Reads, writes, saves and loads device parameters by turning parameter IDs into named commands on
 * an IParameterAccess, or into symbol IDs for a DatasetAccess. A read finds the distinct read
 * commands that carry the requested IDs and issues them in turn. Each command's ParameterParser
 * list decodes the shared response into the matching HartDeviceParameter, and the cached Value and
 * ErrorInfo of those parameters then form the responses. A write looks up one command per ID and
 * stops at the first failure. Parameters, the three lookup tables and the access objects must be
 * assigned before any call.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART
{
    public class HartParameterAccessor : IFunctionComponentAdaptor
    {
        private IFunctionAdaptor functionAdaptor;
        public List<HartDeviceParameter> Parameters { get; set; }
        /// <summary>
        /// Maps each read command name to the parsers applied to its response. A parameter ID is
        /// read through the first command, in enumeration order, whose list holds it.
        /// </summary>
        public Dictionary<string, List<ParameterParser>> ReadCmdParameters { get; set; }
        /// <summary>
        /// Keyed by write command name, with the parameter ID as the value, so a write finds its
        /// command by scanning the values.
        /// </summary>
        public Dictionary<string, string> WriteCmdParameters { get; set; }
        /// <summary>
        /// Optional renaming of IDs to dataset symbol IDs; an ID absent from this table is used as
        /// its own symbol ID.
        /// </summary>
        public Dictionary<string, string> DataSetSymbolIdTable { get; set; }
        public IFunctionAdaptor FunctionAdaptor { get => functionAdaptor; set => functionAdaptor = value; }
        public IParameterAccess ParameterAccess { get; set; }
        public DatasetAccess DatasetAccess { get; set; }
        /// <summary>
        /// Wraps the list overload for one ID; the single response is the first entry of the list
        /// result.
        /// </summary>
        public bool ReadParameter(string id, out ReadParameterResponseInfo response)
        {
            List<ReadParameterResponseInfo> responseInfos = null;
            bool ret = ReadParameter(new List<string>() { id }, out responseInfos);
            if (responseInfos != null && responseInfos.Count >0)
            {
                response = responseInfos.First();
            }
            else
            {
                response = new ReadParameterResponseInfo { Id = id, ErrorInfo = new ParameterAccessError { Error = DataAccessError.NotSupported, ErrorCode = string.Empty } };
            }
            return ret;
        }

        public bool ReadParameter(List<string> ids, out List<ReadParameterResponseInfo> responses)
        {
            ReadParametersLog(ids);
            // IDs served by one command collapse into one read: if IDs A and B are both parsed
            // from command C1, cmdNames is [C1]. IDs that no read command carries are dropped, so
            // they are never read.
            List<string> cmdNames = GetReadCmdNames(ids);
            // ret is false if any command fails, or if no command matched at all, because
            // ReadCommand over an empty list returns false.
            bool ret = ReadCommand(cmdNames);
            responses = new List<ReadParameterResponseInfo>();
            // Responses come from the cached state of Parameters, not from the read just done. An
            // ID whose command failed or was never issued reports whatever Value and ErrorInfo it
            // last held, or null if no parameter has that ID.
            foreach (var id in ids)
            {
                responses.Add(new ReadParameterResponseInfo() { Id = id, Value = GetParameterValue(id), ErrorInfo = GetParameterDataErrorInfo(id) });
            }
            return ret;
        }

        public bool WriteParameter(string id, DataValue value, out WriteParameterResponseInfo response)
        {
            bool ret = false;
            // Only the first command whose mapped ID equals id is used. If there is none, no write
            // is attempted and the response reports InvalidParameter.
            List<string> cmdNames = GetWriteCmdNames(new List<string>() { id });
            if (cmdNames != null && cmdNames.Count > 0)
            {
                ParameterAccessError error;
                ret = WriteCommand(cmdNames.First(), value, out error);
                response = new WriteParameterResponseInfo() { Id = id, ErrorInfo = error };
            }
            else
            {
                response = new WriteParameterResponseInfo() { Id = id, ErrorInfo = new ParameterAccessError { Error = DataAccessError.InvalidParameter, ErrorCode = string.Empty } };
            }
            return ret;
        }
        /// <summary>
        /// Writes in dictionary enumeration order and stops at the first failed write. The failed
        /// write's response is included, but later entries get none. An empty dictionary returns
        /// false.
        /// </summary>
        public bool WriteParameter(Dictionary<string, DataValue> values, out List<WriteParameterResponseInfo> responses)
        {
            bool ret = false;
            responses = new List<WriteParameterResponseInfo>();
            foreach (var item in values)
            {
                WriteParameterResponseInfo response = null;
                ret = WriteParameter(item.Key, item.Value, out response);
                if (response != null)
                {
                    responses.Add(response);
                }
                if (!ret)
                {
                    break;
                }
            }
            return ret;
        }

        public bool SaveToDataset(Dictionary<string, DataValue> values, out List<SaveToDatasetResponseInfo> responses)
        {
            List<ParameterData> saveData = new List<ParameterData>();
            Dictionary<string, string> symbolIds = new Dictionary<string, string>();

            // Each entry becomes a ParameterData under its dataset symbol ID; symbolIds keeps the
            // ID-to-symbol pairing needed to match the results back.
            CreateParameterData(values, ref saveData, ref symbolIds);
            List<SaveDatasetResponseInfo> responseInfo = null;
            // All values go out in a single dataset write, and ret is that call's overall result.
            bool ret = DatasetAccess.Write(saveData, out responseInfo);
            responses = new List<SaveToDatasetResponseInfo>();

            foreach (var symbol in symbolIds)
            {
                // Responses are matched by symbol ID, and an entry with no matching response
                // reports Success. Two IDs that map to the same symbol both get the first matching
                // response.
                SaveDatasetResponseInfo response = FindSaveDatasetResponse(symbol.Value, responseInfo);
                responses.Add(new SaveToDatasetResponseInfo() { Id = symbol.Key, SymbolId = symbol.Value, ErrorInfo = GetSaveToDatasetErrorInfo(response) });
            }


            return ret;
        }
        public bool LoadFromDataset(IList<string> ids, out List<LoadFromDatasetResponseInfo> responses)
        {
            Dictionary<string, string> symbolIds = null;

            // A duplicate entry in ids makes Dictionary.Add throw an ArgumentException inside
            // FindParameterSymbols.
            FindParameterSymbols(ids, out symbolIds);
            List<LoadDatasetResponseInfo> responseInfo = null;
            bool ret = DatasetAccess.Read(symbolIds.Values.ToList(), out responseInfo);
            responses = new List<LoadFromDatasetResponseInfo>();

            foreach (var symbol in symbolIds)
            {
                LoadDatasetResponseInfo response = FindLoadDatasetResponse(symbol.Value, responseInfo);
                // Value is null when no response matches the symbol ID or the matching response
                // carries no value.
                responses.Add(new LoadFromDatasetResponseInfo() { Id = symbol.Key, SymbolId = symbol.Value, ErrorInfo = GetLoadToDatasetErrorInfo(response), Value = response?.Value?.Value });
            }


            return ret;
        }

        /// <summary>
        /// For each ID, takes the first command in ReadCmdParameters enumeration order whose
        /// parsers include that ID, and adds each command only once. An ID listed under two
        /// commands is read only through the first.
        /// </summary>
        private List<string> GetReadCmdNames(List<string> ids)
        {
            List<string> ret = new List<string>();
            foreach (var item in ids)
            {
                foreach (var command in ReadCmdParameters)
                {
                    if (command.Value.Select(p => p.ID).ToList().Contains(item))
                    {
                        if (ret.Contains(command.Key))
                        {
                            break;
                        }
                        ret.Add(command.Key);
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Issues the commands in order and stops at the first one that fails, leaving later
        /// commands unread. After each successful read the thread sleeps 10 ms, so every successful
        /// command adds that delay.
        /// </summary>
        private bool ReadCommand(List<string> cmdNames)
        {
            bool ret = false;
            foreach (string cmdName in cmdNames)
            {
                ret = ReadCommand(cmdName);
                if (!ret)
                {
                    break;
                }

                System.Threading.Thread.Sleep(10);
            }
            return ret;
        }
        private bool ReadCommand(string cmdName)
        {
            bool ret = false;
            // Command names come from the ReadCmdParameters keys, so the indexer below finds their
            // parsers. A null or empty name, or a null ReadResult, counts as a failed read.
            if (!string.IsNullOrEmpty(cmdName))
            {
                ReadResult readResult = ParameterAccess.Read(cmdName);
                if (readResult != null)
                {
                    if (ParseReadResponse(readResult.Value, readResult.ErrorInfo, ReadCmdParameters[cmdName]))
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }
        private bool ParseReadResponse(DataValue value, Fdt.Dtm.DataAccess.DataAccessErrorInfo errorInfo, List<ParameterParser> parsers)
        {
            bool ret = true;
            // Every parser decodes the same response. Stopping at the first failure leaves the
            // remaining parameters of that command with their previous Value and ErrorInfo.
            foreach (var parser in parsers)
            {
                if (!ParseReadResponse(value, errorInfo, parser))
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        private bool ParseReadResponse(DataValue value, Fdt.Dtm.DataAccess.DataAccessErrorInfo errorInfo, ParameterParser parser)
        {
            // A parser whose ID has no matching HartDeviceParameter fails the whole command.
            HartDeviceParameter param = Parameters.Where(p => p.ID == parser.ID).ToList().FirstOrDefault();
            if (param != null)
            {
                // Parsing runs even when the transport reported an error, and its result is stored
                // either way.
                DataValue paramData = parser.Parser.Parse(value);
                ParameterAccessError accessError = new ParameterAccessError { Error = DataAccessError.Success, ErrorCode = string.Empty };
                // A transport error takes precedence over the parse result: InvalidAddress maps to
                // InvalidAddress, and any other error type maps to NotSupported. Without a
                // transport error, a null parse gives NotSupported; otherwise the error stays
                // Success.
                if (errorInfo != null)
                {
                    if (errorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.InvalidAddress)
                    {
                        accessError.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.InvalidAddress;
                    }
                    else
                    {
                        accessError.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                    }
                }
                else if (paramData == null)
                {
                    accessError.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                }
                // Whether this step succeeds depends only on paramData being non-null, so a
                // transport error together with a parsable value still counts as success.
                return param.ParseReadResponse(paramData, accessError);
            }
            return false;
        }

        private List<string> GetWriteCmdNames(List<string> ids)
        {
            List<string> ret = new List<string>();
            foreach (var item in ids)
            {
                foreach (var command in WriteCmdParameters)
                {
                    if (command.Value == item)
                    {
                        if (ret.Contains(command.Key))
                        {
                            break;
                        }
                        ret.Add(command.Key);
                        break;
                    }
                }
            }
            return ret;
        }
        private bool WriteCommand(string cmdName, DataValue value, out ParameterAccessError error)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(cmdName))
            {
                WriteResult writeResult = ParameterAccess.Write(cmdName, value);
                // A null result and a null IsSucceed both count as failure.
                ret = writeResult?.IsSucceed ?? false;
                error = GetWriteErrorInfo(writeResult);
            }
            else
            {
                error = new ParameterAccessError { Error = DataAccessError.InvalidParameter, ErrorCode = string.Empty };
            }
            return ret;
        }

        /// <summary>
        /// A null result maps to NotSupported. A result without ErrorInfo maps to Success
        /// regardless of IsSucceed, and any error type other than InvalidAddress maps to
        /// NotSupported.
        /// </summary>
        private ParameterAccessError GetWriteErrorInfo(WriteResult writeResult)
        {
            ParameterAccessError ret = new ParameterAccessError { Error = DataAccessError.Success, ErrorCode = string.Empty };
            if (writeResult != null)
            {
                if (writeResult.ErrorInfo != null)
                {
                    if (writeResult.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.InvalidAddress)
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.InvalidAddress;
                    }
                    else
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                    }
                }
            }
            else
            {
                ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                ret.ErrorCode = string.Empty;
            }

            return ret;
        }

        /// <summary>
        /// Returns the cached value of the first parameter with this ID, or null if none matches;
        /// it triggers no device access.
        /// </summary>
        private DataValue GetParameterValue(string id)
        {
            DataValue retValue = null;
            foreach (var item in Parameters)
            {
                if (item.ID == id)
                {
                    retValue = item.Value;
                    break;
                }
            }
            return retValue;
        }

        private ParameterAccessError GetParameterDataErrorInfo(string id)
        {
            ParameterAccessError errorInfo = null;
            foreach (var item in Parameters)
            {
                if (item.ID == id)
                {
                    errorInfo = item.ErrorInfo;
                    break;
                }
            }
            return errorInfo;
        }

        private void CreateParameterData(Dictionary<string, DataValue> values,
            ref List<ParameterData> saveDatas, ref Dictionary<string, string> symbolIds)
        {
            foreach (var item in values)
            {
                ParameterData data = null;
                string symbolId = string.Empty;
                if (CreateParameterData(item.Key, item.Value, out data, out symbolId))
                {
                    saveDatas.Add(data);
                    symbolIds.Add(item.Key, symbolId);
                }
            }
        }
        /// <summary>
        /// Always returns true, so every entry of values is saved.
        /// </summary>
        private bool CreateParameterData(string id, DataValue value, out ParameterData data, out string symbolId)
        {
            if (DataSetSymbolIdTable.ContainsKey(id))
            {
                symbolId = DataSetSymbolIdTable[id];
            }
            else
            {
                symbolId = id;
            }

            data = new ParameterData() { Parameter = new Parameter(symbolId, string.Empty), Value = value };
            return true;
        }

        /// <summary>
        /// Uses the same symbol lookup as CreateParameterData: the mapped symbol ID if the ID is
        /// listed, otherwise the ID itself.
        /// </summary>
        private void FindParameterSymbols(IList<string> ids, out Dictionary<string, string> symbolIds)
        {
            symbolIds = new Dictionary<string, string>();
            foreach (var item in ids)
            {
                if (DataSetSymbolIdTable.ContainsKey(item))
                {
                    symbolIds.Add(item, DataSetSymbolIdTable[item]);
                }
                else
                {
                    symbolIds.Add(item, item);
                }
            }
        }

        private ParameterAccessError GetSaveToDatasetErrorInfo(SaveDatasetResponseInfo responseInfo)
        {
            ParameterAccessError ret = new ParameterAccessError { Error = DataAccessError.Success, ErrorCode = string.Empty };
            if (responseInfo != null)
            {
                if (responseInfo.ErrorInfo != null)
                {
                    if (responseInfo.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.InvalidAddress)
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.InvalidAddress;
                    }
                    else
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Unlike the save mapping, this also records the error type's name in ErrorCode.
        /// </summary>
        private ParameterAccessError GetLoadToDatasetErrorInfo(LoadDatasetResponseInfo responseInfo)
        {
            ParameterAccessError ret = new ParameterAccessError { Error = DataAccessError.Success, ErrorCode = string.Empty };
            if (responseInfo != null)
            {
                if (responseInfo.ErrorInfo != null)
                {
                    if (responseInfo.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.InvalidAddress)
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.InvalidAddress;
                        ret.ErrorCode = responseInfo.ErrorInfo.ErrorType.ToString();
                    }
                    else
                    {
                        ret.Error = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.NotSupported;
                        ret.ErrorCode = responseInfo.ErrorInfo.ErrorType.ToString();
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the first response with that symbol ID, or null for a null or empty list or when
        /// nothing matches.
        /// </summary>
        private SaveDatasetResponseInfo FindSaveDatasetResponse(string symbolId, List<SaveDatasetResponseInfo> resps)
        {
            if (resps != null && resps.Count > 0)
            {
                return resps.Find(r => r.SymbolId == symbolId);
            }
            return null;
        }
        private LoadDatasetResponseInfo FindLoadDatasetResponse(string symbolId, List<LoadDatasetResponseInfo> resps)
        {
            if (resps != null && resps.Count > 0)
            {
                return resps.Find(r => r.SymbolId == symbolId);
            }
            return null;
        }

        #region Log

        /// <summary>
        /// Logging defaults to a DebugTraceLogger, and setting TraceLogger to null turns logging
        /// off.
        /// </summary>
        private TraceLogger traceLogger = new DebugTraceLogger();
        public TraceLogger TraceLogger { get => traceLogger; set => traceLogger = value; }

        /// <summary>
        /// Writes a header line and then one tab-indented line for each requested ID.
        /// </summary>
        protected virtual void ReadParametersLog(List<string> ids)
        {
            if (TraceLogger != null)
            {
                TraceLogger.Write("Start Read Parameters:");
                foreach (var item in ids)
                {
                    TraceLogger.Write(string.Format("\t\t{0}", item));
                }
            }
        }

        protected virtual void WriteParametersLog(List<KeyValuePair<string, string>> values)
        {
            if (TraceLogger != null)
            {
                TraceLogger.Write("Start Write Parameters:");
                foreach (var item in values)
                {
                    TraceLogger.Write(string.Format("\t\t{0}:{1}", item.Key, item.Value));
                }
            }
        }
        #endregion
    }
}
