/*
 * Answers a sensor type request by reading one sensor parameter from the device through the FDT
 * data access interface and returning its value as text in a SensorTypeResponse. Other request
 * types go to the next handler in the chain. When NeedSerivceMode or NeedFactoryMode is set, the
 * matching device modes are entered before the read and turned off again afterwards. After an
 * exception they are turned off by a separate call.
 */
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters
{
    public class SensorTypeRequestHandler : DtmRequestHandler
    {
        public bool NeedFactoryMode { get; set; }
        public bool NeedSerivceMode { get; set; }
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage result = null;
            SensorTypeRequest sensorTypeRequest = requestMessage as SensorTypeRequest;
            if (sensorTypeRequest == null)
            {
                // Without a successor the method falls through and returns the null result.
                if (Successor != null)
                    return Successor.ProcessDtmMessage(requestMessage);
            }
            else if (requestMessage is SensorTypeRequest)
            {
                try
                {
                    bool success = true;
                    if (NeedSerivceMode)
                        success = ServiceFactoryModeUtility.EnterServiceMode(Adaptor);
                    if (NeedFactoryMode)
                        success = success && ServiceFactoryModeUtility.EnterFactoryMode(Adaptor);
                    if (success)
                    {
                        var readRequests = new List<ReadRequestInfo>();
                        var sensorDtmSensorWriteParameters = ConfigParameter.GetSpecificSensorParameter(50);
                        var tagRequestInfo = new ReadRequestInfo(
                                                                System.Guid.NewGuid(),
                                                                new Parameter(sensorDtmSensorWriteParameters.DDVariableName, ""),
                                                                 0,
                                                                 DataAttributeType.Value);
                        readRequests.Add(tagRequestInfo);
                        // BeginRead is followed at once by EndRead, so the method waits for the
                        // read result before building the response.
                        var asyncResult = Adaptor.DeviceDataAccess.BeginRead(readRequests, null, null, null);
                        var transactionRespInfos = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                        var respInfos = transactionRespInfos.Cast<ReadResponseInfo>().ToList();
                        // An error entry in any response marks the result failed, yet the first
                        // response's value is still reported as the sensor type if it has one.
                        success = success && !respInfos.Exists(resp => resp.ErrorInfo != null);
                        string sensorType = string.Empty;
                        var value = respInfos.FirstOrDefault().DataValue;
                        if (value != null)
                        {
                            sensorType = value.Value.ToString();
                        }
                        result = new SensorTypeResponse(sensorType, success, "");
                    }
                    else
                    {
                        // A failure to enter a mode gives an empty sensor type with a false flag.
                        result = new SensorTypeResponse("", false, "");
                    }
                    // Modes are turned off after both the success and the failure branch, but only
                    // when one of them was requested.
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(Adaptor);
                    }
                }
                catch (System.Exception ex)
                {
                    // On an exception the modes are left, and an empty failed response is
                    // returned with the error logged.
                    result = new SensorTypeResponse("", false, "");
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(Adaptor);
                    }
                }
            }
            return result;
        }
    }
}
