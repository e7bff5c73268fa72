/*
 * A view-model base that receives its verification context at construction. It exposes the
 * context's read/write utility, result and rollback manager through getters that tolerate a null
 * context, so bindings can read them before a context exists.
 */
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class VerificationModelBase : DataErrorInfoObject
    {
        public VerificationFunctionContext VerificationContext { get; protected set; }
        /// <summary>
        /// The context may be null; the getters below then yield null instead of throwing.
        /// </summary>
        public VerificationModelBase(VerificationFunctionContext verifiContext)
        {
            this.VerificationContext = verifiContext;
        }
        /// <summary>
        /// Reads through to the context on every access, so a subclass that replaces the context
        /// changes what this returns.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                if (VerificationContext == null)
                {
                    return null;
                }
                else
                {
                    return VerificationContext.ReadWriteUtility;
                }
            }
        }

        public VerificationToolResult VerificationResult
        {
            get
            {
                if (VerificationContext == null)
                {
                    return null;
                }
                else
                {
                    return VerificationContext.VerificationResult;
                }
            }
        }

        /// <summary>
        /// Follows the same null rule as the other getters.
        /// </summary>
        public ParameterRollBackManager RollBackManager
        {
            get
            {
                if (VerificationContext == null)
                {
                    return null;
                }
                else
                {
                    return VerificationContext.RollBackManager;
                }
            }
        }

    }
}
