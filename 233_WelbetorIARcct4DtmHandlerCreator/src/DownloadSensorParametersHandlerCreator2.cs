using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler;

namespace Welbetor.IA.Rcct4.Dtm.HandlerCreator
{
    /// <summary>
    /// Same as DownloadSensorParametersHandlerCreator. Any difference in chain behaviour must come
    /// from the base creator.
    /// </summary>
    public sealed class DownloadSensorParametersHandlerCreator2 : DtmHandlerCreator
    {
        private IFunctionAdaptor functionAdaptor { get; set; }

        private RcctParameterConfiguration parameters;

        private RcctConfigParametersConfiguration configParameters;

        public DownloadSensorParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameters)
            : base(functionAdaptor, parameters)
        {
            this.functionAdaptor = functionAdaptor;
            this.parameters = parameters;
        }

        /// <summary>
        /// The base creator receives null here; the config parameters stay in this class's own
        /// field.
        /// </summary>
        public DownloadSensorParametersHandlerCreator2(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameters)
            : base(functionAdaptor, null)
        {
            this.functionAdaptor = functionAdaptor;
            this.configParameters = parameters;
        }
    }
}
