/*
 * Builds a verification request-handler chain whose head is an ActivateRequestHandler given this
 * class's product code constant. The base CreateHandler makes and Inits each of the 26 following
 * handlers with the shared adaptor and parameters, and SetSuccessor joins them in source order.
 * The first 24 links match the sequence VerificationHandlerCreator builds. Here, though,
 * DtmOnlineStateRequestHandler is not the tail: it is followed by CheckTuHCWarning and the read
 * and write TuHC retry-number handlers. A non-null handler passed to GetMessageHandler is returned
 * as it is.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class VerificationHandlerCreator2 : DtmHandlerCreator
    {
        /// <summary>
        /// Assigned to ActivateRequestHandler.ProductCode each time a chain is built, and used
        /// nowhere else here.
        /// </summary>
        private const string RCCT_PRODUCT_CODE = "??";

        public VerificationHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        { }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler verificationHandler = lastHandler;
            // A non-null lastHandler skips the whole build and is returned unchanged.
            if (verificationHandler == null)
            {
                // CreateHandler has already called Init by the time ProductCode is set on the next
                // line; the cast relies on this type producing an ActivateRequestHandler.
                verificationHandler = CreateHandler(typeof(ActivateRequestHandler));
                (verificationHandler as ActivateRequestHandler).ProductCode = VerificationHandlerCreator2.RCCT_PRODUCT_CODE;

                // This is the first link after the head; previousHandler then tracks the tail, so
                // every later block appends exactly one handler.
                DtmRequestHandler currentHandler = CreateHandler(typeof(CheckTuhcResultRequestHandler));
                verificationHandler.SetSuccessor(currentHandler);

                // Each block reassigns previousHandler before creating the next handler; skipping
                // the reassignment would call SetSuccessor on an earlier link again instead of
                // extending the chain.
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
                // With the head as link 1, links 12 and 13 are
                // LoadVFResultFromDatasetRequestHandler and SaveVFResultToDatasetResponseHandler,
                // both created through CreateHandler.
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
                // ReadTuchEnabledRequestHandler, link 18, comes directly before its write
                // counterpart at link 19.
                currentHandler = CreateHandler(typeof(ReadTuchEnabledRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(WriteTuchEnabledRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // Links 20 to 22 are the trend-data handlers, in the order read, to dataset, from
                // dataset.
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
                // This is link 24, which here is followed by three more links.
                currentHandler = CreateHandler(typeof(DtmOnlineStateRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // Links 25 to 27 start here; the order CheckTuHCWarning, ReadTuHCRetryNumber,
                // WriteTuHCRetryNumber is the order of the SetSuccessor calls.
                currentHandler = CreateHandler(typeof(CheckTuHCWarningRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                currentHandler = CreateHandler(typeof(ReadTuHCRetryNumberRequestHandler));
                previousHandler.SetSuccessor(currentHandler);

                previousHandler = currentHandler;
                // This is the tail of the chain, link 27; no successor is set on it here.
                currentHandler = CreateHandler(typeof(WriteTuHCRetryNumberRequestHandler));
                previousHandler.SetSuccessor(currentHandler);
            }
            // Returns the ActivateRequestHandler head, or the caller's handler if one was passed.
            return verificationHandler;
        }
    }
}
