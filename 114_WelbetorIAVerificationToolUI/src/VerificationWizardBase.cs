using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.VerificationTool.UI
{
    /// <summary>
    /// Class VerificationWizardBase.
    /// </summary>
    public class VerificationWizardBase
    {
        /// <summary>
        /// Gets the verification context.
        /// </summary>
        /// <value>The verification context.</value>
        public VerificationFunctionContext VerificationContext { get; protected set; }

        /// <summary>
        /// Initializes the specified verifi context.
        /// </summary>
        /// <param name="verifiContext">The verifi context.</param>
        public virtual void Initialize(VerificationFunctionContext verifiContext)
        {
            // Overrides should call this first, otherwise ReadWriteUtility and VerificationResult
            // keep returning null.
            VerificationContext = verifiContext;
        }

        /// <summary>
        /// Gets the read write utility.
        /// </summary>
        /// <value>The read write utility.</value>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                // Null until Initialize has run. Callers get null here rather than an exception,
                // so they must check before use.
                if(VerificationContext == null)
                {
                    return null;
                }
                return VerificationContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// Gets the verification result.
        /// </summary>
        /// <value>The verification result.</value>
        public VerificationToolResult VerificationResult
        {
            get
            {
                // Same rule as ReadWriteUtility: null before Initialize, and also null while the
                // context holds no result.
                if (VerificationContext == null)
                {
                    return null;
                }

                return VerificationContext.VerificationResult;
            }
        }
    }
}
