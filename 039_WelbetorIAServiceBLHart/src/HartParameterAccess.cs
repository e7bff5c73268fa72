/*
 * Reads device parameters through a DTM function adaptor, driven by command objects. Read(string)
 * looks a command up in ReadCommands and passes it to Read(ReadCommand), which acts only while the
 * DTM reports Online. A SymbolReadCommand becomes one read request, and a HartReadCommand becomes
 * one write request carrying its send data. Both wait for the device's answer, match the first
 * response against the request's Guid and symbol, and hand its value to the command's
 * ParseResponseData. Writing values is not supported.
 */
using Fdt.Dtm.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Service.Datatypes;

namespace Welbetor.IA.Service.BL.Hart
{
    /// <summary>
    /// Base for read commands: GetSendData supplies the payload sent for HART commands, and
    /// ParseResponseData turns the returned device value into the result.
    /// </summary>
    public abstract class ReadCommand
    {
        public string SymbolID { get; set; }

        public ReadCommand(string symbolId)
        {
            SymbolID = symbolId;
        }

        public ReadCommand()
        {

        }

        public abstract DataValue GetSendData();

        public abstract DataValue ParseResponseData(DataValue value);
        public virtual int GetByteSize()
        {
            // -1 by default, for commands that report no size.
            return -1;
        }
    }

    public class SymbolReadCommand : ReadCommand
    {
        #region Public Methods
        public SymbolReadCommand(string symbolId) : base(symbolId)
        {
        }

        public override DataValue GetSendData()
        {
            // Symbol reads send no payload; the symbol path in HartParameterAccess.Read builds a
            // read request and never calls this.
            return null;
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            // Passes the device value through unchanged, so null stays null.
            DataValue result = null;
            if (value != null)
            {
                result = value;
            }
            return result;
        }
        #endregion
    }

    public class HartParameterAccess : IParameterAccess
    {
        #region Static data item
        private DataAccessErrorInfo lastedErrorInfo;
        #endregion

        #region data items
        /// <summary>
        /// Maps ids used by Read(string) to commands; it must be set first, since the parameterless
        /// constructor leaves it null.
        /// </summary>
        public Dictionary<string, ReadCommand> ReadCommands { get; set; }
        public IFunctionAdaptor FunctionAdaptor { get; set; }
        #endregion

        #region Member methods

        public HartParameterAccess(IFunctionAdaptor functionAdaptor, Dictionary<string, ReadCommand> readCommands)
        {
            this.FunctionAdaptor = functionAdaptor;
            this.ReadCommands = readCommands;
        }
        #endregion

        #region Public methods

        public DataAccessErrorInfo GetErrorInfo()
        {
            return lastedErrorInfo;
        }

        public HartParameterAccess()
        {

        }

        public ReadResult Read(string id)
        {
            // An unknown id gives null, the same as an offline result.
            if (!ReadCommands.Keys.Contains(id))
            {
                return null;
            }
            return Read(ReadCommands[id]);
        }

        public ReadResult Read(ReadCommand readCmd)
        {
            ReadResult result = null;

            if (IsDtmOnline() == true)
            {
                if (readCmd is SymbolReadCommand)
                {
                    SymbolReadCommand source = readCmd as SymbolReadCommand;

                    var reqs = this.PrepareReadRequests(source);
                    // EndRead is called right after BeginRead with no callback, so the call blocks
                    // until the device answers.
                    var asyncResult = FunctionAdaptor.DeviceDataAccess.BeginRead(reqs, null, null, null);
                    var responseInfo = FunctionAdaptor.DeviceDataAccess.EndRead(asyncResult);
                    // Exactly one request is built, so only the first request and the first
                    // response matter.
                    result = ParseReadResponseInfo(reqs.FirstOrDefault().ID, responseInfo.FirstOrDefault(), source);
                }
                else if (readCmd is HartReadCommand)
                {
                    // HART commands go out as write requests whose value is GetSendData(), but the
                    // reply is parsed as a read, so Value is filled only if the reply is a
                    // ReadResponseInfo.
                    var reqs = PrepareWriteRequests(readCmd);
                    var asyncResult = FunctionAdaptor.DeviceDataAccess.BeginWrite(reqs, null, null, null);
                    var responseInfo = FunctionAdaptor.DeviceDataAccess.EndWrite(asyncResult);
                    result = ParseReadCommandResponseInfo(reqs.FirstOrDefault().ID, responseInfo.FirstOrDefault(), readCmd);
                }
            }
            // If the DTM went offline during the transaction, any result is dropped; a command of
            // neither subclass also ends here with null.
            if (IsDtmOnline() == false)
            {
                result = null;
            }
            return result;
        }
        #endregion

        private bool IsDtmOnline()
        {
            if (this.FunctionAdaptor != null && this.FunctionAdaptor.DtmOnlineState != null)
            {
                IDtmOnlineState2 iDtmOnlineState2 = this.FunctionAdaptor.DtmOnlineState as IDtmOnlineState2;
                // Online only when the state object supports IDtmOnlineState2 and reports Online.
                if (iDtmOnlineState2 != null && iDtmOnlineState2.OnlineState == DtmOnlineState.Online)
                {
                    return true;
                }
            }

            return false;
        }

        #region Private methods

        #region Read commands
        private List<ReadRequestInfo> PrepareReadRequests(SymbolReadCommand readCommand)
        {

            List<ReadRequestInfo> reqs = new List<ReadRequestInfo>();

            // A fresh Guid lets ParseReadResponseInfo match the response to this request.
            reqs.Add(new ReadRequestInfo(Guid.NewGuid(), new Parameter(readCommand.SymbolID), 0, DataAttributeType.Value) { DataAttributeType = DataAttributeType.Value });

            return reqs;
        }

        private ReadResult ParseReadResponseInfo(Guid id, TransactionResponseInfo responseInfo, ReadCommand readCommand)
        {
            // The error is kept even on failure, and Value stays null unless every check below
            // passes.
            ReadResult result = new ReadResult() { Value = null, ErrorInfo = responseInfo?.ErrorInfo };
            if (responseInfo != null && responseInfo.ErrorInfo == null)
            {
                ReadResponseInfo readResponse = responseInfo as ReadResponseInfo;

                // A response for another request or symbol yields a result with null Value and no
                // error.
                if (readResponse != null && readResponse.ID == id &&
                    readResponse.Parameter.ID == readCommand.SymbolID)
                {
                    result.Value = readCommand.ParseResponseData(readResponse.DataValue);
                }
            }
            return result;
        }
        #endregion
        #region Write commands

        private List<WriteRequestInfo> PrepareWriteRequests(ReadCommand ReadCmd)
        {
            List<WriteRequestInfo> reqs = new List<WriteRequestInfo>();
            reqs.Add(new WriteRequestInfo(Guid.NewGuid(), new Parameter(ReadCmd.SymbolID))
            {
                Value = ReadCmd.GetSendData()
            });
            return reqs;
        }

        private ReadResult ParseReadCommandResponseInfo(Guid id, TransactionResponseInfo responseInfo, ReadCommand readCmd)
        {
            return this.ParseReadResponseInfo(id, responseInfo, readCmd);
        }
        #endregion
        public WriteResult Write(string id, DataValue value)
        {
            // Every call throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
