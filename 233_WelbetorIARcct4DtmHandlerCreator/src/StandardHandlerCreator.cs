/*
 * Builds the request-handler chain for standard concentration work, headed by one
 * AdaptorRequestHandler that wraps a Standard.StandardCalculationRequestHandler. The device type
 * string given to the constructor selects the links: one set for "0x3760", a set of mostly RCCT3
 * types for "0x0042", and none for other values. Each added link is created and Init-ed by the
 * base CreateHandler and appended with SetSuccessor in source order. A non-null handler passed to
 * GetMessageHandler comes back as it is.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Concentration = Welbetor.IA.Rcct4.Dtm.Handler.Concentration;
using Standard = Welbetor.IA.Rcct4.Handler.Concentration.Standard;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    public sealed class StandardHandlerCreator : DtmHandlerCreator
    {
        /// <summary>
        /// Null until StandardCalculateRequestHandler is first read; after that the same instance
        /// is returned.
        /// </summary>
        private AdaptorRequestHandler standardRequestHandler;

        public AdaptorRequestHandler StandardCalculateRequestHandler
        {
            get
            {
                if (standardRequestHandler == null)
                {
                    // This head is built without CreateHandler, so Init is not called on it here.
                    standardRequestHandler = new AdaptorRequestHandler { RequestHandler = new Standard.StandardCalculationRequestHandler() };
                }

                return standardRequestHandler;
            }
        }

        /// <summary>
        /// Compared with == against string literals, which is ordinal and case-sensitive, so null
        /// or any other text selects no branch.
        /// </summary>
        private string deviceType = string.Empty;

        public StandardHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters, string deviceTypeId)
            : base(functionAdaptor, parameters)
        {
            deviceType = deviceTypeId;
        }

        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            DtmRequestHandler standardHandler = lastHandler;
            // A caller-supplied head skips the build and is returned untouched.
            if (standardHandler == null)
            {
                // Every build reuses this cached head and sets its successor afresh.
                standardHandler = StandardCalculateRequestHandler;

                if ("0x3760" == deviceType)
                {
                    // For "0x3760" the chain is the head, ReadSetInfo, ReadConcMeasurement,
                    // ReadStandardCoefficient, ReadDeviceUnit, ReadSIOnly, WriteDensTempUnit,
                    // WriteStandardCoefficients and DtmOnlineState: nine links, with no
                    // clear-coefficients step.
                    DtmRequestHandler currentHandler = CreateHandler(typeof(Concentration.ReadSetInfoRequestHandler));
                    standardHandler.SetSuccessor(currentHandler);

                    // previousHandler holds the current tail, and each pair of lines appends one
                    // link, so the block order is the chain order.
                    DtmRequestHandler previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadConcMeasurementDtmRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.ReadStandardCoefficientRequestHandler));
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
                    currentHandler = CreateHandler(typeof(Concentration.WriteStandardCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    // This is the tail of this branch; nothing follows it.
                    currentHandler = CreateHandler(typeof(Concentration.DtmOnlineStateRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);
                }
                // This branch is reached only with a different string, since deviceType cannot
                // equal both literals.
                if ("0x0042" == deviceType)
                {
                    // For "0x0042" the chain is the head plus seven handlers, eight links in all,
                    // starting with RCCT3ReadConcMeasurementDtmRequestHandler and with no
                    // ReadSetInfo link.
                    DtmRequestHandler currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadConcMeasurementDtmRequestHandler));
                    standardHandler.SetSuccessor(currentHandler);

                    DtmRequestHandler previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3ReadStandardCoefficientRequestHandler));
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
                    currentHandler = CreateHandler(typeof(Concentration.RCCT3WriteStandardCoefficientsRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);

                    previousHandler = currentHandler;
                    currentHandler = CreateHandler(typeof(Concentration.DtmOnlineStateRequestHandler));
                    previousHandler.SetSuccessor(currentHandler);
                }
            }

            return standardHandler;
        }

    }
}
