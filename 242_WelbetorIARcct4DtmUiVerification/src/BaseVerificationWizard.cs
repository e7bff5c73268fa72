/*
 * Base for wizard page providers that need the shared verification context, stored when Initialize
 * runs.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public class BaseVerificationWizard
    {
        public VerificationFunctionContext Context { get; private set; }

        public virtual void Initialize(VerificationFunctionContext context)
        {
            this.Context = context;
        }
    }
}
