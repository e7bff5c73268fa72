/*
 * Hosts a nested wizard as one page of an outer wizard and lets the nested wizard's current page
 * stand in for this page. The child wizard is built from the given page provider and started when
 * this page is entered going forward. Its Navigated event keeps Current in step, and finishing or
 * canceling it sends the outer wizard back. Action lists and action calls are forwarded to Current
 * when it is a WizardPageBase, otherwise this page's own lists and handlers are used.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class ChildWizardViewModel : WizardPageBase
    {
        public List<string> VerificationSequence { get; private set; }
        IWizardPage current;
        public IWizardPage Current
        {
            get { return current; }
            // Raising the change lets bindings on Current follow each page the child wizard moves
            // to.
            private set
            {
                current = value;
                RaisePropertyChanged("Current");
            }
        }
        public Wizard ChildWizard { get; protected set; }


        public ChildWizardViewModel(Wizard wizard, int id, IWizardPageProvider pageProvider)
            : base(wizard, id)
        {

            ChildWizard = new Wizard(pageProvider);
            ChildWizard.Navigated += (s, e) => this.Current = ChildWizard.Current;
            // Finishing and canceling end the same way: the outer wizard steps back from this
            // page.
            ChildWizard.Finished += (s, e) => { Wizard.GoBack(); };
            ChildWizard.Canceled += (s, e) => { Wizard.GoBack(); };
        }
        public override void OnNext(IWizardPage from)
        {
            // The child is started before base.OnNext announces this page as function provider, so
            // if starting navigates to a first page, the forwarded action lists already reflect
            // it.
            ChildWizard.StartWizard(null);
            base.OnNext(from);
        }

        public override string Name
        {
            get { return string.Empty; }
        }
        public override IEnumerable<YApplicationSpecificActionItemCustom> SpecificActions
        {
            get
            {
                // Until the child has navigated, Current is null, the cast yields null and the
                // base list is returned. The base CustomActionModes reads this virtual property,
                // so its buttons show the child page's actions and their commands come back
                // through InvokeCustomAction to that same page.
                var wp = Current as WizardPageBase;
                if (wp != null)
                {
                    return wp.SpecificActions;
                }
                return base.SpecificActions;
            }
        }
        public override IEnumerable<IA.AdvanceFunction.UI.DataTypes.YStandardActionItem> StandardActions
        {
            get
            {
                var wp = Current as WizardPageBase;
                if (wp != null)
                {
                    return wp.StandardActions;
                }
                return base.StandardActions;
            }
        }
        public override void InvokeCustomAction(int actionId)
        {
            var wp = Current as WizardPageBase;
            if (wp != null)
            {
                wp.InvokeCustomAction(actionId);
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }
        public override void InvokeStandardAction(IA.AdvanceFunction.UI.DataTypes.YStandardActionId actionId)
        {
            var wp = Current as WizardPageBase;
            if (wp != null)
            {
                wp.InvokeStandardAction(actionId);
            }
            else
            {
                base.InvokeStandardAction(actionId);
            }
        }
    }
}
