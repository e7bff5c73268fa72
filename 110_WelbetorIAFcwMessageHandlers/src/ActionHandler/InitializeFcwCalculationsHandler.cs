/*
 * Handles InitializeFcwCalculationsRequestMessage in two steps. First it asks the host, through
 * the external message handler, for the current values of the calculations' offline parameters.
 * Then it feeds those values into InitializeFcwCalculations and returns the resulting
 * mode-selection information. BeginSendMessage is completed at once with EndSendMessage, so the
 * handler blocks until the host replies. Other request types go to the successor.
 */
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class InitializeFcwCalculationsHandler : RequestHandler
    {
        public InitializeFcwCalculationsHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeFcwCalculationsRequestMessage initializeFcwCalculationsRequestMessage = requestMessage as InitializeFcwCalculationsRequestMessage;
            InitializeFcwCalculationsResponseMessage initializeFcwCalculationsResponseMessage = null;
            GetDataFromDatasetResponseMessage getDataFromDatasetResponseMessage = null;

            if (initializeFcwCalculationsRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The 'as' cast gives null if GetOfflineParameters does not return a List<Parameter>,
            // and that null is what the request then carries.
            List<Parameter> underlyingValues = FcwCalculations.GetOfflineParameters(true) as List<Parameter>;

            GetDataFromDatasetRequestMessage getDataFromDatasetRequestMessage = new GetDataFromDatasetRequestMessage(underlyingValues);
            // Null callback and state are passed because the result is collected synchronously on
            // the next line.
            var messageResult = FcwExternalMessageHandler.BeginSendMessage(getDataFromDatasetRequestMessage, null, null);
            getDataFromDatasetResponseMessage = FcwExternalMessageHandler.EndSendMessage(messageResult) as GetDataFromDatasetResponseMessage;

            // If the host answers with any other message type, the cast gives null, nothing is
            // initialised and the handler returns null.
            if (getDataFromDatasetResponseMessage != null)
            {
                Dictionary<string, ParameterDataValue> offlineValues = new Dictionary<string, ParameterDataValue>();

                if (getDataFromDatasetResponseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in getDataFromDatasetResponseMessage.Parameters)
                    {
                        if (parameter != null)
                        {
                            // Indexer assignment lets a later entry overwrite an earlier one with
                            // the same VarName instead of throwing. For example, two entries named
                            // tag leave only the second value, and null entries are skipped.
                            offlineValues[parameter.VarName] = parameter.Value;
                        }
                    }
                }
                {
                    // Runs even when the reply carried no parameter list, in which case an empty
                    // dictionary is passed.
                    ModeSelectionInformation modeSelectionInformation = FcwCalculations.InitializeFcwCalculations(offlineValues);
                    initializeFcwCalculationsResponseMessage = new InitializeFcwCalculationsResponseMessage(modeSelectionInformation);
                }
            }

            return initializeFcwCalculationsResponseMessage;
        }
    }
}
