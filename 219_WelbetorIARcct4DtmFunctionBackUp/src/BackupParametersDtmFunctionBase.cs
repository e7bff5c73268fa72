using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.BackUpParameters
{
    /// <summary>
    /// Base of the backup parameters DTM functions: a DtmFunctionBase whose request handler is
    /// built with the configuration parameters.
    /// </summary>
    public abstract class BackupParametersDtmFunctionBase : DtmFunctionBase
    {
        /// <summary>
        /// Gets the configuration parameters the request handler is built with.
        /// </summary>
        protected abstract RcctConfigParametersConfiguration GetParameters();
    }
}
