/*
 * Answers mode selection get requests in a chain of handlers and passes requests of other types to
 * the next handler. The first request, and each later one until a load returns data, runs two
 * synchronous host round trips. The first asks for four arithmetic unit parameters plus tag and
 * user level and gives the values, by name, to the calculations engine together with the bus ID
 * and culture. The second reads the dataset values for the parameters the engine names and lets
 * the engine build the mode selection information. Once that succeeds, later requests read the
 * information straight from the engine. The result becomes a response holding the arithmetic type
 * and the selected volumetric flow and output range units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class used to process GetModeSelectionInfo message from DYF.
    /// </summary>
    public class GetModeSelectionInfoHandler : RequestHandler
    {
        /// <summary>
        /// Set only after a get request whose initial load returned data, so unit lookup and the
        /// engine's initial load run again until one succeeds.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Initializes a new instance of the <see cref="GetModeSelectionInfoHandler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public GetModeSelectionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Handles the request message from DYF host adapter and return response.
        /// </summary>
        /// <param name="requestMessage">DYF host adapter message.</param>
        /// <returns>
        /// Response message of <see cref="FcwResponseMessage" />.
        /// </returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The as cast gives null for a null request or any other message type, and such a
            // request is then routed down the chain.
            GetModeSelectionInfoRequestMessage getModeSelectionInfoRequestMessage = requestMessage as GetModeSelectionInfoRequestMessage;

            ModeSelectionInformation modeSelectionInfo = null;

            if (getModeSelectionInfoRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                // With no successor, nothing in the chain handles the message and the caller gets
                // null.
                return null;
            }

            if (!this.isInitialized)
            {
                // Units are sent to the engine before its initial load. InitializeUnits returns
                // nothing, so a failed units request goes unnoticed here and only the data load
                // decides whether initialization is retried.
                this.InitializeUnits(getModeSelectionInfoRequestMessage.BusID, getModeSelectionInfoRequestMessage.CultureID);
                modeSelectionInfo = this.InitializeFcwCalculations();
                // This flag is set only when the host returns data, so a failed load is tried
                // again on the next request.
                this.isInitialized = modeSelectionInfo != null;
            }
            else
            {
                // After a successful first load, no host round trip is made and the engine's
                // stored information is used as is.
                modeSelectionInfo = this.FcwCalculations.GetModeSelectionInfo();
            }

            // A null modeSelectionInfo, from a failed first load, has nothing to convert, so no
            // response is returned.
            if (modeSelectionInfo == null)
            {
                return null;
            }

            return this.ConvertModeSelectionInformation(modeSelectionInfo);
        }
        /// <summary>
        /// Initialize Units variable.
        /// </summary>
        /// <param name="busID">The bus ID</param>
        /// <param name="cultureID">The culture ID</param>
        private void InitializeUnits(string busID, int cultureID)
        {
            List<Parameter> parameters = new List<Parameter>();

            // Each unit parameter gets a uint8 enumerator descriptor with a null third argument;
            // the four blocks differ only in the variable name.
            FcwDataTypeInfoValue enumArithmeticTypePressureUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.uint8));
            enumArithmeticTypePressureUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Enumerator, ParameterDataType.uint8, null);
            parameters.Add(new Parameter("__ARITHMETIC.0.AR_PRESSURE_UNIT", enumArithmeticTypePressureUnit));

            FcwDataTypeInfoValue enumArithmeticTypeTemperatureUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.uint8));
            enumArithmeticTypeTemperatureUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Enumerator, ParameterDataType.uint8, null);
            parameters.Add(new Parameter("__ARITHMETIC.0.AR_TEMP_UNIT", enumArithmeticTypeTemperatureUnit));

            FcwDataTypeInfoValue enumArithmeticTypeDensityUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.uint8));
            enumArithmeticTypeDensityUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Enumerator, ParameterDataType.uint8, null);
            parameters.Add(new Parameter("__ARITHMETIC.0.AR_DENSITY_UNIT", enumArithmeticTypeDensityUnit));

            FcwDataTypeInfoValue enumArithmeticTypeVolumeUnit = new FcwDataTypeInfoValue(new DatatypeInfo(ParameterDataType.uint8));
            enumArithmeticTypeVolumeUnit.Value.Enumerator = new FcwEnumInfo(FcwEnumType.Enumerator, ParameterDataType.uint8, null);
            parameters.Add(new Parameter("__ARITHMETIC.0.AR_VOLUME_FLOW_UNIT", enumArithmeticTypeVolumeUnit));

            // These two are requested with a null value and carry no type descriptor.
            parameters.Add(new Parameter("PD_TAG", null));
            parameters.Add(new Parameter("DDC__FDTUserLevel", null));

            GetUnitsRequestMessage getUnitsRequestMessage = new GetUnitsRequestMessage(parameters);

            // EndSendMessage is called right after BeginSendMessage, so this thread waits for the
            // host reply.
            IAsyncResult asyncResult = FcwExternalMessageHandler.BeginSendMessage(getUnitsRequestMessage, null, null);
            // A null reply or one of another type leaves the engine's units untouched, because
            // InitializeUnits on the engine is then skipped.
            GetUnitsResponseMessage getUnitsResponseMessage = FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetUnitsResponseMessage;

            if (getUnitsResponseMessage != null)
            {
                // Null entries are skipped and a repeated VarName keeps the later value. A null
                // Parameters list still sends an empty map to the engine.
                Dictionary<string, ParameterDataValue> dicNameValue = new Dictionary<string, ParameterDataValue>();
                if (getUnitsResponseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in getUnitsResponseMessage.Parameters)
                    {
                        if (parameter != null)
                        {
                            dicNameValue[parameter.VarName] = parameter.Value;
                        }
                    }
                }

                this.FcwCalculations.InitializeUnits(dicNameValue, busID, cultureID);
            }
        }

        /// <summary>
        /// Initialize FCWCalculations.
        /// </summary>
        /// <returns>Return ModeSelectionInformation.</returns>
        private ModeSelectionInformation InitializeFcwCalculations()
        {
            // The engine decides which parameters the dataset read must return.
            List<Parameter> parameters = this.FcwCalculations.GetParameters(true) as List<Parameter>;
            GetDataFromDatasetRequestMessage getDataRequestMessage = new GetDataFromDatasetRequestMessage(parameters);

            IAsyncResult asyncResult = FcwExternalMessageHandler.BeginSendMessage(getDataRequestMessage, null, null);
            // A null or wrong-type reply makes this method return null, which leaves isInitialized
            // false in ProcessDtmMessage.
            GetDataFromDatasetResponseMessage getDataResponseMessage = FcwExternalMessageHandler.EndSendMessage(asyncResult) as GetDataFromDatasetResponseMessage;

            if (getDataResponseMessage != null)
            {
                // The map is built as in InitializeUnits: null entries are skipped and the last
                // duplicate wins.
                Dictionary<string, ParameterDataValue> dicNameValue = new Dictionary<string, ParameterDataValue>();
                if (getDataResponseMessage.Parameters != null)
                {
                    foreach (Parameter parameter in getDataResponseMessage.Parameters)
                    {
                        if (parameter != null)
                        {
                            dicNameValue[parameter.VarName] = parameter.Value;
                        }
                    }
                }

                // The engine's result may itself be null, and the caller treats that as a failed
                // load too.
                return this.FcwCalculations.InitializeFcwCalculations(dicNameValue);
            }

            return null;
        }

        /// <summary>
        /// Convert ModeSelectionInformation to GetModeSelectionInfoResponseMessage.
        /// </summary>
        /// <param name="modeSelectionInfo">Mode selection information.</param>
        /// <returns>GetModeSelectionInformationResponseMessage.</returns>
        private GetModeSelectionInfoResponseMessage ConvertModeSelectionInformation(ModeSelectionInformation modeSelectionInfo)
        {
            GetModeSelectionInfoResponseMessage responseMessage = new GetModeSelectionInfoResponseMessage();

            ModeSelectionInfo info = new ModeSelectionInfo();
            info.ArithmeticType = modeSelectionInfo.DYF_ArithType;

            // The EnumInfo is built even when the unit list is null, and then no unit is selected.
            info.VolumetricFlow = new EnumInfo(modeSelectionInfo.FlowUnits);
            if (modeSelectionInfo.FlowUnits != null)
            {
                // Picks the unit whose Index equals the stored DYF value. Example: units indexed
                // 1, 2 and 3 with DYF_VolumetricFlowUnit 2 select index 2; a value of 7 matches
                // nothing, so the first entry is used instead. An empty list leaves SelectedUnit
                // null.
                info.VolumetricFlow.SelectedUnit = modeSelectionInfo.FlowUnits.Where(x => x.Index == modeSelectionInfo.DYF_VolumetricFlowUnit).FirstOrDefault();
                if (info.VolumetricFlow.SelectedUnit == null)
                {
                    info.VolumetricFlow.SelectedUnit = info.VolumetricFlow.Units.FirstOrDefault();
                }
            }

            // Output range uses the same match-then-fallback rule, keyed on DYF_OutRangeUnit.
            info.OutputRange = new EnumInfo(modeSelectionInfo.OutputRangeUnits);
            if (modeSelectionInfo.OutputRangeUnits != null)
            {
                info.OutputRange.SelectedUnit = modeSelectionInfo.OutputRangeUnits.Where(x => x.Index == modeSelectionInfo.DYF_OutRangeUnit).FirstOrDefault();
                if (info.OutputRange.SelectedUnit == null)
                {
                    info.OutputRange.SelectedUnit = info.OutputRange.Units.FirstOrDefault();
                }
            }

            responseMessage.ModeSelectionInfo = info;

            return responseMessage;
        }
    }
}
