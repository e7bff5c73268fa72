/*
 * Hosts a child wizard built from the given page provider as one page of the outer wizard. The
 * page's name, action lists and action invocations all pass through to the child's current page.
 * Each child navigation updates Current and raises change notices for Current and Name. When the
 * child finishes, the outer wizard either moves to its next page or finishes, depending on
 * Options. A child cancel cancels the outer wizard.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    public class StandardVerificatingViewModel : WizardPageBase
    {
        #region Private Field

        private IWizardPage current;
        #endregion
        #region Public Property

        public IWizardPage Current
        {
            get
            {
                return this.current;
            }
            private set
            {
                this.current = value;
                // Only "Current" is raised here; Name depends on Current, so the Navigated handler
                // raises "Name" itself.
                this.RaisePropertyChanged("Current");
            }
        }

        public Wizard ChildWizard { get; protected set; }

        #endregion

        #region Constructor

        public StandardVerificatingViewModel(Wizard wizard, int id, IWizardPageProvider pageProvider)
            : base(wizard, id)
        {
            this.ChildWizard = new Wizard(pageProvider);
            this.ChildWizard.Navigated += (s, e) =>
            {
                this.Current = this.ChildWizard.Current;
                this.RaisePropertyChanged("Name");
            };
            this.ChildWizard.Finished += (s, e) =>
            {
                // If Options is null, or NextPage is anything other than None, the outer wizard
                // finishes. Only a set Options with NextPage equal to None moves on to the next
                // outer page.
                if (this.Options != null && this.Options.NextPage == VeriResultNextPageType.None)
                {
                    this.GoNext();
                }
                else
                {
                    this.Wizard.Finish();
                }                
            };
            this.ChildWizard.Canceled += (s, e) => { this.Wizard.Cancel(); };
        }

        #endregion

        #region Public Methods

        public override void OnNext(IWizardPage from)
        {
            // The child wizard is restarted every time this page is entered going forward, before
            // the base handling runs.
            this.ChildWizard.StartWizard();
            base.OnNext(from);
        }

        public override void OnBack(IWizardPage from)
        {
            // Entering by going back also restarts the child wizard, so it always begins again
            // instead of resuming.
            this.ChildWizard.StartWizard();
            base.OnBack(from);
        }

        #endregion

        #region Override Property

        public override string Name
        {
            get
            {
                // Falls back to the fixed running-verification label while Current is null or is
                // not a WizardPageBase.
                WizardPageBase for_current = this.Current as WizardPageBase;
                if (for_current != null)
                {
                    return for_current.Name;
                }
                return Resources.Resources.Standard_Step_RunningVerification;
            }
        }
        public override IEnumerable<YApplicationSpecificActionItemCustom> SpecificActions
        {
            get
            {
                // Returning the child page's actions makes the outer frame show the child's
                // buttons in place of this page's own.
                WizardPageBase for_current = this.Current as WizardPageBase;
                if (for_current != null)
                {
                    return for_current.SpecificActions;
                }
                return base.SpecificActions;
            }
        }
        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                WizardPageBase for_current = this.Current as WizardPageBase;
                if (for_current != null)
                {
                    return for_current.StandardActions;
                }
                return base.StandardActions;
            }
        }

        #endregion

        #region Override Method

        public override void InvokeCustomAction(int actionId)
        {
            // Custom actions go to the child page, so that page's own switch decides what each ID
            // does.
            WizardPageBase for_current = this.Current as WizardPageBase;
            if (for_current != null)
            {
                for_current.InvokeCustomAction(actionId);
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            WizardPageBase for_current = this.Current as WizardPageBase;
            if (for_current != null)
            {
                for_current.InvokeStandardAction(actionId);
            }
            else
            {
                base.InvokeStandardAction(actionId);
            }
        }

        #endregion

        /// <summary>
        /// Read only when the child wizard raises Finished; a null value makes that handler finish
        /// the outer wizard.
        /// </summary>
        public VerificatingOptions Options { get; set; }
    }
}
