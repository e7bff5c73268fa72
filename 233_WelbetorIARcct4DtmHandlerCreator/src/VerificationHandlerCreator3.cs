using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Create Handler for Verification Parameters.
    /// </summary>
    public sealed class VerificationHandlerCreator3 : DtmHandlerCreator
    {
        private const string RCCT_PRODUCT_CODE = "??";                                 // Product code for device.
        #region Constructor
        /// <summary>
        /// Constructor for Verification Handler Creater.
        /// </summary>
        /// <param name="functionAdaptor">Function Adaptor</param>
        /// <param name="parameters">RcctParameterConfiguration</param>
        public VerificationHandlerCreator3(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {

        }
        #endregion
        #region Public/Internal Methods
        /// <summary>
        /// Gets the send requests message handlers for Advanced Diagnosis. 
        /// 1. Activate
        /// 2. Check downloaded TUHC calculation result
        /// 3. Check TUCH enabled
        /// 4. Check start diagnosis
        /// 5. Check optional function code
        /// 6. check device failure
        /// 7. Check hardware failure
        /// 8. Check sensor range
        /// 9. Check dynamic configuration
        /// 10. Check take reference
        /// 11. Check TUHC health result
        /// 12. Load VF result from dataset
        /// 13. Save VF result to dataset
        /// 14. Load report data
        /// 15. Get device info
        /// 16. Get current result No
        /// 17. Get TUHC Pro Per
        /// 18. Get TUCH Enabled
        /// 19. Set TUHC Enabled
        /// 20. Trend Data
        /// 21. Trend Data To Dataset
        /// 22. Trend Data From Dataset
        /// 23. Check TUHC Alarm
        /// 24. Check if Dtm Online
        /// 25. Check TuHC Warning
        /// 26. Read TUHC Retry Number
        /// 27. Write TUHC Retry Number
        /// </summary>
        /// <param name="lastHandler">last handler</param>
        /// <returns>Messages Handler </returns>
        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            // When a chain is passed in, it is returned as is; none of the verification handlers
            // below are created or appended to it.
            DtmRequestHandler h = lastHandler;
            if (h == null)
            {
                // The activate handler is the head of the chain and is the object returned to the
                // caller. The cast assumes CreateHandler returns an instance of the requested
                // type; otherwise the product code assignment would fail on null.
                h = CreateHandler(typeof(ActivateRequestHandler));
                (h as ActivateRequestHandler).ProductCode = RCCT_PRODUCT_CODE;

                // Each handler is created and then linked as the successor of the one before it,
                // so the link order matches the numbered list in the summary. Inserting a handler
                // means setting it as successor of its predecessor and setting the next handler as
                // its own successor, or the rest of the chain is cut off.
                DtmRequestHandler hCheckTuhcResult = CreateHandler(typeof(CheckTuhcResultRequestHandler));
                h.SetSuccessor(hCheckTuhcResult);

                DtmRequestHandler hCheckTuchEnabled = CreateHandler(typeof(CheckTuchEnabledRequestHandler));
                hCheckTuhcResult.SetSuccessor(hCheckTuchEnabled);

                DtmRequestHandler hCheckStartDiagnosis = CreateHandler(typeof(StartDiagnosisRequestHandler));
                hCheckTuchEnabled.SetSuccessor(hCheckStartDiagnosis);

                DtmRequestHandler hCheckOptFunctionCode = CreateHandler(typeof(CheckOptFunctionCodeRequestHandler));
                hCheckStartDiagnosis.SetSuccessor(hCheckOptFunctionCode);

                DtmRequestHandler hCheckDeviceFailure = CreateHandler(typeof(CheckDeviceFailureReuqestHandler));
                hCheckOptFunctionCode.SetSuccessor(hCheckDeviceFailure);

                DtmRequestHandler hCheckHardwareFailure = CreateHandler(typeof(CheckHardwareFailureReuqestHandler));
                hCheckDeviceFailure.SetSuccessor(hCheckHardwareFailure);

                DtmRequestHandler hCheckSensorRange = CreateHandler(typeof(CheckSensorRangeReuqestHandler));
                hCheckHardwareFailure.SetSuccessor(hCheckSensorRange);

                DtmRequestHandler hCheckDynamicConfig = CreateHandler(typeof(CheckConfigurationReuqestHandler));
                hCheckSensorRange.SetSuccessor(hCheckDynamicConfig);
                
                DtmRequestHandler hCheckTakeReference = CreateHandler(typeof(CheckTakeReferenceResultRequestHandle));
                hCheckDynamicConfig.SetSuccessor(hCheckTakeReference);

                DtmRequestHandler hTuhcHealth = CreateHandler(typeof(CheckTuhcHealthResultRequestHandler));
                hCheckTakeReference.SetSuccessor(hTuhcHealth);

                DtmRequestHandler hLoadVFResultFromDataset = CreateHandler(typeof(LoadVFResultFromDatasetRequestHandler));
                hTuhcHealth.SetSuccessor(hLoadVFResultFromDataset);

                // Although this type is named as a response handler, it is linked into the chain
                // the same way as the request handlers around it.
                DtmRequestHandler hSaveVFResultToDataset = CreateHandler(typeof(SaveVFResultToDatasetResponseHandler));
                hLoadVFResultFromDataset.SetSuccessor(hSaveVFResultToDataset);

                DtmRequestHandler hLoadReportData = CreateHandler(typeof(LoadReportDataRequestHandler3));
                hSaveVFResultToDataset.SetSuccessor(hLoadReportData);

                DtmRequestHandler hReadDeviceInfo = CreateHandler(typeof(ReadDeviceInfoRequestHandler));
                hLoadReportData.SetSuccessor(hReadDeviceInfo);

                DtmRequestHandler hReadCurrentResultNo = CreateHandler(typeof(ReadCurrentResultNoRequestHandler));
                hReadDeviceInfo.SetSuccessor(hReadCurrentResultNo);

                DtmRequestHandler hReadTuhcProPer = CreateHandler(typeof(ReadTuHCProPerRequestHandler));
                hReadCurrentResultNo.SetSuccessor(hReadTuhcProPer);

                DtmRequestHandler hReadTuchEnabled = CreateHandler(typeof(ReadTuchEnabledRequestHandler));
                hReadTuhcProPer.SetSuccessor(hReadTuchEnabled);

                DtmRequestHandler hSetTuchEnabled = CreateHandler(typeof(WriteTuchEnabledRequestHandler));
                hReadTuchEnabled.SetSuccessor(hSetTuchEnabled);

                // The three trend data handlers sit together in the order live data, save to
                // dataset, then load from dataset.
                DtmRequestHandler hTrendData = CreateHandler(typeof(TrendDataReuqestHandler));
                hSetTuchEnabled.SetSuccessor(hTrendData);

                DtmRequestHandler hTrendDataToDataset = CreateHandler(typeof(TrendDataToDatasetReuqestHandler));
                hTrendData.SetSuccessor(hTrendDataToDataset);

                DtmRequestHandler hTrendDataFromDataset = CreateHandler(typeof(TrendDataFromDatasetReuqestHandler));
                hTrendDataToDataset.SetSuccessor(hTrendDataFromDataset);

                DtmRequestHandler hTuhcAlarm = CreateHandler(typeof(CheckTuHCAlarmRequestHandler));
                hTrendDataFromDataset.SetSuccessor(hTuhcAlarm);

                // The online state check is placed after the alarm check and before the warning
                // check rather than near the start of the chain.
                DtmRequestHandler hDtmOnlineState = CreateHandler(typeof(DtmOnlineStateRequestHandler));
                hTuhcAlarm.SetSuccessor(hDtmOnlineState);

                DtmRequestHandler hTuhcWarning = CreateHandler(typeof(CheckTuHCWarningRequestHandler));
                hDtmOnlineState.SetSuccessor(hTuhcWarning);

                DtmRequestHandler hReadTuhcRetry = CreateHandler(typeof(ReadTuHCRetryNumberRequestHandler));
                hTuhcWarning.SetSuccessor(hReadTuhcRetry);

                // This is the tail of the chain; no successor is set on it, so appending a handler
                // means calling SetSuccessor on this one.
                DtmRequestHandler hWriteTuhcRetry = CreateHandler(typeof(WriteTuHCRetryNumberRequestHandler));
                hReadTuhcRetry.SetSuccessor(hWriteTuhcRetry);
            }
            // Returns the activate handler at the head of the new chain, or lastHandler unchanged
            // when one was given.
            return h;
        }
        #endregion
    }
}
