/*
 * Wizard page that hosts one transmitter group and owns the Back action. The group is created
 * lazily as the Transmitter1 group. It reports its running state through IsStartAO and its errors
 * through HasError, and both feed RefreshButton, which enables Back only when neither is set.
 * GoNextPage lets the group advance the wizard once its sequence finishes.
 */
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Collections.Generic;
using Resources = Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    public class TransmitterInitializationViewModel : EnhancedWizardPage
    {
        TransmitterGroupModel transmitterAO1 = null;
        bool isStartAO;
        public TransmitterInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Back is the only page-specific action; RefreshButton looks it up by its ID.
            specificActions = new List<YApplicationSpecificActionItemCustom> {
                                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back,true,true) 
                            };
        }
        public TransmitterGroupModel TransmitterAO1
        {
            get
            {
                // Built on first access with this page as its owner, so the group can call back
                // into IsStartAO, RefreshButton and GoNextPage.
                if (null == transmitterAO1)
                {
                    transmitterAO1 = new TransmitterGroupModel(AOTypes.Transmitter1_Ctem, this, VerificationContext);
                }
                return transmitterAO1;
            }
        }

        public override bool HasError
        {
            get
            {
                // Reading TransmitterAO1 here creates the group if it does not exist yet.
                return base.HasError || TransmitterAO1.HasError;
            }
        }

        public bool IsStartAO
        {
            get { return isStartAO; }
            set
            {
                isStartAO = value;
                this.RaisePropertyChanged("IsStartAO");
                // Every change re-evaluates the Back button.
                RefreshButton();
            }
        }

        public void GoNextPage(AOTypes aoType)
        {
            // Always jumps to the AO1 check whatever aoType is passed.
            this.Wizard.GoNext((int)VerificationSteps.TransmitterAO1);
        }

        public void RefreshButton()
        {
            YApplicationSpecificActionItemCustom backItem = this.specificActions.Find(item => item.ID == (int)CustomActionIds.Back);
            if (null != backItem)
            {
                backItem.Enabled = !IsStartAO && !HasError;
            }

            // Raised even when no Back item is found, so the function area still refreshes.
            this.RaiseFunctionChanged();
        }
    }
}
