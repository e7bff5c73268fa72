/*
 * Serves requests for mode-selection information and does a one-time setup on the first successful
 * request. Until setup succeeds, each matching request asks the device side, through the external
 * message handler, for two unit parameters, a bus-specific tag pair and the user level, and loads
 * the reply into the calculations layer. It then requests dataset values for the calculations
 * layer's offline parameters and lets that layer build the mode-selection information from them.
 * Once that yields a result, isInitialized is set, and later requests read the information
 * straight from the calculations layer without any external messages.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class to handle the incoming GetModeSelectionInfoRequestMessage from the UI.
    /// </summary>
    public class GetModeSelectionInfoHandler : RequestHandler
    {
        #region Private Members
        /// <summary>
        /// False until setup yields mode-selection information; nothing in this class sets it back
        /// to false, so after that the external round trips are skipped for the life of the
        /// handler.
        /// </summary>
        private bool isInitialized;
        #endregion
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public GetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming GetModeSelectionInfoRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return GetModeSelectionInfoResponseMessage if the request message is of type GetModeSelectionInfoRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getModeSelectionInfoRequestMessage = requestMessage as GetModeSelectionInfoRequestMessage;
            // Stays null when the units reply is missing, so the method then returns null, just as
            // an unmatched message at the end of the chain would.
            GetModeSelectionInfoResponseMessage getModeSelectionInfoResponseMessage = null;

            if (getModeSelectionInfoRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            if (!isInitialized)
            {
                // The units reply must arrive before the dataset step runs; without it, neither
                // the dataset request nor the calculations setup happens, and the next request
                // retries from the units step.
                if (InitializeUnitsValid(getModeSelectionInfoRequestMessage.BusID, getModeSelectionInfoRequestMessage.CultureID))
                {
                    // The flag is set only when the dataset reply came back, so a missing reply
                    // is tried again on the next request.
                    Welbetor.IA.Fcw.Calculations.Datatypes.ModeSelectionInformation modeSelectionInformationCalculationsDatatype = InitializeFcwCalculations();
                    isInitialized = modeSelectionInformationCalculationsDatatype != null;
                    // A response is built even when the dataset reply was missing, and in that
                    // case it wraps null information.
                    getModeSelectionInfoResponseMessage = new GetModeSelectionInfoResponseMessage(modeSelectionInformationCalculationsDatatype);    
                }
            }
            else
            {
                // Already set up, so the current information is read directly, with no messages to
                // the device side.
                Welbetor.IA.Fcw.Calculations.Datatypes.ModeSelectionInformation modeSelectionInformationCalculationsDatatype = FcwCalculations.GetModeSelectionInfo();
                getModeSelectionInfoResponseMessage = new GetModeSelectionInfoResponseMessage(modeSelectionInformationCalculationsDatatype);
            }

            return getModeSelectionInfoResponseMessage;
        }

        /// <summary>
        /// Reads the unit and device parameters from the device and initializes the units of FcwCalculations
        /// </summary>
        /// <param name="busID">Bus Id</param>
        /// <param name="cultureID">Culture Id</param>
        /// <returns>True if the units were received and initialized else false </returns>
        private Boolean InitializeUnitsValid(string busID,int cultureID)
        {
            // Request list for the units message; the two unit entries carry an enumerator-typed
            // value describing the expected data type, and the other entries carry null.
            List<Parameter> parameters = new List<Parameter>();
            //Static Pressure unit
            FcwDataTypeInfoValue smUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.Enumerator));
            smUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.Enumerator,null);
            parameters.Add(new Parameter("static_pressure_units", smUnit));
            //E/T Temperature Units
            FcwDataTypeInfoValue etUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.Enumerator));
            etUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.Enumerator,null);
            parameters.Add(new Parameter("et_units", etUnit));
            // Transmitter Tag
            if (busID == "HART")
            {
                // Only an exact, case-sensitive "HART" reaches here; "FF" requests the two lines
                // below instead, and any other bus ID, including null, adds no tag parameters.
                parameters.Add(new Parameter("DDC__FDTUserName", null));
                parameters.Add(new Parameter("tag", null));
            }
            else if (busID == "FF")
            {
                parameters.Add(new Parameter("FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO", null));
                parameters.Add(new Parameter("PD_TAG", null));
            }
            // User Level
            parameters.Add(new Parameter("DDC__FDTUserLevel", null));

            GetUnitsRequestMessage message = new GetUnitsRequestMessage(parameters);
            // The callback and state arguments are null and EndSendMessage is called right after,
            // so the reply is collected within this call; the as-cast gives null for a missing
            // reply or one of another type.
            IAsyncResult asyncResult = FcwExternalMessageHandler.BeginSendMessage(message
                                                                                , null
                                                                                , null);
            GetUnitsResponseMessage responseMessage = FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetUnitsResponseMessage;

            if (responseMessage!=null)
            {
                // object will hold the values that are returned by the GetUnits
                Dictionary<string, ParameterDataValue> unitsParameters = new Dictionary<string, ParameterDataValue>();
                // populating dictionary with the respective values
                if (responseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in responseMessage.Parameters)
                    {
                        if (parameter != null)
                        {
                            // Indexer assignment keeps the last value for a repeated VarName
                            // instead of throwing as Add would; null entries are skipped.
                            unitsParameters[parameter.VarName] = parameter.Value;
                        }
                    }
                }
                // Runs even when the reply had no parameter list, in which case an empty
                // dictionary is passed and the method still reports success.
                FcwCalculations.InitializeUnits(unitsParameters, busID, cultureID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initializes FcwCalculations
        /// </summary>
        private Welbetor.IA.Fcw.Calculations.Datatypes.ModeSelectionInformation InitializeFcwCalculations()
        {            
            // The calculations layer chooses which offline parameters to fetch; the same
            // send-then-collect pattern as in the units step follows.
            List<Parameter> parameters = FcwCalculations.GetOfflineParameters(true) as List<Parameter>;
     
            GetDataFromDatasetRequestMessage getDataFromDatasetRequestMessage = new GetDataFromDatasetRequestMessage(parameters);

            IAsyncResult asyncResult = FcwExternalMessageHandler.BeginSendMessage(getDataFromDatasetRequestMessage
                                                                                , null
                                                                                , null);
            GetDataFromDatasetResponseMessage getDataFromDatasetResponseMessage = FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetDataFromDatasetResponseMessage;

            if (getDataFromDatasetResponseMessage != null)
            {
                Dictionary<string, ParameterDataValue> dataParameters = new Dictionary<string, ParameterDataValue>();

                if (getDataFromDatasetResponseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in getDataFromDatasetResponseMessage.Parameters)
                    {
                        if (parameter != null)
                        {                            
                            dataParameters[parameter.VarName] = parameter.Value;
                        }
                    }
                }

                // This result decides isInitialized in ProcessDtmMessage: a null here means setup
                // is tried again on the next request.
                return FcwCalculations.InitializeFcwCalculations(dataParameters);
            }

            // No dataset reply arrived, so the calculations layer is not initialized and the
            // caller leaves isInitialized false.
            return null;
        }
    }
}
