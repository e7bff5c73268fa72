/*
 * Asks the Dtm, through a data-access agent, whether it is online and passes the answer to a
 * caller's callback.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.Datatypes.Utility;

namespace Welbetor.IA.DRS.UI.Model
{
    class UpdateDtmOnlineState
    {
        public void GetOnlineState(IUIDataAccessAgent agent, Action<bool, string> onGotten)
        {
            UIDataAccessAgentUtility.ProcessMessage(agent, new GetDtmOnlineStateRequestMessage(),
                (GetDtmOnlineStateResponseMessage responseMessage) =>
                {
                    // A null response is treated as offline. The callback's string argument is
                    // always null here.
                    bool isOnline = responseMessage != null && responseMessage.DtmIsOnline;
                    onGotten(isOnline, null);
                });
        }
    }
}
