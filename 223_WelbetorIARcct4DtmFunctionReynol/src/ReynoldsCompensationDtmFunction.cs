/*
 * Loads the Reynolds compensation parameter list from an embedded XML resource and lazily builds
 * the request handler from those parameters and the function adaptor. Because the handler creator
 * takes both, Initialize must have set the adaptor before RequestHandler is first read.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;

namespace Welbetor.IA.Rcct4.Dtm.Function.ReynoldsCompensation
{
    public class ReynoldsCompensationDtmFunction : ReynoldsCompensationDtmFunctionBase
    {
        private DtmRequestHandler requestHandler;

        protected override RcctParameterConfiguration GetParameters()
        {
            RcctParameterConfiguration parameterConfiguration = new RcctParameterConfiguration();
            List<ParameterInfo> parametersList = new List<ParameterInfo>();
            // The resource name is the assembly's simple name plus a fixed suffix, so an assembly
            // named A gives "A.ParameterConfig.ReynoldsCompensationParameters.xml".
            string xmlName = string.Format("{0}.ParameterConfig.{1}", GetAssemblyInfo().GetName().Name, "ReynoldsCompensationParameters.xml");
            parametersList.AddRange(GetParams(xmlName));
            parameterConfiguration.Parameters = parametersList;
            
            return parameterConfiguration;
        }

        public override DtmRequestHandler RequestHandler
        {
            get
            {
                // The handler is built once and cached, so the parameters are read only on the
                // first access and later calls reuse the same handler.
                if (requestHandler == null)
                {
                    parameters = GetParameters();
                    DtmHandlerCreator handlerCreator;
                    handlerCreator = new ReynoldsCompensationHandlerCreator(functionAdaptor, parameters);
                    requestHandler = handlerCreator.GetMessageHandler(null);
                }
                return requestHandler;
            }
        }
    }
}
