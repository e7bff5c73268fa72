/*
 * Supplies the user-parameter download function with a request handler, built once from the
 * ConfigParameters_FF.xml parameters; the first RequestHandler read triggers GetParameters and the
 * handler creation.
 */
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.DownloadParameters
{
    public class DownloadUserParametersDtmFunctionFF : DownloadUserParametersDtmFunctionBase
    {
        private DtmRequestHandler requestHandler;
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            RcctConfigParametersConfiguration parameters = new RcctConfigParametersConfiguration();
            try
            {
                // Built from the assembly name of the configuration type plus
                // ".ParameterConfig.ConfigParameters_FF.xml", the same configuration name the
                // sensor function reads.
                string ConfigPath = string.Format(@"{0}{1}{2}", ParametersConfigUtility.GetAssemblyInfo<RcctConfigParametersConfiguration>().GetName().Name,@".ParameterConfig.",@"ConfigParameters_FF.xml");
                parameters = ParametersConfigUtility.GetParams<RcctConfigParametersConfiguration>(ConfigPath);
            }
            catch
            {
                
            }
            // If loading throws, the exception is discarded and the default-constructed
            // configuration goes on to the handler creator.
            return parameters;
        }
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                // The handler is made only while the field is null; every later call reuses it
                // without reloading parameters.
                if (requestHandler == null)
                {
                    requestHandler = new DownloadUserParametersHandlerCreator(base.functionAdaptor, GetParameters()).GetMessageHandler();
                }
                
                return requestHandler;
            }   
        }
    }
}
