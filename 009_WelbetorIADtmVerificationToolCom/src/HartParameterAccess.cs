using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.Dtm.VerificationTool.Common.Hart {
    /// <summary>
    /// Implements of Parameter Access Special for HART Protocol
    /// </summary>
    public class HartParameterAccess : IParameterAccess
    {
        /// <summary>
        /// Read Commands
        /// </summary>
        public Dictionary<string, ReadCommand> ReadCommands { get; set; }

        /// <summary>
        /// Write Commands
        /// </summary>
        public Dictionary<string, WriteCommand> WriteCommands { get; set; }

        /// <summary>
        /// FDT Function Adaptor
        /// </summary>
        public IFunctionAdaptor FunctionAdaptor { get; set; }

        public HartParameterAccess(IFunctionAdaptor functionAdaptor)
        {
            this.FunctionAdaptor = functionAdaptor;
        }

        public HartParameterAccess() { }

        /// <summary>
        /// Read a parameter 
        /// </summary>
        /// <param name="id">Param ID</param>
        /// <returns>Param Value</returns>
        public ReadResult Read(string id)
        {
            // Throws if ReadCommands was never assigned; an unknown identifier returns null rather
            // than a failed result.
            if (!ReadCommands.Keys.Contains(id))
            {
                return null;
            }
            return this.Read(ReadCommands[id]);
        }

        /// <summary>
        /// Read a Parameter
        /// </summary>
        /// <param name="readCmd">Param Read Command</param>
        /// <returns>Read Result</returns>
        public ReadResult Read(ReadCommand readCmd)
        {
            // Symbol reads use a plain read request; HART read commands go out as a write request
            // carrying the command's send data.
            if(readCmd is SymbolReadCommand)
            {
                SymbolReadCommand readCommand = readCmd as SymbolReadCommand;
                List<ReadRequestInfo> readRequestInfos = PrepareReadRequests(readCommand);
                // BeginRead is followed at once by EndRead, so this call blocks until the device
                // answers.
                IAsyncResult asyncResult = this.FunctionAdaptor.DeviceDataAccess.BeginRead(readRequestInfos, null, null, null);
                IEnumerable<TransactionResponseInfo> transResponseList = this.FunctionAdaptor.DeviceDataAccess.EndRead(asyncResult);
                // Only one request is sent, so only the first response is examined; an empty
                // response list yields a null response and a result with no value.
                TransactionResponseInfo transResponse = transResponseList.FirstOrDefault();
                TransactionRequestInfo transReq = readRequestInfos.FirstOrDefault();

                // The request ID is passed along so a reply to some other request is not taken as
                // this one's value.
                return ParseReadResponseInfo(transReq.ID, transResponse, readCommand);

            }
            else if (readCmd is HartReadCommand)
            {
                List<WriteRequestInfo> writeRequestInfos = PrepareWriteRequests(readCmd as HartReadCommand);
                IAsyncResult asyncResult = this.FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                IEnumerable<TransactionResponseInfo> transResponseList = this.FunctionAdaptor.DeviceDataAccess.EndWrite(asyncResult);
                TransactionResponseInfo transResponse = transResponseList.FirstOrDefault();
                TransactionRequestInfo transReq = writeRequestInfos.FirstOrDefault();

                return ParseReadResponseInfo(transReq.ID, transResponse, readCmd);
            }
            // Command types other than the two handled here give null, like an unknown identifier.
            return null;
        }

        /// <summary>
        /// Prepare request data for Symbol Read Command
        /// </summary>
        /// <param name="readCommand">Command</param>
        /// <returns>Request Data</returns>
        private List<ReadRequestInfo> PrepareReadRequests(SymbolReadCommand readCommand)
        {
            List<ReadRequestInfo> readRequestInfos = new List<ReadRequestInfo>()
            {
                new ReadRequestInfo(Guid.NewGuid(), new Parameter(readCommand.SymbolID, ""), 0, DataAttributeType.Value)
                {
                    // Repeats the attribute type given to the constructor.
                    DataAttributeType = DataAttributeType.Value
                }
            };
            return readRequestInfos;
        }

        /// <summary>
        /// Parse the DTM responses for Symbol Read Command
        /// </summary>
        /// <param name="id">Request Id</param>
        /// <param name="responseInfo">Responses</param>
        /// <param name="readCommand">Symbol Read Command</param>
        /// <returns>Parsed Result</returns>
        private ReadResult ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, ReadCommand readCommand)
        {
            ReadResult result = new ReadResult()
            {
                Value = null,
                ErrorInfo = responseInfo != null ? responseInfo.ErrorInfo : null
            };

            // A transport error leaves Value null and returns the error; a reply without error but
            // with a mismatched ID or parameter also leaves Value null with no error.
            if (null != responseInfo && null == responseInfo.ErrorInfo)
            {
                ReadResponseInfo readResponse = responseInfo as ReadResponseInfo;
                // The reply must match both the request GUID and the command's symbol before it is
                // parsed.
                if (null != readResponse && readResponse.ID == id && readResponse.Parameter.ID == readCommand.SymbolID)
                {
                    result.Value = readCommand.ParseResponseData(readResponse.DataValue);
                    result.IsSucceed = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Prepare request data for HART Read Command
        /// </summary>
        /// <param name="readCmd">Command</param>
        /// <returns>Request Data</returns>
        private List<WriteRequestInfo> PrepareWriteRequests(HartReadCommand readCmd)
        {
            List<WriteRequestInfo> writeRequestInfos = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(readCmd.SymbolID, ""))
                {
                    Value = readCmd.GetSendData()
                }
            };
            return writeRequestInfos;
        }

        /// <summary>
        /// Method: Write
        /// Discription: to write the HartWriteCommand value to the Hart Device paramer
        /// </summary>
        /// <param name="id">SymbolID to identify the HartWriteCommand from dictionary list "WriteCommands"</param>
        ///<param name="value">The writing value </param>
        ///<return>Return the WriteResult Object with members:IsSusscess(Bool), ErrorInfo(Abdxdtmerror)</retrun>
        public WriteResult Write(string id, DataValue value)
        {
            // Throws if WriteCommands was never assigned; an unknown identifier gives a failed
            // result with no error info.
            if (!WriteCommands.Keys.Contains(id))
            {
                return new WriteResult(){IsSucceed = false};
            }
            else
            {
                return Write(WriteCommands[id], value);
            }
        }


        /// <summary>
        /// Method: Write
        /// Discription: to write the SymbolWriteCommand value to the Hart Device paramer
        /// </summary>
        /// <param name="writeCmd">The write command to execute</param>
        /// <param name="value">The writing value </param>
        ///<return>Return the WriteResult Object with members:IsSusscess(Bool), ErrorInfo(Abdxdtmerror)</retrun>        
        public WriteResult Write(WriteCommand writeCmd, DataValue value)
        {
            
            if (writeCmd is SymbolWriteCommand)
            {
                SymbolWriteCommand writeCommand = writeCmd as SymbolWriteCommand;
                // SetValue ignores null, so the command's earlier value is sent again when value
                // is null.
                writeCommand.SetValue(value);
                List<WriteRequestInfo> writeRequestInfos = PrepareWriteRequests(writeCommand);
                IAsyncResult asyncResult = this.FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                IEnumerable<TransactionResponseInfo> transResponseList = this.FunctionAdaptor.DeviceDataAccess.EndWrite(asyncResult);
                TransactionResponseInfo transResponse = transResponseList.FirstOrDefault();
                TransactionRequestInfo transReq = writeRequestInfos.FirstOrDefault();

                // Symbol writes are judged by a write response; success needs a matching ID and
                // symbol and no error.
                return ParseWriteResponseInfo(transReq.ID, transResponse, writeCommand);
            }
            else if (writeCmd is HartWriteCommand)
            {
                HartWriteCommand writeCommand = writeCmd as HartWriteCommand;
                // The value is stored on the command before the request is built, because the
                // request takes its data from GetSendData.
                writeCommand.SetValue(value);
                List<WriteRequestInfo> writeRequestInfos = PrepareWriteRequests(writeCommand);
                IAsyncResult asyncResult = this.FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                IEnumerable<TransactionResponseInfo> transResponseList = this.FunctionAdaptor.DeviceDataAccess.EndWrite(asyncResult);
                TransactionResponseInfo transResponse = transResponseList.FirstOrDefault();
                TransactionRequestInfo transReq = writeRequestInfos.FirstOrDefault();

                // HART writes expect a read-style reply; the command's own parser decides success
                // from the returned data.
                return ParseReadResponseInfo(transReq.ID, transResponse, writeCommand);
            }
            // Unknown command kinds fail without error info.
            return new WriteResult(){ IsSucceed = false };                      
        }


        /// <summary>
        /// Prepare request data for Write Command
        /// </summary>
        /// <param name="writeCmd">Command</param>
        /// <returns>Request Data</returns>
        private List<WriteRequestInfo> PrepareWriteRequests(WriteCommand writeCmd)
        {
            // Builds a single request with a new GUID per call, so each write is matched only
            // against its own reply.
            List<WriteRequestInfo> writeRequestInfos = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(writeCmd.SymbolID, ""))
                {
                    Value = writeCmd.GetSendData()
                }
            };
            return writeRequestInfos;
        }

        /// <summary>
        /// Parse the DTM responses for Symbol Write Command to the method WriteResult
        /// </summary>
        /// <param name="id">Request Id</param>
        /// <param name="responseInfo">Responses</param>
        /// <param name="writeCmd">Symbol Write Command</param>
        /// <returns>WriteResult</returns>
        private WriteResult ParseWriteResponseInfo(Guid id, TransactionResponseInfo responseInfo, WriteCommand writeCmd)
        {
            WriteResult result = new WriteResult()
            {
                IsSucceed = false,
                ErrorInfo = responseInfo != null ? responseInfo.ErrorInfo : null
            };

            // Any transport-level error returns a failed result carrying that error.
            if (null != responseInfo && null == responseInfo.ErrorInfo)
            {
                WriteResponseInfo writeResponse = responseInfo as WriteResponseInfo;
                if (null != writeResponse && writeResponse.ID == id && writeResponse.Parameter.ID == writeCmd.SymbolID)
                {
                    // Success also requires the matching write response itself to have no error.
                    result.IsSucceed = (null == writeResponse.ErrorInfo) ? true : false;

                }
            }
            return result;
       
        }

        /// <summary>
        /// Parse the DTM responses for Hart Write Command to the method WriteResult
        /// </summary>
        /// <param name="id">Request Id</param>
        /// <param name="responseInfo">Responses</param>
        /// <param name="writeCommand">Hart Write Command</param>
        /// <returns>WriteResult</returns>
        private WriteResult ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, HartWriteCommand writeCommand)
        {
            WriteResult result = new WriteResult()
            {
                IsSucceed = false,
                ErrorInfo = responseInfo != null ? responseInfo.ErrorInfo : null
            };

            // Only a ReadResponseInfo is accepted here; a write-style reply leaves the result
            // failed with no error info.
            if (null != responseInfo && null == responseInfo.ErrorInfo)
            {
                ReadResponseInfo readResponse = responseInfo as ReadResponseInfo;
                if (null != readResponse && readResponse.ID == id && readResponse.Parameter.ID == writeCommand.SymbolID)
                {
                    // The command interprets the device's returned data to decide whether the
                    // write took effect.
                    result.IsSucceed = writeCommand.ParseResponseData(readResponse.DataValue);
                }
            }

            return result;
        }

        
    }
   
   
}
