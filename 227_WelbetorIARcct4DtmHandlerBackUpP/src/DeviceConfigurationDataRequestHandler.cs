/*
 * Reads a fixed set of identification values from a connected device and returns them as a
 * DeviceConfigurationDataResponse, forwarding any other request type to Successor.
 * ProcessDtmMessage can enter service mode and then factory mode through the Adaptor before the
 * read. It then tries to leave those modes, using the after-failure variant when an exception was
 * thrown. GetDeviceConfigurationData builds its read requests with
 * createParametersReadRequestList, which also fills RequestsMapping from each request Guid to its
 * parameter, and it matches the responses back to parameters through that mapping, so the mapping
 * must be built before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters
{
    /// <summary>
    /// Device Configuration Data Request Handler
    /// </summary>
    public class DeviceConfigurationDataRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Maps each read request's Guid to the parameter it reads; it is rebuilt on every
        /// request-list build, so it only describes the most recent read.
        /// </summary>
        private Dictionary<Guid, RcctConfigParametersInfo> RequestsMapping;
        
        /// <summary>
        /// Gets or sets a value indicating whether Need Factory Mode.
        /// </summary>
        /// <value>
        /// Need Factory Mode.
        /// </value>
        public bool NeedFactoryMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Need Serivce Mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if [Need Serivce Mode]; otherwise, <c>false</c>.
        /// </value>
        public bool NeedSerivceMode { get; set; }

        /// <summary>
        /// Process DTM Message
        /// </summary>
        /// <param name="requestMessage">Incoming Request Message</param>
        /// <returns>Response Message</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage responseMessage = null;
            if (!(requestMessage is DeviceConfigurationDataRequest))
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                try
                {
                    bool isSuccessful = true;
                    if (NeedSerivceMode)
                    {
                        // When service mode is needed, its result decides success, and a false
                        // result here skips factory entry and the read.
                        isSuccessful = ServiceFactoryModeUtility.EnterServiceMode(Adaptor);
                    }

                    // Factory mode is attempted only when service mode succeeded or was not
                    // needed, because && short-circuits; with only NeedFactoryMode set,
                    // isSuccessful starts true and takes the factory result.
                    if (NeedFactoryMode)
                    {
                        isSuccessful = isSuccessful && ServiceFactoryModeUtility.EnterFactoryMode(Adaptor);
                    }

                    if (isSuccessful)
                    {
                        responseMessage = GetDeviceConfigurationData();
                    }
                    else
                    {
                        responseMessage = new DeviceConfigurationDataResponse(false);
                    }

                    // Modes are left after the read whether or not it succeeded; when an exception
                    // is thrown earlier, the catch block leaves them.
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(Adaptor);
                    }
                }
                catch
                {
                    // Any exception, including one from the read or from matching the responses,
                    // gives a failed response, and the modes are left with the after-failure
                    // variant instead of the normal one.
                    responseMessage = new DeviceConfigurationDataResponse(false);
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(Adaptor);
                    }
                }
            }

            return responseMessage;
        }

        /// <summary>
        /// Returns one read request per distinct non-empty DDVariableName and rebuilds
        /// RequestsMapping to match; parameters with an empty or null name get no request.
        /// </summary>
        private IEnumerable<ReadRequestInfo> createParametersReadRequestList(List<RcctConfigParametersInfo> parameters)
        {
            List<ReadRequestInfo> requestInfos = new List<ReadRequestInfo>();

            if (RequestsMapping != null)
            {
                RequestsMapping.Clear();
                RequestsMapping = null;
            }

            // A fresh dictionary is created on each call, so Guids from an earlier read never
            // match this read's responses.
            RequestsMapping = new Dictionary<Guid, RcctConfigParametersInfo>();

            foreach (RcctConfigParametersInfo parameter in parameters)
            {
                if (!string.IsNullOrEmpty(parameter.DDVariableName))
                {
                    // A new Guid is made for every named parameter, even one that is later dropped
                    // as a duplicate.
                    Guid guid = Guid.NewGuid();
                    ReadRequestInfo requestDetail = new ReadRequestInfo(guid, new Parameter(parameter.DDVariableName), 0, DataAttributeType.Value);
                    // Only the first parameter with a given DDVariableName is read: for two
                    // parameters both named X, one request and one mapping entry are added, and
                    // the second Guid is discarded.
                    if (requestInfos.Find(a => a.Parameter.ID == parameter.DDVariableName) ==
                        null)
                    {
                        requestInfos.Add(requestDetail);
                        RequestsMapping.Add(guid, parameter);
                    }
                }
            }

            return requestInfos;
        }

        /// <summary>
        /// Reads the parameters in one batch and copies each response into its matching response
        /// field; the response starts as successful, and its flag is recomputed from the read
        /// errors at the end.
        /// </summary>
        private DeviceConfigurationDataResponse GetDeviceConfigurationData()
        {
            DeviceConfigurationDataResponse responseMessage = new DeviceConfigurationDataResponse(true);
            RcctConfigParametersInfo mscodeParam1 = ConfigParameter.GetSpecificUserParameter(1122);
            RcctConfigParametersInfo mscodeParam2 = ConfigParameter.GetSpecificUserParameter(1123);
            RcctConfigParametersInfo mscodeParam3 = ConfigParameter.GetSpecificUserParameter(1124);
            RcctConfigParametersInfo tagNumberParam = ConfigParameter.GetSpecificUserParameter(1186);
            RcctConfigParametersInfo serialNumberParam = ConfigParameter.GetSpecificSensorParameter(49);
            RcctConfigParametersInfo firmwareRevParam = ConfigParameter.GetSpecificUserParameter(RcctConstantValues.FIRMWAREREVISION);
            RcctConfigParametersInfo hardwareRevParam = ConfigParameter.GetSpecificUserParameter(RcctConstantValues.HARDWAREREVISION);
            RcctConfigParametersInfo ioConfigParam = ConfigParameter.GetSpecificUserParameter(RcctConstantValues.IOTYPE_DDVARIABLE);
            RcctConfigParametersInfo sensorTypeParam = ConfigParameter.GetSpecificSensorParameter(RcctConstantValues.SENSORTYPE);

            List<RcctConfigParametersInfo> parameterInfos = new List<RcctConfigParametersInfo>();
            parameterInfos.Add(mscodeParam1);
            parameterInfos.Add(mscodeParam2);
            parameterInfos.Add(mscodeParam3);
            parameterInfos.Add(tagNumberParam);
            parameterInfos.Add(serialNumberParam);
            parameterInfos.Add(firmwareRevParam);
            parameterInfos.Add(hardwareRevParam);
            parameterInfos.Add(ioConfigParam);
            // The request list, and with it RequestsMapping, is built inside this call, before the
            // lookups below; EndRead is called straight after, so the method goes on only with the
            // finished responses.
            var result = Adaptor.DeviceDataAccess.BeginRead(createParametersReadRequestList(parameterInfos), null, null, null);
            var responses = Adaptor.DeviceDataAccess.EndRead(result).ToList<TransactionResponseInfo>();
            // Cast throws if any response is not a ReadResponseInfo, and the catch in
            // ProcessDtmMessage turns that into a failed response.
            List<ReadResponseInfo> readResponses = responses.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();

            // Each Guid is found by DDVariableName rather than by parameter object, so a duplicate
            // name still resolves to the single request made for it.
            Guid mscode1Guid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam1.DDVariableName).Key;
            Guid mscode2Guid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam2.DDVariableName).Key;
            Guid mscode3Guid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam3.DDVariableName).Key;
            Guid tagNumberGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == tagNumberParam.DDVariableName).Key;
            Guid serialNumberGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == serialNumberParam.DDVariableName).Key;
            Guid firmwareRevGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == firmwareRevParam.DDVariableName).Key;
            Guid hardwareRevGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == hardwareRevParam.DDVariableName).Key;
            Guid ioConfigGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == ioConfigParam.DDVariableName).Key;
            Guid sensorTypeGuid = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == sensorTypeParam.DDVariableName).Key;

            // The three mscode parts start empty, so a missing or null read leaves its part out of
            // the joined string.
            StringBuilder mscodeStringBuilder = new StringBuilder();
            string mscode1 = string.Empty;
            string mscode2 = string.Empty;
            string mscode3 = string.Empty;

            foreach (ReadResponseInfo result1 in readResponses)
            {
                // Responses with a null DataValue are skipped, and the matching field keeps its
                // default.
                if (result1.DataValue != null)
                {
                    // The checks are independent rather than else-if, so a response whose Guid was
                    // found for several fields fills each of them.
                    if (result1.ID.Equals(mscode1Guid))
                    {
                        mscode1 = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(mscode2Guid))
                    {
                        mscode2 = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(mscode3Guid))
                    {
                        mscode3 = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(tagNumberGuid))
                    {
                        responseMessage.TagNumber = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(sensorTypeGuid))
                    {
                        responseMessage.SensorType = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(serialNumberGuid))
                    {
                        responseMessage.SerialNumber = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(firmwareRevGuid))
                    {
                        responseMessage.FirmwareRevision = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(hardwareRevGuid))
                    {
                        responseMessage.HardwareRevision = result1.DataValue.Value.ToString();
                    }

                    if (result1.ID.Equals(ioConfigGuid))
                    {
                        // The value is expected to be an EnumEntry, and its Label is stored
                        // instead of the raw value.
                        responseMessage.IOConfiguration = (result1.DataValue.Value as Fdt.Datatypes.EnumEntry).Label.ToString();
                    }
                }
            }

            // The parts are joined with no separator in fixed order: reads of AB, CD and an empty
            // third part give MSCode ABCD.
            mscodeStringBuilder.Append(mscode1);
            mscodeStringBuilder.Append(mscode2);
            mscodeStringBuilder.Append(mscode3);
            responseMessage.MSCode = mscodeStringBuilder.ToString();
            // Fields already copied are kept even when the flag becomes false; a single response
            // with ErrorInfo set marks the whole read as unsuccessful.
            responseMessage.IsSucessuful = !readResponses.Exists(t => t.ErrorInfo != null);

            return responseMessage;
        }
    }
}
