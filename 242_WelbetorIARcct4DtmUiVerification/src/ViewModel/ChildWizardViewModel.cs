/*
 * Wizard page that hosts a nested Wizard built from a page provider and presents that wizard's
 * current page as its own. Moving Next into this page starts the child wizard. The child's
 * Navigated event updates Current, and finishing or cancelling the child sends the outer wizard
 * one step back. While Current is a WizardPageBase, every action list and invocation is forwarded
 * to it, so the host's buttons belong to the nested page. Otherwise the base page's actions apply.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class ChildWizardViewModel : WizardPageBase
    {
        private IWizardPage current;
        public List<string> VerificationSequence { get; private set; }
        IWizardPageProvider pageProvider;
        public IWizardPage Current
        {
            get
            {
                return current;
            }
            private set
            {
                // Raising PropertyChanged lets views bound to Current switch to the nested page
                // now shown.
                current = value;
                RaisePropertyChanged("Current");
            }
        }

        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);
            // The provider also receives the context when it is a BaseVerificationWizard, so the
            // nested pages work with the same context as this page.
            if (pageProvider is BaseVerificationWizard)
            {
                (pageProvider as BaseVerificationWizard).Initialize(context);
            }
        }

        public Wizard ChildWizard { get; protected set; }

        public ChildWizardViewModel(Wizard wizard, int id, IWizardPageProvider pageProvider)
            : base(wizard, id)
        {
            this.pageProvider = pageProvider;
            ChildWizard = new Wizard(pageProvider);
            // These handlers are attached once, in the constructor. Navigated keeps Current in
            // step with the child, and both Finished and Canceled call GoBack on the outer wizard,
            // which leaves this page.
            ChildWizard.Navigated += (s, e) =>
            {
                Current = ChildWizard.Current;
            };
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
            // Every arrival through OnNext calls StartWizard again, before the base handling runs.
            ChildWizard.StartWizard();
            base.OnNext(from);
        }

        #region Common Header and Name
        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }
        #endregion

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                // The as cast gives null when Current is null or not a WizardPageBase, and in that
                // case the base actions apply.
                var vPage = Current as WizardPageBase;
                if (vPage != null)
                {
                    return vPage.StandardActions;
                }

                return base.StandardActions;
            }
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                var vPage = Current as WizardPageBase;
                if (vPage != null)
                {
                    return vPage.CustomActions;
                }

                return base.CustomActions;
            }
        }

        public override IEnumerable<WizardActionItem> WizardActions
        {
            get
            {
                var vPage = Current as WizardPageBase;
                if (vPage != null)
                {
                    return vPage.WizardActions;
                }

                return base.WizardActions;
            }
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            var vPage = Current as WizardPageBase;
            if (vPage != null)
            {
                vPage.InvokeStandardAction(actionId);
            }
            else
            {
                base.InvokeStandardAction(actionId);
            }
        }

        public override void InvokeCustomAction(int actionId)
        {
            var vPage = Current as WizardPageBase;
            if (vPage != null)
            {
                vPage.InvokeCustomAction(actionId);
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }

        public override void InvokeWizardAction(int actionId)
        {
            // Button presses go to the nested page, so its own InvokeWizardAction decides what
            // happens. For example, BaseFinishedPage saves on Done.
            var vPage = Current as WizardPageBase;
            if (vPage != null)
            {
                vPage.InvokeWizardAction(actionId);
            }
            else
            {
                base.InvokeWizardAction(actionId);
            }
        }

    }
}
