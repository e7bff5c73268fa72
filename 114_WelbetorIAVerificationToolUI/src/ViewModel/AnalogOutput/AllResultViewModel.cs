/*
 * Wizard page view model for an analog output result page: its name is empty, Back is always
 * allowed, and Back and Finish are handed straight to the owning wizard.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    using Welbetor.IA.WPF.Toolkit.Navigation;
    public class AllResultViewModel : WizardPageBase
    {
        public AllResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override string Name
        {
            get
            {
                // Empty name, unlike the localized step names that the other pages return.
                return string.Empty;
            }
        }

        public override void GoBack()
        {
            this.Wizard.GoBack();
        }

        public override bool CanGoBack()
        {
            return true;
        }

        public override void Finish()
        {
            this.Wizard.Finish();
        }
    }
}
