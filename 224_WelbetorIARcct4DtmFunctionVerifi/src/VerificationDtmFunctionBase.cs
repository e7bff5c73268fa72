using System.Collections.Generic;
using System.Reflection;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;

namespace Welbetor.IA.Rcct4.Dtm.Function.Verification
{
    /// <summary>
    /// Base of the verification DTM functions: a DtmFunctionBase that loads the ParameterConfig
    /// resources of the parameters assembly.
    /// </summary>
    public abstract class VerificationDtmFunctionBase : DtmFunctionBase
    {
        /// <summary>
        /// The parameters the request handler was built with; set by the derived class.
        /// </summary>
        protected RcctParameterConfiguration parameters;

        private Assembly assemblyInfo;

        /// <summary>
        /// Gets the parameters the request handler is built with.
        /// </summary>
        protected abstract RcctParameterConfiguration GetParameters();

        /// <summary>
        /// The assembly that holds the ParameterConfig resources: the one defining
        /// RcctParameterConfiguration.
        /// </summary>
        protected Assembly GetAssemblyInfo()
        {
            if (assemblyInfo == null)
            {
                assemblyInfo = ParametersConfigUtility.GetAssemblyInfo<RcctParameterConfiguration>();
            }

            return assemblyInfo;
        }

        /// <summary>
        /// The parameters of the configuration embedded as resource fileName; null when the XML
        /// cannot be read.
        /// </summary>
        protected IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            RcctParameterConfiguration configuration = ParametersConfigUtility.GetParams<RcctParameterConfiguration>(fileName);
            return configuration != null ? configuration.Parameters : null;
        }
    }
}
