/*
 * Routes a wizard's initialization and its custom and standard actions to a WizardPageManager,
 * which is created on first access to Pages.
 */
using System.Collections.Generic;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.DRS.UI.ViewModel.Wizard
{
    public class WizardViewModel : DRSFunctionViewModel
    {
        WizardPageManager pages;

        public WizardPageManager Pages
        {
            get
            {
                if(pages == null)
                {
                    pages = new WizardPageManager();
                }
                return pages;
            }
        }

        public void AddPage(WizardPageBaseViewModel page)
        {
            // Each page gets a reference back to this wizard before it joins the manager.
            page.Wizard = this;
            Pages.AddPage(page);
        }

        public override void Initialize(FunctionContext context)
        {
            // The base initialization runs first. The page manager then receives the
            // FunctionContext property rather than the context argument.
            base.Initialize(context);
            Pages.Initialize(FunctionContext);
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get { return Pages.CustomActions; }
        }

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get { return Pages.StandardActions; }
        }

        public override void InvokeCustomAction(int actionId)
        {
            Pages.InvokeCustomAction(actionId);
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            Pages.InvokeStandardAction(actionId);
        }
    }
}
