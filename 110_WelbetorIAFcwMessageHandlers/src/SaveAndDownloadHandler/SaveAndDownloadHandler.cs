/*
 * Handles a save-and-download request by sending the current offline parameters to the external
 * handler as a save-to-dataset request, and confirms once a reply comes back; other requests pass
 * to the successor.
 */
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.SaveAndDownloadHandler
{
    public class SaveAndDownloadHandler : FcwMessageHandler.RequestHandler
    {
        public SaveAndDownloadHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) 
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            var request = requestMessage as SaveAndDownloadRequestMessage;
            // Both stay null unless a save round trip completes, and null is then what the method
            // returns.
            SaveAndDownloadResponseMessage responseMessage = null;
            FcwResponseMessage saveMessageResponse = null;
            if (request == null)
            {
                return Successor == null ? null : Successor.ProcessDtmMessage(requestMessage);
            }
            // If the result is not a List of Parameter, the as cast yields null; an empty list is
            // treated the same way, so nothing is sent and the method returns null.
            var offlineParams = FcwCalculations.GetOfflineParameters(false) as List<Calculations.Datatypes.Parameter.Parameter>;
            if (offlineParams != null && offlineParams.Count > 0)
            {
                var saveMessageRequest = new SaveDataToDatasetRequestMessage(offlineParams);
                var asyncSaveMessageResult = FcwExternalMessageHandler.BeginSendMessage(saveMessageRequest, null, null);
                // End is called right after Begin with no callback or state, so the reply is taken
                // here rather than through a callback.
                saveMessageResponse = FcwExternalMessageHandler.EndSendMessage(asyncSaveMessageResult);
            }
            if (saveMessageResponse != null)
            {
                responseMessage = new SaveAndDownloadResponseMessage();
            }
            return responseMessage;
        }
    }
}
