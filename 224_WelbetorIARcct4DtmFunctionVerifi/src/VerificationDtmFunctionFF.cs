using System.Linq;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.Verification
{
    /// <summary>
    /// Verification DTM Function for FF protocol.
    /// </summary>
    public class VerificationDtmFunctionFF : VerificationDtmFunctionBase
    {
        #region Private Members
        /// <summary>
        /// Handler to handle Event from DTM Framework.
        /// </summary>
        private DtmRequestHandler requestHandler;
        #endregion

        #region Public Members
        #region Protected Method
        /// <summary>
        /// This method gets the Parameters used in DTM from FF Parameter Configuration File.
        /// </summary>
        /// <returns>Returns Rcct Parameter Configuration for Verification.</returns>
        protected override RcctParameterConfiguration GetParameters()
        {
            RcctParameterConfiguration parameters = new RcctParameterConfiguration();
            // Any failure while locating or loading the FF configuration file is swallowed, so
            // callers never see an exception here and must cope with an empty parameter set.
            try
            {
                //Create the string name of the Verification parameters FF configuration file
                string parameterFileName = string.Format("{0}.ParameterConfig.{1}", ParametersConfigUtility.GetAssemblyInfo<RcctParameterConfiguration>().GetName().Name, "VerificationParameters_FF.xml");

                //Get the Verification Parameters for FF from Configuration File.
                RcctParameterConfiguration configuration = ParametersConfigUtility.GetParams<RcctParameterConfiguration>(parameterFileName);
                // Only the parameter list is copied across; the configuration object itself is not
                // kept.
                parameters.Parameters = configuration.Parameters;
            }
            catch
            {
            }
            // Returned even when loading failed, so this is never null but may hold no parameters.
            return parameters;
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the Instance of Verification Request Handler for Verification DTM FF.
        /// </summary>
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                // The handler is created once, on first read, and reused after that; if the load
                // failed, the handler is built from the empty parameter set and keeps it.
                if (this.requestHandler == null)
                {
                    //Get the Parameters from Configuration file.
                    this.parameters = this.GetParameters();

                    // The parameters are assigned to the base field before the handler is built,
                    // so the creator and the base class see the same set.
                    this.requestHandler = new VerificationHandlerCreator(functionAdaptor, this.parameters).GetMessageHandler(null);
                }
                return this.requestHandler;
            }
        } 
        #endregion
    }
}
