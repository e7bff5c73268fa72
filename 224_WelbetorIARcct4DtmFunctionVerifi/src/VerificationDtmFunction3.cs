/*
 * Supplies the parameters and request handler for this verification function. Parameters come from
 * an XML file whose path is built from the assembly name that GetAssemblyInfo returns. The handler
 * is built once, on the first read of RequestHandler, from those parameters and the inherited
 * function adaptor.
 */
namespace Welbetor.IA.Rcct4.Dtm.Function.Verification
{
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using System.Collections.Generic;
    using Welbetor.IA.Rcct4.Dtm.Parameters;
    using Welbetor.IA.Rcct4.Dtm.Handler;
    using Welbetor.IA.Rcct4.Dtm.HandlerCreator;

    public class VerificationDtmFunction3 : VerificationDtmFunctionBase
    {
        private DtmRequestHandler requestHandler;

        protected override RcctParameterConfiguration GetParameters()
        {
            var parameterConfig = new RcctParameterConfiguration();

            var param = new List<ParameterInfo>();

            // With an assembly named A, the path becomes
            // A.ParameterConfig.VerificationParameters3.xml.
            string verificationPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, "VerificationParameters3.xml");
            param.AddRange(GetParams(verificationPath));

            parameterConfig.Parameters = param;
            return parameterConfig;
        }

        /// <summary>
        /// Gets the request handler.
        /// </summary>
        /// <value>The request handler.</value>
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                // The handler is created only while the field is still null, and later reads
                // return the same instance.
                if (this.requestHandler == null)
                {
                    // The inherited parameters field must be filled first, because the creator on
                    // the next line receives it.
                    this.parameters = this.GetParameters();
                    this.requestHandler = new VerificationHandlerCreator3(this.functionAdaptor, this.parameters).GetMessageHandler(null);
                }

                return this.requestHandler;
            }
        }
    }
}
