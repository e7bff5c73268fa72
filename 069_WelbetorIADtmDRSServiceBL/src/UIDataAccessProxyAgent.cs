/*
 * Lets the UI send DRS request messages to the DTM function and get the answers back through a
 * callback. Each request is wrapped with a new Guid and sent with BeginSendMessages. The
 * completion callback then ends the send and unwraps the response messages. Progress reports are
 * ignored, and the UI callback runs on whatever thread invokes the completion callback.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.Dtm.DRS.Service.Datatypes.Messages;

namespace Welbetor.IA.Dtm.DRS.Service.BL
{
    /// <summary>
    /// UI Data Access Proxy Agent
    /// Provide proxy calls that the UI component calls the DTM device function. 
    /// </summary>
    public class UIDataAccessProxyAgent : IUIDataAccessAgent
    {
        private IYDtmFunction dtmFunction;

        public UIDataAccessProxyAgent(IYDtmFunction dtmFunction)
        {
            this.dtmFunction = dtmFunction;
        }

        public void ProcessMessage(List<AdvanceFunctionRequestMessage> requests, Action<List<AdvanceFunctionResponseMessage>> callback)
        {
            // A null request list is answered at once with a null result when a callback is given.
            if (requests == null && callback != null)
            {
                callback(null);
                return;
            }
            var requestMessages = new FdtList<DtmRequestMessage>();
            requests.ForEach(r => requestMessages.Add(new DRSServiceDtmRequestMessage(Guid.NewGuid(), r)));

            dtmFunction.BeginSendMessages(
                requestMessages,
                (progress, state) => { }, //do nothing
                (result) =>
                {
                    List<AdvanceFunctionResponseMessage> responses = new List<AdvanceFunctionResponseMessage>();
                    // Get responses; if ending the send throws, the callback gets null.
                    try
                    {
                        var responseMessages = dtmFunction.EndSendMessages(result);
                        foreach (var response in responseMessages)
                        {
                            // Responses of any other type are left out, so the list can be shorter
                            // than the request list.
                            DRSServiceDtmResponseMessage dtmResponse = response as DRSServiceDtmResponseMessage;
                            if (dtmResponse != null)
                            {
                                responses.Add(dtmResponse.ResponseMessage);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        responses = null;
                    }
                    // Receives either the unwrapped list or null.
                    callback(responses);
                },
                null);
        }
    }
}
