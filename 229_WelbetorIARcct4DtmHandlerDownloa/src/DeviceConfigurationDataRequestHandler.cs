/*
 * Reads a fixed set of device identity values (three MS code parts, tag number, serial number,
 * firmware and hardware revisions, IO configuration and sensor type) and returns them in a
 * DeviceConfigurationDataResponse. ProcessDtmMessage handles only DeviceConfigurationDataRequest
 * messages and passes any other message to the successor handler. When NeedSerivceMode or
 * NeedFactoryMode is set, it switches the device into that mode before the read and switches it
 * back afterwards. GetDeviceConfigurationData builds read requests through
 * createParametersReadRequestList, which refills RequestsMapping, and then uses that mapping to
 * match each read response back to its parameter by DD variable name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Common.DataTypes;


namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    /// <summary>
    /// Device Configuration Data Request Handler
    /// </summary>
    public class DeviceConfigurationDataRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Request Mapping
        /// Mapping guid and RCCTConfigParametersInfo
        /// </summary>
        private Dictionary<Guid, RcctConfigParametersInfo> RequestsMapping;
     
        /// <summary>
        /// Need Factory Mode
        /// </summary>
        public bool NeedFactoryMode { get; set; }

        /// <summary>
        /// Need Serivce Mode
        /// </summary>
        public bool NeedSerivceMode { get; set; }

        /// <summary>
        /// ProcessDtmMessage
        /// </summary>
        /// <param name="requestMessage">requestMessage</param>
        /// <returns>response</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null when the message is not a DeviceConfigurationDataRequest and no successor
            // exists, so callers can receive null.
            AdvancedFunctionDtmResponseMessage response = null;
            if (requestMessage is DeviceConfigurationDataRequest)
            {
                try
                {
                    // Starts as true so that the read goes ahead when neither mode switch is
                    // requested.
                    bool result = true;
                    if (NeedSerivceMode)
                    {
                       result = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
                    }
                    if (NeedFactoryMode)
                    {
                        // The && short-circuits, so factory mode is not attempted if entering
                        // service mode already failed. For example, with both flags set and
                        // EnterServiceMode returning false, result stays false and a failed
                        // response is returned without a device read.
                        result = result && ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
                    }
                        
                    if (result)
                    {
                        response = this.GetDeviceConfigurationData();
                    }
                    else
                    {
                        response = new DeviceConfigurationDataResponse(false);
                    }
                    // The mode switch is undone even when it failed or the read returned a failed
                    // response. When an exception is thrown, it is undone in the catch block.
                    if (NeedSerivceMode||NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the mode switch or the read ends here, including an
                    // invalid cast of a transaction response. The caller then receives a failed
                    // response instead of the exception.
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    if (NeedSerivceMode||NeedFactoryMode)
                    {
                        // This uses the after-failure variant of the disable call, not the one
                        // used on the normal path.
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(this.Adaptor);
                    }
                    response = new DeviceConfigurationDataResponse(false);
                }
            }
            else
            {
                // Requests of other types are passed along the handler chain, and the successor's
                // answer is returned as is.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }

            return response;
        }

        /// <summary>
        /// GetDeviceConfigurationData
        /// </summary>
        /// <returns>response</returns>
        private DeviceConfigurationDataResponse GetDeviceConfigurationData()
        {
            // The response is marked successful before any value is read. A value that does not
            // come back leaves its field as the constructor set it.
            DeviceConfigurationDataResponse response = new DeviceConfigurationDataResponse(true);
            RcctConfigParametersInfo mscodeParam1 = this.ConfigParameter.GetSpecificUserParameter(1122);
            RcctConfigParametersInfo mscodeParam2 = this.ConfigParameter.GetSpecificUserParameter(1123);
            RcctConfigParametersInfo mscodeParam3 = this.ConfigParameter.GetSpecificUserParameter(1124);
            RcctConfigParametersInfo tagNumberParam = this.ConfigParameter.GetSpecificUserParameter(1186);
            RcctConfigParametersInfo serialNumberParam = this.ConfigParameter.GetSpecificSensorParameter(49);
            RcctConfigParametersInfo firmwareRevParam = this.ConfigParameter.GetSpecificUserParameter(RcctConstantValues.FIRMWAREREVISION);
            RcctConfigParametersInfo hardwareRevParam = this.ConfigParameter.GetSpecificUserParameter(RcctConstantValues.HARDWAREREVISION);
            RcctConfigParametersInfo ioConfigParam = this.ConfigParameter.GetSpecificUserParameter(RcctConstantValues.IOTYPE_DDVARIABLE);
            RcctConfigParametersInfo sensorTypeParam = this.ConfigParameter.GetSpecificSensorParameter(RcctConstantValues.SENSORTYPE);
          
            // The list order decides which duplicate gets a request, because
            // createParametersReadRequestList keeps only the first parameter with a given name.
            List<RcctConfigParametersInfo> parameters = new List<RcctConfigParametersInfo>();
            parameters.Add(mscodeParam1);
            parameters.Add(mscodeParam2);
            parameters.Add(mscodeParam3);
            parameters.Add(tagNumberParam);
            parameters.Add(serialNumberParam);
            parameters.Add(firmwareRevParam);
            parameters.Add(hardwareRevParam);
            parameters.Add(ioConfigParam);
            parameters.Add(sensorTypeParam);

            // EndRead is called right after BeginRead, with no callback or state, so the read is
            // used as a blocking call.
            IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginRead(createParametersReadRequestList(parameters), null, null, null);
            List<TransactionResponseInfo> transactionResponses = this.Adaptor.DeviceDataAccess.EndRead(result).ToList();
            // Every transaction response must be a ReadResponseInfo. Otherwise Cast throws, and
            // ProcessDtmMessage turns that into a failed response.
            List<ReadResponseInfo> readResponses = transactionResponses.Cast<ReadResponseInfo>().ToList();
            // Each GUID is found by DD variable name rather than by parameter object. A parameter
            // that shares its name with an earlier one therefore resolves to the earlier one's
            // transaction.
            Guid mscodeParam1GUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam1.DDVariableName).Key;
            Guid mscodeParam2GUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam2.DDVariableName).Key;
            Guid mscodeParam3GUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == mscodeParam3.DDVariableName).Key;
            Guid tagNumberParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == tagNumberParam.DDVariableName).Key;
            Guid serialNumberParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == serialNumberParam.DDVariableName).Key;
            Guid firmwareRevParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == firmwareRevParam.DDVariableName).Key;
            Guid hardwareRevParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == hardwareRevParam.DDVariableName).Key;
            Guid ioConfigParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == ioConfigParam.DDVariableName).Key;
            Guid sensorTypeParamGUID = RequestsMapping.FirstOrDefault(a => a.Value.DDVariableName == sensorTypeParam.DDVariableName).Key;

            StringBuilder msCodeCollections = new StringBuilder();
            string msCodeParam1Value = string.Empty;
            string msCodeParam2Value = string.Empty;
            string msCodeParam3Value = string.Empty;
            // The checks are independent ifs, so a response whose ID matches several GUIDs (shared
            // names) fills every matching field.
            foreach (ReadResponseInfo response1 in readResponses)
            {
                // Responses without a value are skipped. The matching response field or MS code
                // part then keeps its initial value.
                if (response1.DataValue != null)
                {
                    if (response1.ID.Equals(mscodeParam1GUID))
                    {
                        msCodeParam1Value = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(mscodeParam2GUID))
                    {
                        msCodeParam2Value = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(mscodeParam3GUID))
                    {
                        msCodeParam3Value = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(tagNumberParamGUID))
                    {
                        response.TagNumber = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(serialNumberParamGUID))
                    {
                        response.SerialNumber = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(firmwareRevParamGUID))
                    {
                        response.FirmwareRevision = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(hardwareRevParamGUID))
                    {
                        response.HardwareRevision = response1.DataValue.Value.ToString();
                    }

                    if (response1.ID.Equals(ioConfigParamGUID))
                    {
                        // For IO configuration the enum entry's label is stored, not the raw
                        // value.
                        response.IOConfiguration = (response1.DataValue.Value as Fdt.Datatypes.EnumEntry).Label.ToString();
                    }
                    if (response1.ID.Equals(sensorTypeParamGUID))
                    {
                        response.SensorType = response1.DataValue.Value.ToString(); 
                    }
                }
            }

            // The three parts are joined in fixed order with no separator, and a missing part adds
            // nothing. For example, "AB", nothing, and "CD" give the MSCode "ABCD".
            msCodeCollections.Append(msCodeParam1Value);
            msCodeCollections.Append(msCodeParam2Value);
            msCodeCollections.Append(msCodeParam3Value);
            response.MSCode = msCodeCollections.ToString();
            return response;
        }

        /// <summary>
        /// Create Parameters Read RequestList
        /// </summary>
        /// <param name="parameters">parameters</param>
        /// <returns>list</returns>
        private IEnumerable<ReadRequestInfo> createParametersReadRequestList(List<RcctConfigParametersInfo> parameters)
        {
            List<ReadRequestInfo> list = new List<ReadRequestInfo>();
            // The previous mapping is discarded, so only the transactions from the current read
            // can be matched.
            if (this.RequestsMapping != null)
            {
                this.RequestsMapping.Clear();
                this.RequestsMapping = null;
            }
     
            this.RequestsMapping = new Dictionary<Guid, RcctConfigParametersInfo>();

            foreach (RcctConfigParametersInfo parameter in parameters)
            {
                // Parameters without a DD variable name get no request and no mapping entry, so no
                // response can fill their field.
                if (!string.IsNullOrEmpty(parameter.DDVariableName))
                {
                    // Each request gets a new GUID, and that GUID is the key read responses come
                    // back with.
                    Guid transactionID = Guid.NewGuid();
                    ReadRequestInfo request = new ReadRequestInfo(transactionID, new Parameter(parameter.DDVariableName, string.Empty), (uint)0, 0);
                    // Only the first parameter with a given name is requested and mapped; later
                    // duplicates are dropped, which keeps each name unique in RequestsMapping.
                    if (list.Find((ReadRequestInfo a) => a.Parameter.ID == parameter.DDVariableName) == null)
                    {
                        list.Add(request);
                        this.RequestsMapping.Add(transactionID, parameter);
                    }
                }
            }

            return list;
        }
    }
}
