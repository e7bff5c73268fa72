using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// This class is for verification tests.
    /// </summary>
    public class VerificationFunctionBase
    {
        #region Properties

        /// <summary>
        /// Get Verification Context.
        /// </summary>
        public VerificationFunctionContext VerificationContext { get; protected set; }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationFunctionBase"/> class.
        /// </summary>
        /// <param name="verifiContext">Verification function context.</param>
        public VerificationFunctionBase(VerificationFunctionContext verifiContext)
        {
            // The context may be null; every accessor below then returns null instead of throwing,
            // so callers must check for null.
            this.VerificationContext = verifiContext;
        }

        /// <summary>
        /// Get ReadWriteUtility.
        /// </summary>
        /// <value>This is for ReadWriteUtility property.</value>
        public ReadWriteUtility ReadWriteUtility
        {
            // The utility is read from the context on every access, so if the context is replaced
            // later, the new one is used.
            get
            {
                if (this.VerificationContext == null)
                {
                    return null;
                }

                return this.VerificationContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// Get VerificationResult.
        /// </summary>
        /// <value>This is for VerificationResult property.</value>
        public VerificationToolResult VerificationResult
        {
            // Null when no context is set; the result object belongs to the context and is shared
            // with any other function that uses the same context.
            get
            {
                if (this.VerificationContext == null)
                {
                    return null;
                }

                return this.VerificationContext.VerificationResult;
            }
        }

        /// <summary>
        /// Get RollBackManager.
        /// </summary>
        /// <value>This is for RollBackManager property.</value>
        public ParameterRollBackManager RollBackManager
        {
            // Null when no context is set; the rollback manager comes from the shared context and
            // is not owned by this function.
            get
            {
                if (this.VerificationContext == null)
                {
                    return null;
                }

                return this.VerificationContext.RollBackManager;
            }
        }
    }
}
