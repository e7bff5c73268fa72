using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    /// <summary>
    /// Base of a chain of responsibility: each handler either answers a request or passes it to its
    /// Successor, and a null Successor ends the chain.
    /// </summary>
    public abstract class DtmRequestHandler
    {
        private IFunctionAdaptor adaptor;
        private DtmRequestHandler successor;
        private RcctParameterConfiguration parameter;
        private RcctConfigParametersConfiguration configParameter;
        private RcctEventParametersConfiguration eventParameters;

        /// <summary>
        /// Implementations may return null when no handler in the chain takes the request.
        /// </summary>
        public abstract AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage);

		/// <summary>
		/// IFunctionAdaptor adaptor instance.
		/// </summary>
		public IFunctionAdaptor Adaptor
        {
            get { return adaptor; }
        }

		/// <summary>
		/// RcctParameterConfiguration configure object instance.
		/// </summary>
		public RcctParameterConfiguration Parameter
        {
            get { return parameter; }
        }

		/// <summary>
		/// RcctConfigParamterConfiguration configure object instance.
		/// </summary>
		public RcctConfigParametersConfiguration ConfigParameter 
        {
            get { return configParameter; } 
        }

		/// <summary>
		/// RcctEventParametersConfiguration configure object instance.
		/// </summary>
		public RcctEventParametersConfiguration EventParameter 
        {
            get { return eventParameters; } 
        }

		/// <summary>
		/// DtmRequestHanlder successer instance.
		/// </summary>
		public DtmRequestHandler Successor
		{
			get
			{
				return successor;
			}
			set
			{
				successor = value;
			}
		}

		/// <summary>
		/// initial function in DtmRequestHanlder instance.
		/// </summary>
		/// <param name="functionAdaptor">IFunctionAdaptor in DTM MEPL</param>
		/// <param name="parameterConfiguration">RcctParameterConfiguration configure object instance.</param>
		public void Init(IFunctionAdaptor functionAdaptor, RcctParameterConfiguration parameterConfiguration)
        {
            adaptor = functionAdaptor;
            parameter = parameterConfiguration;
        }

		/// <summary>
		/// initial function in DtmRequestHanlder instance.
		/// </summary>
		/// <param name="functionAdaptor">IFunctionAdaptor in DTM MEPL</param>
		/// <param name="parameterConfiguration">RcctEventParametersConfiguration configure object instance.</param>
		public void Init(IFunctionAdaptor functionAdaptor, RcctEventParametersConfiguration parameterConfiguration)
        {
            adaptor = functionAdaptor;
            eventParameters = parameterConfiguration;
        }

		/// <summary>
		/// initial function in DtmRequestHanlder instance.
		/// </summary>
		/// <param name="functionAdaptor">IFunctionAdaptor in DTM MEPL</param>
		/// <param name="parameterConfiguration">RcctConfigParameterConfigure configure object instance.</param>
		public void Init(IFunctionAdaptor functionAdaptor, RcctConfigParametersConfiguration parameterConfiguration)
        {
            adaptor = functionAdaptor;
            configParameter = parameterConfiguration;
        }

		/// <summary>
		/// set DtmRequestHandler successer instance.
		/// </summary>
		/// <param name="requestHandler">DtmRequestHandler instance</param>
		public void SetSuccessor(DtmRequestHandler requestHandler)
		{
			Successor = requestHandler;
		}
	}
}
