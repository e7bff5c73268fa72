/*
 * Handles a save-and-download request by reading the current parameter list from the calculations
 * object. It sends that list out through the external message handler as a save-to-dataset
 * request. A SaveAndDownloadResponseMessage is returned only when that exchange produced a
 * response. Other request types are passed to the successor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;


namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.SaveAndDownloadHandler
{
    public class SaveAndDownloadHandler : RequestHandler
    {
        
        public SaveAndDownloadHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SaveAndDownloadRequestMessage concreteMessage = requestMessage as SaveAndDownloadRequestMessage;
            SaveAndDownloadResponseMessage saveAndDownloadResponseMessage = null;
            FcwResponseMessage saveDataToDatasetResponseMessage=null;
            if (concreteMessage == null)
            {
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
                else
                    return null;
            }

            // The as cast yields null when GetParameters returns anything other than a
            // List<Parameter>. That case and an empty list both skip the send and end with a null
            // result.
            List<Parameter> parameterList = FcwCalculations.GetParameters(false) as List<Parameter>;
           
            if (parameterList != null && parameterList.Count > 0)
            {
                SaveDataToDatasetRequestMessage saveDataToDatasetMessage = new SaveDataToDatasetRequestMessage(parameterList);

                //Send message to DTM UI Agent
                IAsyncResult asyncResult = FcwExternalMessageHandler.BeginSendMessage(saveDataToDatasetMessage, null, null);

                //Receive response from DTM UI Agent
                saveDataToDatasetResponseMessage = FcwExternalMessageHandler.EndSendMessage(asyncResult);
            }
            // EndSendMessage is called straight after BeginSendMessage, so the send is used
            // synchronously. A null reply from it, like a skipped send, leaves the result null
            // rather than producing a response.
            if (saveDataToDatasetResponseMessage != null)
            {
                saveAndDownloadResponseMessage = new SaveAndDownloadResponseMessage();
            }

            return saveAndDownloadResponseMessage;
        }
    }
}
