using Welbetor.IA.Dtm.AdvanceFunction;
using Fdt.Datatypes;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.BackUpParameters
{
    /// <summary>
    /// Backup Paramters DTM Function for FF devices.
    /// </summary>
    public class BackupParametersDtmFunctionFF : BackupParametersDtmFunctionBase
    {
        /// <summary>
        /// Message Request Handler member object
        /// </summary>
        DtmRequestHandler requestHandler;

        /// <summary>
        /// Get user defined parameters for function
        /// </summary>
        /// <returns>instance of user defined parameters</returns>
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            // Starts as an empty configuration so that a failure below still returns a usable,
            // empty parameter list instead of null.
            RcctConfigParametersConfiguration parameters = new RcctConfigParametersConfiguration();
            try
            {
                // The resource name is built from the assembly that defines
                // RcctConfigParametersConfiguration, so the XML must be embedded in that assembly
                // under its ParameterConfig folder.
                System.Reflection.AssemblyName asmName = ParametersConfigUtility.GetAssemblyInfo<RcctConfigParametersConfiguration>().GetName();
                string fileName = string.Format("{0}.ParameterConfig.{1}", asmName.Name, "ConfigParameters_FF.xml");

                // Get Parameters
                parameters = ParametersConfigUtility.GetParams<RcctConfigParametersConfiguration>(fileName);
            }
            catch
            {
                // Do noting when exception occurs.
            }
            return parameters;
        }
        #region DTM Function's Member and Method

        /// <summary>
        /// Get Message Request Handler
        /// </summary>
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                if (this.requestHandler == null)
                {
                    // Created once, on first access, and then reused; the parameters are loaded
                    // only at this point. Without a lock, two threads reading this at the same
                    // time can each create a handler.
                    this.requestHandler = new BackUpParametersHandlerCreator(this.functionAdaptor, this.GetParameters()).GetMessageHandler(null);
                }
                return this.requestHandler;
            }
        }
        #endregion
    }
}
