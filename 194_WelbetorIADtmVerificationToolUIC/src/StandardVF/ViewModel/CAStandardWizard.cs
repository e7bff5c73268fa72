/*
 * Subclasses StandardWizard without adding members; the parameterless constructor only runs the
 * base constructor.
 */
using System.Windows;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.StandardVF.ViewModel
{
    public class CAStandardWizard : StandardWizard
    {
        public CAStandardWizard()
        {
        }
    }
}
