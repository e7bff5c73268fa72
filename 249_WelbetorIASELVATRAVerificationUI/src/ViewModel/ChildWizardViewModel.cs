/*
 * Wizard page that hosts a nested wizard built from a page provider and forwards button handling
 * to whichever inner page is showing. Moving next from the outer wizard starts the inner one, and
 * each inner navigation updates Current. When the inner wizard finishes or is canceled, the outer
 * wizard goes back. Action lists and invocations go to Current when it is a WizardPageBase;
 * otherwise they fall back to this page's base behaviour.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class ChildWizardViewModel : WizardPageBase
    {

        #region Data Members
        private IWizardPage current;
        public List<string> VerificationSequence { get; private set; }
        IWizardPageProvider pageProvider;
        #endregion

        #region Properties
        public IWizardPage Current
        {
            get
            {
                return current;
            }
            private set
            {
                current = value;
                // Notifies bindings that a different inner page is now showing.
                this.RaisePropertyChanged("Current");
            }
        }

        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);

            // Only a provider deriving from BaseVerificationWizard receives the context; other
            // providers are left uninitialized by this call.
            if (pageProvider is BaseVerificationWizard)
            {
                (pageProvider as BaseVerificationWizard).Initialize(context);
            }
        }

        public Wizard ChildWizard { get; protected set; }

        #endregion
        public ChildWizardViewModel(Wizard wizard, int id, IWizardPageProvider pageProvider)
            : base(wizard, id)
        {
            this.pageProvider = pageProvider;
            ChildWizard = new Wizard(pageProvider);
            // Keeps Current in step with the inner wizard after each of its navigations.
            ChildWizard.Navigated += (s, e) =>
                {
                    Current = ChildWizard.Current;
                };
            // Finishing or canceling the inner sequence steps the outer wizard back rather than
            // forward.
            ChildWizard.Finished += (s, e) =>
                {
                    Wizard.GoBack();
                };
            ChildWizard.Canceled += (s, e) =>
            {
                Wizard.GoBack();
            };
        }

        public override void OnNext(IWizardPage from)
        {
            // Starts the inner wizard first, then runs the base next handling.
            ChildWizard.StartWizard();

            base.OnNext(from);
        }

        #region WizardPageBase Members

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public override IEnumerable<YApplicationSpecificActionItemCustom> SpecificActions
        {
            get {
                // While the inner page is a WizardPageBase, its buttons replace this page's own
                // list.
                if (Current is WizardPageBase)
                {
                    return (Current as WizardPageBase).SpecificActions;
                }

                return base.SpecificActions;
            }
        }

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                if (Current is WizardPageBase)
                {
                    return (Current as WizardPageBase).StandardActions;
                }

                return base.StandardActions;
            }
        }

        public override void InvokeCustomAction(int actionId)
        {
            // The early return stops the same action from also running on this page.
            if (Current is WizardPageBase)
            {
                (Current as WizardPageBase).InvokeCustomAction(actionId);
                return;
            }

            base.InvokeCustomAction(actionId);
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            if (Current is WizardPageBase)
            {
                (Current as WizardPageBase).InvokeStandardAction(actionId);
                return;
            }

            base.InvokeStandardAction(actionId);
        }

        #endregion
    }
}
