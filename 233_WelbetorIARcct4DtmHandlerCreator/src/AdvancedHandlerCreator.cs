/*
 * Builds the request-handler chain for advanced concentration work, headed by one
 * AdaptorRequestHandler that wraps an Advanced.AdvancedCalculationRequestHandler.
 * GetMessageHandler picks the links from the device type string given to the constructor: one set
 * for "0x3760", a set of mostly RCCT3 types for "0x0042", and no added links for any other value.
 * Every link after the head comes from the base CreateHandler, which Inits it with the shared
 * adaptor and parameters. The links are joined in a fixed order with SetSuccessor. A non-null
 * handler passed in is returned unchanged.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Concentration = Welbetor.IA.Rcct4.Dtm.Handler.Concentration;
using Advanced = Welbetor.IA.Rcct4.Handler.Concentration.Advanced;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class AdvancedHandlerCreator : DtmHandlerCreator
    {
        /// <summary>
        /// Null until AdvancedCalculateRequestHandler is first read, then kept for this creator's
        /// lifetime.
        /// </summary>
        private AdaptorRequestHandler advancedRequestHandler;

        public AdaptorRequestHandler AdvancedCalculateRequestHandler
        {
            get
            {
                if (advancedRequestHandler == null)
                {
                    // Made directly instead of through CreateHandler, so this class never calls
                    // Init on the head.
                    advancedRequestHandler = new AdaptorRequestHandler { RequestHandler = new Advanced.AdvancedCalculationRequestHandler() };
                }
                return advancedRequestHandler;
            }
        }

        /// <summary>
        /// Matched below by exact, case-sensitive string equality, so "0X3760" or a null id matches
        /// neither branch.
        /// </summary>
        private string deviceType = string.Empty;

        public AdvancedHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters, string deviceTypeId)
            : base(functionAdaptor, parameters)
        {
            deviceType = deviceTypeId;
        }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler standardHandler = lastHandler;
            // Only a null lastHandler starts a build; an existing head is given back with no links
            // added.
            if (standardHandler == null)
            {
                // This is the cached head: two builds return the same object, and each build calls
                // SetSuccessor on it again.
                standardHandler = AdvancedCalculateRequestHandler;

                // The two ifs are separate, but one string can equal at most one literal, so at
                // most one branch runs.
                if ("0x3760" == deviceType)
                {
                    // For "0x3760" the chain is the head plus nine handlers, ten links in all,
                    // ending in DtmOnlineStateRequestHandler.
                    DtmRequestHandler currentHandler = CreateHandler(typeof(Concentration.ReadSetInfoRequestHandler));
                    standardHandler.SetSuccessor(currentHandler);

                    // previousHandler trails currentHandler by one step, so each SetSuccessor call
                    // appends to the tail; moving a block moves that link in the chain.
                    DtmRequestHandler previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadConcMeasurementDtmRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadAdvancedCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ClearExistingCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadDeviceUnitRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadSIOnlyRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.WriteDensTempUnitRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.WriteAdvancedCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    // This is the tail of this branch; no successor is set on it here.
                    currentHandler = CreateHandler(typeof(Concentration.DtmOnlineStateRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);
                }
                if ("0x0042" == deviceType)
                {
                    // For "0x0042" there is no ReadSetInfo link; the head plus eight handlers
                    // gives nine links.
                    DtmRequestHandler currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadConcMeasurementDtmRequestHandler));
                    standardHandler.SetSuccessor(currentHandler);

                    DtmRequestHandler previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadAdvancedCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3ClearExistingCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadDeviceUnitRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadSIOnlyRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3WriteDensTempUnitRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3WriteAdvancedCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.DtmOnlineStateRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);
                }
            }

            // This is either the caller's handler or the cached calculate adaptor.
            return standardHandler;
        }
    }
}
