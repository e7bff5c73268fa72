/*
 * Takes CheckAlarmStatusRequestMessage requests off the handler chain and answers each with a
 * fixed response built with false, without reading the device; other messages go to the successor,
 * or yield null when there is none.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class CheckAlarmStatusRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckAlarmStatusResponseMessage resultMessage = null;

            CheckAlarmStatusRequestMessage message = requestMessage as CheckAlarmStatusRequestMessage;
            if (null == message)
            {
                if (null != this.Successor)
                {
                    //can not handle this request message then pass this request message to next handler
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                try
                {
                    if (null != message)
                    {
                        // Nothing is read or computed here, so every matching request gets the
                        // same response.
                        resultMessage = new CheckAlarmStatusResponseMessage(false, null);
                    }
                }
                catch (Exception e)
                {
                    LoggerUtility.Log(e.Message, e.StackTrace);
                }
            }
            return resultMessage;
        }
    }
}
