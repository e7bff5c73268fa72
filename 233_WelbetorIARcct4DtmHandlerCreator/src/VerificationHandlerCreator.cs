/*
 * Builds the verification request-handler chain. Its head is an ActivateRequestHandler carrying
 * the product code constant, followed by 23 handlers created by the base CreateHandler and joined
 * one after another with SetSuccessor. The chain runs from check handlers such as CheckTuhcResult
 * and StartDiagnosis, through dataset, report, device-info and trend-data handlers, to
 * CheckTuHCAlarmRequestHandler and DtmOnlineStateRequestHandler. Every handler is Init-ed with the
 * shared adaptor and parameters before linking. A non-null handler passed in is returned with no
 * chain built.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class VerificationHandlerCreator : DtmHandlerCreator
    {
        /// <summary>
        /// Copied into ActivateRequestHandler.ProductCode on every build.
        /// </summary>
        private const string RCCT_PRODUCT_CODE = "41";

        public VerificationHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        { }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler verificationHandler = lastHandler;
            // Only a null lastHandler leads to a build; a given head is returned untouched.
            if (verificationHandler == null)
            {
                // Init has already run inside CreateHandler when the next line sets ProductCode,
                // and the cast there depends on CreateHandler returning an ActivateRequestHandler
                // for this type.
                verificationHandler = CreateHandler(typeof(ActivateRequestHandler));
                (verificationHandler as ActivateRequestHandler).ProductCode = VerificationHandlerCreator.RCCT_PRODUCT_CODE;

                // This is the first successor of the head; from here previousHandler holds the
                // tail, and each two-line block appends one new instance.
                DtmRequestHandler currentHandler = CreateHandler(typeof(CheckTuhcResultRequestHandler));
                verificationHandler.SetSuccessor(currentHandler);

                // Each block reassigns previousHandler before creating the next handler; without
                // that reassignment the new handler would be attached by calling SetSuccessor on
                // an earlier link again.
                DtmRequestHandler previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckTuchEnabledRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(StartDiagnosisRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckOptFunctionCodeRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckDeviceFailureReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckHardwareFailureReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckSensorRangeReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckConfigurationReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckTakeReferenceResultRequestHandle));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckTuhcHealthResultRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // Counting the head as link 1, links 12 and 13 are the dataset load and save
                // handlers; SaveVFResultToDatasetResponseHandler is made through the same
                // CreateHandler call as the request handlers.
                currentHandler = CreateHandler(typeof(LoadVFResultFromDatasetRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(SaveVFResultToDatasetResponseHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(LoadReportDataRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(ReadDeviceInfoRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(ReadCurrentResultNoRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(ReadTuHCProPerRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // ReadTuchEnabledRequestHandler sits directly before
                // WriteTuchEnabledRequestHandler, as links 18 and 19.
                currentHandler = CreateHandler(typeof(ReadTuchEnabledRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(WriteTuchEnabledRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // Links 20 to 22, counting the head as 1, are the trend-data handlers.
                currentHandler = CreateHandler(typeof(TrendDataReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(TrendDataToDatasetReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(TrendDataFromDatasetReuqestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(CheckTuHCAlarmRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // This is link 24 and the tail; no successor is set on it here.
                currentHandler = CreateHandler(typeof(DtmOnlineStateRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

            }
            // This is the ActivateRequestHandler built above, or the caller's handler when one was
            // passed.
            return verificationHandler;
        }

    }
}
