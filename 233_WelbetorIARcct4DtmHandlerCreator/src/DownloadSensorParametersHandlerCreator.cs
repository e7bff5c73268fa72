using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Builds request handlers for downloading sensor parameters: sensor type check, restore,
    /// confirmed download and configuration data read, in service and factory mode.
    /// </summary>
    public sealed class DownloadSensorParametersHandlerCreator : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        private RcctConfigParametersConfiguration configParameters;

        public DownloadSensorParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// The base creator receives null in this overload, so only configParameters holds the
        /// settings.
        /// </summary>
        public DownloadSensorParametersHandlerCreator(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }

        /// <summary>
        /// A non-null lastHandler is returned unchanged; otherwise the download chain is built
        /// (service and factory mode) and its head returned.
        /// </summary>
        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            return lastHandler ?? DownloadParametersChain.Sensor(CreateHandler, this.functionAdaptor, this.configParameters, true);
        }
    }
}
