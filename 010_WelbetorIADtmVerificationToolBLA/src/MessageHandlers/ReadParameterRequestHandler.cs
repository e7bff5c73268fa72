/*
 * Answers a read-parameter request by having the shared HartVerificationToolDtmFunction read the
 * given ids, then collecting each id's data into the response. ProcessDtmMessage checks the
 * message type and that the id list is non-empty before calling ReadParameters. ReadParameters
 * adds data only after the combined read reports success; otherwise it attaches the first
 * available per-id error info. Any exception is swallowed and becomes a failure response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class ReadParameterRequestHandler : VerificationToolRequestHandler
    {
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public ReadParameterRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            this.VerificationToolDtmFunction = verificationToolDtmFunction;
        }
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // 对应Device Type，从Device Type读取数据的请求类
            ReadParameterRequestMessage deviceRequestMessage = (requestMessage as ReadParameterRequestMessage);
            // A null here means the message was not a read request, so null is returned instead of
            // a response.
            if (deviceRequestMessage != null)
            {
                try
                {
                    // Null or empty id lists never reach the read and yield a failure response.
                    if (deviceRequestMessage.Parameters != null && deviceRequestMessage.Parameters.Count() > 0)
                    {
                        return this.ReadParameters(deviceRequestMessage.Parameters);
                    }
                }
                catch
                { }


                // Failure response for empty input or a caught exception; it has neither parameter
                // data nor error info.
                return new ReadParameterResponseMessage() { IsSucceed = false };
            }

            return null;
        }

        private AdvanceFunctionResponseMessage ReadParameters(List<string> ids)
        {

            // The empty ParameterDatas list keeps the collection non-null even when the read
            // fails.
            ReadParameterResponseMessage readResponseMessage = new ReadParameterResponseMessage() { IsSucceed = false, ParameterDatas = new List<VerificationToolParameter>() };
            // One call reads every id; the per-id values are fetched only after it succeeds.
            if (VerificationToolDtmFunction.ReadParameter(ids))
            {
                // Response entries follow the order of the requested ids, one entry per id.
                foreach (string id in ids)
                {
                    VerificationToolParameter data = VerificationToolDtmFunction.GetParameterData(id);
                    readResponseMessage.ParameterDatas.Add(data);
                }
                readResponseMessage.IsSucceed = true;
            }
            else
            {
                readResponseMessage.IsSucceed = false;

                // Stops at the first id with error info; later errors are dropped, and ErrorInfo
                // stays unset if none exist.
                foreach (string id in ids)
                {
                    DataAccessErrorInfo errorInfo = VerificationToolDtmFunction.GetParameterDataErrorInfo(id);
                    if (errorInfo != null)
                    {
                        readResponseMessage.ErrorInfo = errorInfo;
                        break;
                    }
                }
            }

           


            return readResponseMessage;
        }
    }
}
