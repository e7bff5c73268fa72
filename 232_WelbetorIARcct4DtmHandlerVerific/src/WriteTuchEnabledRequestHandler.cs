/*
 * Starts a tube health check on the device for WriteTuHCEnabledRequestMessage. ProcessDtmMessage
 * enters service mode and writes the start command value to the command parameter in one
 * synchronous BeginWrite/EndWrite call. It then leaves service mode unless a communication error
 * occurred. Other message types go to the successor, or raise FdtOperationFailedException when
 * there is none. IsSuccessed needs both the error flag and the communication flag to be false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Tube Health Check implementation
    /// </summary>
    public sealed class WriteTuchEnabledRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Command parameter that receives the start enum entry built in CreateWriteRequest.
        /// </summary>
        private const int TubeHealthCheckCommandId = 7002000;

        #region Overrides of DtmRequestHandler

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            WriteTuHCEnabledRequestMessage enableTuHCMessage = requestMessage as WriteTuHCEnabledRequestMessage;
            WriteTuHCEnabledResponsetMessage responseMessage = null;
            if (enableTuHCMessage == null)
            {
                if (this.Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }

                return this.Successor.ProcessDtmMessage(requestMessage);
            }

            bool hasError = false;
            bool hasCommunicationError = false;

            ServiceModeOperation serviceMode = new ServiceModeOperation(this.Adaptor.DeviceDataAccess);

            try
            {
                //Enter RCTT service mode
                if (serviceMode.EnterServiceMode())
                {
                    // The inner try lets a failed write still reach the attempt to leave service
                    // mode.
                    try
                    {
                        //Write start command.
                        Guid enableTRequestId = Guid.NewGuid();
                        List<WriteRequestInfo> requestList = this.CreateWriteRequest(enableTRequestId);
                        IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginWrite(requestList, null, null, null);
                        List<TransactionResponseInfo> parameterResponse = this.Adaptor.DeviceDataAccess.EndWrite(result).ToList();
                        // CheckResponseErrorInfo returning true is taken as success; its out flag
                        // marks communication errors separately.
                        hasError = ! parameterResponse.CheckResponseErrorInfo(out hasCommunicationError);
                    }
                    catch (Exception ex)
                    {
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                        hasError = true;
                    }

                    // After a communication error the device is not asked to leave service mode.
                    // The return value of LeaveServiceMode is not used, so only its communication
                    // flag affects the result.
                    if (!hasCommunicationError)
                    {
                        serviceMode.LeaveServiceMode();
                        hasCommunicationError = serviceMode.HasCommunicationError;
                    }
                }
                else
                {
                    // Entering failed, so no write is made and the communication flag comes from
                    // the service-mode object.
                    hasCommunicationError = serviceMode.HasCommunicationError;
                }

            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                hasError = true;
            }

            responseMessage = new WriteTuHCEnabledResponsetMessage
            {
                IsSuccessed = (!hasError) && (!hasCommunicationError)
            };

            return responseMessage;
        }
        #endregion

        #region private methods


        private List<WriteRequestInfo> CreateWriteRequest(Guid requestId)
        {
            List<WriteRequestInfo> list = new List<WriteRequestInfo>();

            //Enum Value                Enum                       
            // 11                       "Start Tube Health Check"  

            EnumValue enumValue = new EnumValue(new Fdt.Datatypes.EnumEntry(11, "Start Tube Health Check"));

            // One WriteRequestInfo whose Value is the enum entry, tagged with the Guid created for
            // this call.
            list.Add(new WriteRequestInfo(requestId,
                this.Parameter.GetSpecificParameter(TubeHealthCheckCommandId))
                {
                    Value = enumValue
                });

            return list;
        }

        #endregion
    }
}
