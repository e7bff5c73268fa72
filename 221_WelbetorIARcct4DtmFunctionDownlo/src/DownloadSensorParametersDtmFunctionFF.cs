/*
 * Supplies the sensor-parameter download function with its request handler, built from parameters
 * read from the ConfigParameters_FF.xml configuration. GetParameters runs only when the handler is
 * first requested, and the handler keeps that result from then on.
 */
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.DownloadParameters
{
    public class DownloadSensorParametersDtmFunctionFF : DownloadSensorParametersDtmFunctionBase
    {
        protected DtmRequestHandler requestHandler;
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            RcctConfigParametersConfiguration parameters = new RcctConfigParametersConfiguration();
            try
            {
                // The name joins the configuration type's assembly name, ".ParameterConfig." and
                // the file name: an assembly named A gives
                // "A.ParameterConfig.ConfigParameters_FF.xml".
                string ConfigPath = string.Format(@"{0}{1}{2}", ParametersConfigUtility.GetAssemblyInfo<RcctConfigParametersConfiguration>().GetName().Name, @".ParameterConfig.", @"ConfigParameters_FF.xml");
                parameters = ParametersConfigUtility.GetParams<RcctConfigParametersConfiguration>(ConfigPath);
            }
            catch
            {

            }
            // Any failure while reading is swallowed, so the caller gets the new, unfilled
            // configuration instead of an exception.
            return parameters;
        }
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                // Built once on first read; later reads return the same handler, even if it was
                // built from an unfilled configuration.
                if (requestHandler == null)
                {
                    requestHandler = new DownloadSensorParametersHandlerCreator(base.functionAdaptor, GetParameters()).GetMessageHandler();
                }
                
                return requestHandler;
            }   
        }
    }
}
