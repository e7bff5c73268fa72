/*
 * Stores the verification context handed to a wizard in Initialize, so subclasses and the pages
 * they create can read it later.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.Rcct.Dtm.Message;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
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
