using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters
{
    /// <summary>
    /// Sensor Serial Number Request Handler
    /// </summary>
    public class SensorSerialNumberRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Gets or sets a value indicating whether Need Factory Mode.
        /// </summary>
        /// <value>
        /// The Need Factory Mode.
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
            // Stays null when the request is not a serial number request and there is no
            // successor.
            AdvancedFunctionDtmResponseMessage responseMessage = null;
            if (!(requestMessage is SensorSerialNumberRequest))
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
                        // Service mode is entered before factory mode; factory mode is only
                        // attempted when service mode succeeded or was not needed.
                        isSuccessful = ServiceFactoryModeUtility.EnterServiceMode(Adaptor);
                    }

                    if (NeedFactoryMode)
                    {
                        isSuccessful = isSuccessful && ServiceFactoryModeUtility.EnterFactoryMode(Adaptor);
                    }

                    if (isSuccessful)
                    {
                        // Sensor Serial Number 
                        List<ReadRequestInfo> requests = new List<ReadRequestInfo>();

                        // Sensor parameter 49 supplies the serial number variable; the same lookup
                        // is used by the device configuration handler.
                        var snParamInfo = ConfigParameter.GetSpecificSensorParameter(49);

                        // Sensor Serial Number
                        ReadRequestInfo requestSensorSerialNumber = new ReadRequestInfo(requestMessage.InvokeId, new Parameter(snParamInfo.DDVariableName), 0, DataAttributeType.Value);

                        requests.Add(requestSensorSerialNumber);

                        var result = Adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                        // One read request goes out, so at most one response is expected and only
                        // the first one is compared.
                        var responses = Adaptor.DeviceDataAccess.EndRead(result).ToList<TransactionResponseInfo>();

                        // check response that the sensor serial number match or not
                        bool isMatchSNResponse = false;
                        if (responses != null)
                        {
                            List<ReadResponseInfo> readResponses = responses.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();
                            // Success reflects only whether the device reported a read error,
                            // while the match flag is tracked separately, so a read can succeed
                            // with a mismatch.
                            isSuccessful = !readResponses.Exists(resp => resp.ErrorInfo != null);

                            // FirstOrDefault returns null on an empty response list, so this
                            // dereference throws and ends in the catch branch.
                            if (readResponses.FirstOrDefault().DataValue != null)
                            {
                                string response_SN = (string)readResponses.FirstOrDefault().DataValue.Value;
                                string request_SN = (requestMessage as SensorSerialNumberRequest).SerialNumber;

                                // Ordinal, case-sensitive comparison; a null requested serial
                                // number throws here and is caught below.
                                if (request_SN.Equals(response_SN))
                                {
                                    isMatchSNResponse = true;
                                }
                            }
                        }

                        responseMessage = new SensorSerialNumberResponse(isMatchSNResponse, isSuccessful, string.Empty);
                    }
                    else
                    {
                        // Failing to enter the required mode reports neither a match nor success,
                        // and no read is attempted.
                        responseMessage = new SensorSerialNumberResponse(false, false, string.Empty);
                    }

                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        // Runs after both the success and failure branches so the device leaves
                        // service or factory mode; when an exception is thrown above, the catch
                        // block leaves them.
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(Adaptor);
                    }
                }
                catch
                {
                    // An exception is reported as a successful operation with no match, unlike a
                    // mode entry failure.
                    responseMessage = new SensorSerialNumberResponse(false, true, string.Empty);
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(Adaptor);
                    }
                }
            }

            return responseMessage;
        }
    }
}
