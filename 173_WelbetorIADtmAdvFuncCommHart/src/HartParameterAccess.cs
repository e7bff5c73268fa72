using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.AdvFunc.Comm.Hart
{
    /// <summary>
    /// Hart parameter access  类
    /// </summary>
    public partial class HartParameterAccess : IParameterAccess
    {
        /// <summary>
        /// get or set read commands
        /// </summary>
        public Dictionary<string,ReadCommand> ReadCommands { get; set; }

        /// <summary>
        /// get or set write commands
        /// </summary>
        public Dictionary<string, WriteCommand> WriteCommands { get; set; }
        /// <summary>
        /// 流程功能适配器
        /// </summary>
        public IFunctionAdaptor FunctionAdaptor { get; set; }
        /// <summary>
        /// contructor 
        /// </summary>
        /// <param name="functionAdaptor">流程化功能适配器</param>
        public HartParameterAccess(IFunctionAdaptor functionAdaptor)
        {
            // The parameterless constructor leaves FunctionAdaptor null. It must be assigned
            // before Read or Write, because both use its DeviceDataAccess.
            FunctionAdaptor = functionAdaptor;
        }
        /// <summary>
        /// constructor
        /// </summary>
        public HartParameterAccess()
        {
        }

        /// <summary>
        /// override read
        /// </summary>
        /// <param name="id">command id</param>
        /// <returns>read result result.value as System.object</returns>
        public ReadResult Read(string id)
        {
            // Returns null for an unknown id. ReadCommands must be assigned before use, because
            // neither constructor sets it.
            if (!ReadCommands.Keys.Contains(id))
            {
                return null;
            }
            return Read(ReadCommands[id]);
        }
        /// <summary>
        /// override read
        /// </summary>
        /// <param name="readCmd">read command instance</param>
        /// <returns>read result,result.value is command instance</returns>
        public ReadResult Read(ReadCommand readCmd)
        {
            if (readCmd is SymbolReadCommand)
            {
               SymbolReadCommand cmd=readCmd as SymbolReadCommand;
               var readRequests = this.PrepareReadRequests(cmd);
               var beginIAsyncReslut = FunctionAdaptor.DeviceDataAccess.BeginRead(readRequests, null, null, null);
               var responsesInfos = FunctionAdaptor.DeviceDataAccess.EndRead(beginIAsyncReslut);
               // Only the first request and the first response are paired, because each call
               // builds a single-request list. The request Guid is carried over so the response
               // can be checked against it.
               return this.ParseReadResponseInfo(readRequests.FirstOrDefault().ID,responsesInfos.FirstOrDefault() , cmd);
            }
            else if (readCmd is HartReadCommand)
            {
                // Protocol read commands travel as a write: the command's send data is written to
                // its symbol, and the answer comes back as a read response. This parallels the
                // write path for HartWriteCommand.
                var readRequests = this.PrepareWriteRequests(readCmd as HartReadCommand);
                var beginIAsyncReslut = FunctionAdaptor.DeviceDataAccess.BeginWrite(readRequests, null, null, null);
                var responsesInfos = FunctionAdaptor.DeviceDataAccess.EndWrite(beginIAsyncReslut);
                return this.ParseReadResponseInfo(readRequests.FirstOrDefault().ID, responsesInfos.FirstOrDefault(), readCmd);
            }
            // Commands that are neither symbol nor protocol reads give null, the same result as an
            // unknown id.
            return null;
        }

        /// <summary>
        /// prepare read requests
        /// </summary>
        /// <param name="readCommand">read command</param>
        /// <returns>requests</returns>
        private List<ReadRequestInfo> PrepareReadRequests(SymbolReadCommand readCommand)
        {
            //prepare requests
            var requests = new List<ReadRequestInfo>() { new ReadRequestInfo(Guid.NewGuid(), new Parameter(readCommand.SymbolID, ""), 0, DataAttributeType.ParameterAttribute)
            { DataAttributeType=DataAttributeType.ParameterAttribute} };
            return requests;
        }
         /// <summary>
        /// parse read response
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="responseInfo">响应信息</param>
        /// <param name="readCommand">read command instance ,update the data value from response data value</param>
        /// <returns>read response base</returns>
        private ReadResult ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, ReadCommand readCommand)
        {
            //read results
            var result = new ReadResult()
            {
                ErrorInfo = (responseInfo != null) ? responseInfo.ErrorInfo : null,
                Value = null
            };
            // A null response gives a result with no value and no error.
            if (responseInfo != null && responseInfo.ErrorInfo == null)
            {
                var readResponse = responseInfo as ReadResponseInfo;
                // All three checks must pass before the value is parsed and the read succeeds: the
                // response is a read response, its ID equals the request's Guid, and its parameter
                // is the requested symbol. If any fails, Value stays null and IsSucceed false while
                // ErrorInfo stays null.
                if (readResponse != null && readResponse.ID == id && readResponse.Parameter.ID == readCommand.SymbolID)
                {
                    //redCommand update value
                    result.Value = readCommand.ParseResponseData(readResponse.DataValue);
                    result.IsSucceed = true;
                }
                PrintReadResponseDetail(readResponse);
            }
            return result;
        }

        /// <summary>
        /// prepare write requests
        /// </summary>
        /// <param name="readCmd">read command</param>
        /// <returns>write request</returns>
        private List<WriteRequestInfo> PrepareWriteRequests(HartReadCommand readCmd)
        {
            // Each request gets a fresh Guid, which its response must echo back to be accepted.
            WriteRequestInfo request = new WriteRequestInfo(Guid.NewGuid(), new Parameter(readCmd.SymbolID, ""));
            request.Value = readCmd.GetSendData();
            PrintWriteRequestDetail(request);
            //prepare requests
            return new List<WriteRequestInfo>() { request };
        }
        /// <summary>
        /// print write response detail
        /// </summary>
        /// <param name="response">response</param>
        private void PrintWriteResponseDetail(WriteResponseInfo response)
        {
        }

        #region write
        /// <summary>
        /// override interface 
        /// </summary>
        /// <param name="id">command id</param>
        /// <param name="value">data value</param>
        /// <returns>write result</returns>
        public WriteResult Write(string id, DataValue value)
        {
            if (!WriteCommands.Keys.Contains(id))
            {
                // An unknown id gives a failed result with no ErrorInfo, unlike Read, which
                // returns null.
                return new WriteResult { IsSucceed = false };
            }
            return Write(WriteCommands[id], value);
        }
        /// <summary>
        /// override write interface 
        /// </summary>
        /// <param name="writeCmd">write command</param>
        /// <returns>write result</returns>
        public WriteResult Write(WriteCommand writeCmd, DataValue value)
        {
            if (writeCmd is SymbolWriteCommand)
            {
                var cmd=writeCmd as SymbolWriteCommand;
                // The value must be set on the command before the requests are built, because
                // PrepareWriteRequests takes the payload from GetSendData.
                cmd.SetValue(value);
               var writeRequsest = this.PrepareWriteRequests(cmd);
               var beginIAsyncReslut = FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequsest, null, null, null);
               var responsesInfos= FunctionAdaptor.DeviceDataAccess.EndWrite(beginIAsyncReslut);
               return this.ParseWriteResponseInfo(writeRequsest.FirstOrDefault().ID, responsesInfos.FirstOrDefault(), cmd);
            }
            else if (writeCmd is HartWriteCommand)
            {
                var cmd = writeCmd as HartWriteCommand;
                cmd.SetValue(value);
                var writeRequsest = PrepareWriteRequests(cmd);
                var beginIAsyncReslut = FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequsest, null, null, null);
                var responsesInfos = FunctionAdaptor.DeviceDataAccess.EndWrite(beginIAsyncReslut);
                // The request is sent as a write, but the matching parser takes the response as a
                // ReadResponseInfo and lets the command judge the returned data. A response of any
                // other type leaves IsSucceed false.
                return this.ParseReadResponseInfo(writeRequsest.FirstOrDefault().ID, responsesInfos.FirstOrDefault(),cmd);
            }
            // Commands that are neither symbol nor protocol writes fail with no ErrorInfo.
            return new WriteResult { IsSucceed = false };
        }
        /// <summary>
        /// prepare write requests
        /// </summary>
        /// <param name="writeCmd">write command</param>
        /// <returns>write request</returns>
        private List<WriteRequestInfo> PrepareWriteRequests(WriteCommand writeCmd)
        {
            WriteRequestInfo request = new WriteRequestInfo(Guid.NewGuid(), new Parameter(writeCmd.SymbolID, ""));
            request.Value = writeCmd.GetSendData();
            PrintWriteRequestDetail(request);
            //prepare requests
            return new List<WriteRequestInfo>() { request };
        }
        /// <summary>
        /// parse write response
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="responseInfo">响应信息</param>
        /// <param name="writeCmd">write command</param>
        /// <returns>write response base</returns>
        private WriteResult ParseWriteResponseInfo(Guid id, TransactionResponseInfo responseInfo, WriteCommand writeCmd)
        {
            //write results
            var result = new WriteResult()
            {
                ErrorInfo = (responseInfo != null) ? responseInfo.ErrorInfo : null,
                IsSucceed = false,
            };
            if (responseInfo != null && responseInfo.ErrorInfo == null)
            {
                var response = responseInfo as WriteResponseInfo;
                if (response != null && response.ID == id && response.Parameter.ID == writeCmd.SymbolID)
                {
                    // ErrorInfo was already checked as null on the outer response, so success here
                    // depends on the Guid and symbol matching the request.
                    result.IsSucceed = response.ErrorInfo == null;
                }
                PrintWriteResponseDetail(response);
            }
            return result;
        }
        /// <summary>
        /// parse read response
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="responseInfo">响应信息</param>
        /// <param name="writeCommand">write command instance ,update the data value from response data value</param>
        /// <returns>write response base</returns>
        private WriteResult ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, HartWriteCommand writeCommand)
        {
            //write results
            var result = new WriteResult()
            {
                ErrorInfo = (responseInfo != null) ? responseInfo.ErrorInfo : null,
                IsSucceed = false
            };
            if (responseInfo != null && responseInfo.ErrorInfo == null)
            {
                var response = responseInfo as ReadResponseInfo;
                if (response != null && response.ID == id && response.Parameter.ID == writeCommand.SymbolID)
                {
                    // The command decides success from the returned data, so a well-formed reply
                    // can still report failure.
                    result.IsSucceed = writeCommand.ParseResponseData(response.DataValue);
                }
                PrintReadResponseDetail(response);
            }
            return result;
        }
        #endregion

    }
}
