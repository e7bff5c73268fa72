using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.DRS.Datatypes.Utility
{
    /// <summary>
    /// This is the UIDataAccessAgentUtility class.
    /// </summary>
    public static class UIDataAccessAgentUtility
    {
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <typeparam name="RequestMessage">The type of the request message.</typeparam>
        /// <typeparam name="ResponseMessage">The type of the response message.</typeparam>
        /// <param name="uiDataAccessAgent">The UI data access agent.</param>
        /// <param name="req">The req.</param>
        /// <param name="callback">The callback.</param>
        public static void ProcessMessage<RequestMessage, ResponseMessage>(this IUIDataAccessAgent uiDataAccessAgent, RequestMessage req, Action<ResponseMessage> callback)
            where RequestMessage : AdvanceFunctionRequestMessage
            where ResponseMessage : AdvanceFunctionResponseMessage
        {
            // The request is sent as a one-element list, so only the first response in the
            // returned list is used; later entries are ignored.
            uiDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { req }, (responseMessage) =>
            {
                // The callback gets default(ResponseMessage), which is null, when the agent
                // returns no list or when the first response is of a different type.
                ResponseMessage resp = default(ResponseMessage);
                if (responseMessage != null)
                {
                    // An empty but non-null list makes this index throw inside the agent's
                    // callback.
                    resp = responseMessage[0] as ResponseMessage;
                }
                // A null callback is allowed; the message is still sent and the response is
                // dropped.
                if (callback != null)
                {
                    callback(resp);
                }
            }
            );
        }
    }
}
