/*
 * Answers mode-selection info requests as one link in a chain of request handlers and passes any
 * other message to its successor. The first matching request runs a two-step setup through the
 * external message handler. First it asks for unit and identity parameters, with bus-specific
 * names for "HART" or "FF", and hands the reply to the calculations object together with the bus
 * ID and culture. Then it fetches the offline parameters from the dataset and feeds them to the
 * calculations object, whose result becomes the reply. The isInitialized flag becomes true only
 * when that second step returns a result; after that, each request reads mode-selection info
 * straight from the calculations object. Each external exchange calls EndSendMessage right after
 * BeginSendMessage, so the handler waits for every reply in place.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using GetModeSelectionInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetModeSelectionInfoRequestMessage;
using GetModeSelectionInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetModeSelectionInfoResponseMessage;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ModeSelectionSetupHandler
{
    public class GetModeSelectionInfoHandler : RequestHandler
    {
        /// <summary>
        /// False until the dataset step has returned non-null mode-selection info; while false,
        /// every matching request runs the whole setup again.
        /// </summary>
        private bool isInitialized;

        public GetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The `as` cast gives null for any other message type, which sends the message down
            // the else branch to the successor.
            GetModeSelectionInfoRequestMessage message = requestMessage as GetModeSelectionInfoRequestMessage;
            GetModeSelectionInfoResponseMessage responseMessage = null;
            if (message != null)
            {
                if (!this.isInitialized)
                {
                    // When the units step gets no GetUnitsResponseMessage, responseMessage stays
                    // null, so this request returns null and is not passed on.
                    if (this.InitializeUnitsValid(message.BusID, message.CultureID))
                    {
                        // A null dataset response leaves the flag unset, so the next request tries
                        // again; this response carries null.
                        ModeSelectionInformation fcwCalculationsInfo = this.InitializeFcwCalculations();
                        this.isInitialized = fcwCalculationsInfo != null;
                        responseMessage = new GetModeSelectionInfoResponseMessage(fcwCalculationsInfo);
                    }
                }
                else
                {
                    // The `as` cast yields a response carrying null if the calculations object
                    // returns something other than a ModeSelectionInformation.
                    responseMessage = new GetModeSelectionInfoResponseMessage(this.FcwCalculations.GetModeSelectionInfo() as ModeSelectionInformation);
                }
            }
            else
            {
                // Non-matching messages are forwarded; at the end of the chain, where Successor is
                // null, the result is null.
                return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
            }

            return responseMessage;
        }

        /// <summary>
        /// Sends one GetUnits request and, on any reply of the right type, calls InitializeUnits on
        /// the calculations object. It returns false only when the reply is missing or of another
        /// type. A reply with a null or empty parameter list still counts as success and passes an
        /// empty dictionary.
        /// </summary>
        private bool InitializeUnitsValid(string busID, int cultureID)
        {
            List<Parameter> parameterList = new List<Parameter>();

            // Only the two unit parameters carry a string datatype with number-enumerator info;
            // every other requested parameter goes out with a null value.
            FcwDataTypeInfoValue staticPressure = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.String));
            staticPressure.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.String, null);
            parameterList.Add(new Parameter("static_pressure_units", staticPressure));

            FcwDataTypeInfoValue expectedTemperature = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataValueType.String));
            expectedTemperature.Value.Enumerator = new FcwEnumInfo(FcwEnumType.NumberEnumerator, ParameterDataValueType.String, null);
            parameterList.Add(new Parameter("et_units", expectedTemperature));

            // Plain == comparison, so it is exact and case-sensitive; any other bus ID, including
            // null, adds neither pair, leaving three requested parameters: both unit names and
            // DDC__FDTUserLevel.
            if (busID == "HART")
            {
                parameterList.Add(new Parameter("DDC__FDTUserName", null));
                parameterList.Add(new Parameter("tag", null));
            }
            else if (busID == "FF")
            {
                parameterList.Add(new Parameter("FLOW_TRANSDUCER_BLOCK.0.CONFIG_WHO", null));
                parameterList.Add(new Parameter("PD_TAG", null));
            }
            // Requested for every bus ID.
            parameterList.Add(new Parameter("DDC__FDTUserLevel", null));

            GetUnitsRequestMessage message = new GetUnitsRequestMessage(parameterList);
            IAsyncResult asyncResult = this.FcwExternalMessageHandler.BeginSendMessage(message, null, null);
            // No callback is passed and EndSendMessage follows at once, so this line waits for the
            // reply.
            GetUnitsResponseMessage responseMessage = this.FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetUnitsResponseMessage;

            if (responseMessage != null)
            {
                Dictionary<string, ParameterDataValue> parameterDictionary = new Dictionary<string, ParameterDataValue>();
                if (responseMessage.Parameters != null)
                {
                    foreach (Parameter p in responseMessage.Parameters)
                    {
                        if (p != null)
                        {
                            // Indexer assignment means a duplicate VarName keeps its last value
                            // instead of throwing as Add would; null entries are skipped.
                            parameterDictionary[p.VarName] = p.Value;
                        }
                    }
                }

                // Runs before InitializeFcwCalculations in ProcessDtmMessage, so the units are
                // already set when the offline parameters are requested.
                this.FcwCalculations.InitializeUnits(parameterDictionary, busID, cultureID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the dataset for values of the calculations object's offline parameter list and
        /// builds the name-to-value dictionary the same way as the units step. It returns what
        /// InitializeFcwCalculations produces, or null when the reply is missing, is of the wrong
        /// type, or the result is not a ModeSelectionInformation.
        /// </summary>
        private ModeSelectionInformation InitializeFcwCalculations()
        {
            // If GetOfflineParameters(true) is not a List<Parameter>, the `as` cast puts null into
            // the request.
            GetDataFromDatasetRequestMessage requestMessage = new GetDataFromDatasetRequestMessage(this.FcwCalculations.GetOfflineParameters(true) as List<Parameter>);

            IAsyncResult asyncResult = this.FcwExternalMessageHandler.BeginSendMessage(requestMessage, null, null);
            GetDataFromDatasetResponseMessage responseMessage = this.FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetDataFromDatasetResponseMessage;
            if (responseMessage != null)
            {
                Dictionary<string, ParameterDataValue> parameterDictionary = new Dictionary<string, ParameterDataValue>();
                if (responseMessage.Parameters != null)
                {
                    foreach (Parameter p in responseMessage.Parameters)
                    {
                        if (p != null)
                        {
                            parameterDictionary[p.VarName] = p.Value;
                        }
                    }
                }
                return this.FcwCalculations.InitializeFcwCalculations(parameterDictionary) as ModeSelectionInformation;
            }

            return null;
        }
    }
}
