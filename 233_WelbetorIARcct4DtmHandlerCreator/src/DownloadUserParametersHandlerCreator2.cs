using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler.DownloadParameters;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler.Concentration;
using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Same chain as DownloadUserParametersHandlerCreator, but the download steps need only
    /// service mode.
    /// </summary>
    public sealed class DownloadUserParametersHandlerCreator2 : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        private RcctConfigParametersConfiguration configParameters;

        public DownloadUserParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// The base creator receives null here; the config parameters are kept only in this class's
        /// own field.
        /// </summary>
        public DownloadUserParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }

        /// <summary>
        /// A non-null lastHandler is returned unchanged; otherwise the download chain is built
        /// (service mode only) and its head returned.
        /// </summary>
        public override DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler)
        {
            return lastHandler ?? DownloadParametersChain.User(CreateHandler, this.functionAdaptor, this.configParameters, false);
        }
    }
}
