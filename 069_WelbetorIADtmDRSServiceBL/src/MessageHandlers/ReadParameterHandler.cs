/*
 * Performs one synchronous device read for a single service parameter through the function
 * adaptor's DeviceDataAccess, choosing the transaction by the type of the parameter's read
 * command. A SymbolReadCommand is sent as a read request. The Hart238, Hart232, Hart225 and module
 * commands are sent as a write request that carries the command's send data. Both paths then parse
 * the first response the same way. On success the parsed value is stored on the parameter, and any
 * device error is stored in its ErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Parameter = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    /// <summary>
    /// Handler to handle read parameter request message
    /// </summary>
    class ReadParameterHandler
    {
        /// <summary>
        /// Read parameter from device
        /// </summary>
        /// <param name="param">parameter to read</param>
        /// <param name="functionAdaptor">function adaptor</param>
        /// <returns>true if read succeed</returns>
        public bool ReadParameter(ServiceParameter param, IFunctionAdaptor functionAdaptor)
        {
            if (param.ReadCommand is SymbolReadCommand)
            {
                SymbolReadCommand readCommand = param.ReadCommand as SymbolReadCommand;
                List<ReadRequestInfo> requests = PrepareReadRequests(readCommand);
                // Begin is followed at once by End, so the call blocks until the device answers.
                IAsyncResult result = functionAdaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                IEnumerable<TransactionResponseInfo> transactionResponse = functionAdaptor.DeviceDataAccess.EndRead(result);
                // Exactly one request was built, so its ID is used to match the first response.
                return ParseReadResponseInfo(requests.FirstOrDefault().ID, transactionResponse.FirstOrDefault(), param, readCommand);
            }
            else if (param.ReadCommand is Hart238ReadCommand || param.ReadCommand is Hart232ReadCommand ||
                     param.ReadCommand is ModuleReadCommand || param.ReadCommand is Hart225ReadCommand)
            {
                var readCommand = param.ReadCommand;
                List<WriteRequestInfo> requests = PrepareWriteRequests(readCommand);
                IAsyncResult result = functionAdaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
                IEnumerable<TransactionResponseInfo> transactionResponse = functionAdaptor.DeviceDataAccess.EndWrite(result);
                return ParseReadCommandResponseInfo(requests.FirstOrDefault().ID, transactionResponse.FirstOrDefault(), param, readCommand);
            }
            // Any other command type fails without touching the parameter's Value or ErrorInfo.
            return false;
        }

        private List<WriteRequestInfo> PrepareWriteRequests(ReadCommand ReadCmd)
        {
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(ReadCmd.SymbolID, ""))
                {
                     // The command's own send data becomes the written value, addressed by the
                     // command's SymbolID.
                     Value = ReadCmd.GetSendData()
                }
            };
            return requests;
        }

        private bool ParseReadCommandResponseInfo(Guid id, TransactionResponseInfo responseInfo, ServiceParameter parameter, ReadCommand ReadCmd)
        {
            return ParseReadResponseInfo(id, responseInfo, parameter, ReadCmd);
        }

        private List<ReadRequestInfo> PrepareReadRequests(SymbolReadCommand readCommand)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>()
            { new ReadRequestInfo(Guid.NewGuid(), new Parameter(readCommand.SymbolID, ""), 0, DataAttributeType.Value)
                {
                    DataAttributeType = DataAttributeType.Value
                }
            };
            return requests;
        }

        private bool ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, ServiceParameter parameter, ReadCommand readCommand)
        {
            // ErrorInfo is overwritten on every parse, so an error from an earlier read is cleared
            // when the new response has none.
            parameter.ErrorInfo = responseInfo == null ? null : responseInfo.ErrorInfo;
            if (responseInfo != null && responseInfo.ErrorInfo == null)
            {
                ReadResponseInfo readResponseInfo = responseInfo as ReadResponseInfo;
                // The response must be a ReadResponseInfo for the same request ID and symbol, and
                // this holds for the write path too; otherwise the result is false and ErrorInfo
                // stays null.
                if (readResponseInfo != null
                    && readResponseInfo.ID == id
                    && readResponseInfo.Parameter.ID == readCommand.SymbolID)
                {
                    parameter.Value = readCommand.ParseResponseData(readResponseInfo.DataValue);
                    // Success means the command parsed the data into a non-null value.
                    return parameter.Value != null;
                }
            }
            return false;
        }
    }
}
