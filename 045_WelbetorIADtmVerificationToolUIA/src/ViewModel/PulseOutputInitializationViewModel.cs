/*
 * Wizard page that hosts the two pulse-output models. Each model is created lazily with this page
 * as its owner and calls back into IsStartAO, GoNextPage and Finish. The page's error state
 * combines its own with both outputs'. Each change of IsStartAO refreshes whether the Back action
 * is enabled.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.VerificationTool.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class PulseOutputInitializationViewModel : EnhancedWizardPage
    {
        private PulseOutputGroupModel po1;
        private PulseOutputGroupModel po2;
        private bool isStartAO = false;
        public PulseOutputInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Back is the page's only custom action; RefreshButton enables or disables it.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Label_Back,Resources.Label_Back, true, true),
            };
        }

        public PulseOutputGroupModel PO1
        {
            get 
            {
                if (po1 == null)
                {
                    po1 = new PulseOutputGroupModel(AOTypes.PO1, this);
                }
                return po1;
            }
        }

        public PulseOutputGroupModel PO2
        {
            get 
            {
                if (po2 == null)
                {
                    po2 = new PulseOutputGroupModel(AOTypes.PO2, this);
                }
                return po2;
            }
        }

        public override bool HasError
        {
            get
            {
                // Reading PO1 and PO2 here creates them if they do not exist yet.
                return base.HasError || this.PO1.HasError
                    || this.PO2.HasError;
            }
        }

        public bool IsStartAO
        {
            get { return isStartAO; }
            set 
            {
                isStartAO = value;
                RaisePropertyChanged("IsStartAO");
                // Runs on every set, even when the value does not change.
                RefreshButton();
            }
        }

        /// <summary>
        /// PO1 passes step 9 (PulseOutput1) to Wizard.GoNext; any other output passes step 10
        /// (PulseOutput2).
        /// </summary>
        public void GoNextPage(AOTypes aoType)
        {
            if (aoType == AOTypes.PO1)
            {
                this.Wizard.GoNext((int)VerificationSteps.PulseOutput1);
            }
            else
            {
                this.Wizard.GoNext((int)VerificationSteps.PulseOutput2);
            }
        }

        private void RefreshButton()
        {
            // Looks up the Back item added in the constructor.
            YApplicationSpecificActionItemCustom backAction = this.specificActions.Find(
                delegate(YApplicationSpecificActionItemCustom item)
                {
                    return item.ID == (int)CustomActionIds.Back;
                });
            if (backAction != null)
            {
                // Back is enabled only while no start is pending and neither the page nor either
                // output has an error.
                backAction.Enabled = !isStartAO && !this.HasError;
            }

            // Notifies the host that the action items changed so it can redraw them.
            this.RaiseFunctionChanged();
        }
    }
}
