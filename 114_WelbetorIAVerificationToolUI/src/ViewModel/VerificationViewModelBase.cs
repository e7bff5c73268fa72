/*
 * A view-model base whose verification context is set after construction by Initialize. It exposes
 * the read/write utility, result and rollback manager through getters that return null while no
 * context is set.
 */
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class VerificationViewModelBase : DataErrorInfoObject
    {
        public VerificationFunctionContext VerificationContext { get; protected set; }


        /// <summary>
        /// An override that skips this base call leaves VerificationContext null, so every getter
        /// below keeps returning null.
        /// </summary>
        public virtual void Initialize(VerificationFunctionContext verifiContext)
        {
            this.VerificationContext = verifiContext;
        }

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

        /// <summary>
        /// Nothing is stored here: each read goes through the current context, so calling
        /// Initialize again switches which result is seen.
        /// </summary>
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

       

        /// <summary>
        /// Leaves VerificationContext null; Initialize must run before the getters return anything.
        /// </summary>
        public VerificationViewModelBase()
            : base()
        {
        }
    }
}
