using System.Collections.Generic;

using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// Pulse output initialization page view model
    /// </summary>
    public class PulseOutputInitializationViewModel : EnhancedWizardPage
    {
        private PulseOutputGroupModel po1;
        private PulseOutputGroupModel po2;
        private bool isStartAO;

        /// <summary>
        /// Constructor
        /// </summary>
        public PulseOutputInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The only action is the Back button; RefreshButton looks it up by this ID.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>(){
                  new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Label_Back, Resources.Label_Back, true, true)
               };
        }

        /// <summary>
        /// Gets the first pulse output.
        /// </summary>
        public PulseOutputGroupModel PO1
        {
            get
            {
                if (this.po1 == null)
                {
                    this.po1 = new PulseOutputGroupModel(AOTypes.AO1, this, this.VerificationContext);
                }
                return this.po1;
            }

        }

        /// <summary>
        /// Gets the second pulse output.
        /// </summary>
        public PulseOutputGroupModel PO2
        {
            get
            {
                if (this.po2 == null)
                {
                    this.po2 = new PulseOutputGroupModel(AOTypes.AO2, this, this.VerificationContext);
                }
                return this.po2;
            }
        }

        /// <summary>
        /// Indicates Has error
        /// </summary>
        public override bool HasError
        {
            get
            {
                // Reading PO1 or PO2 here creates them on first use.
                return base.HasError || PO1.HasError || PO2.HasError;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is started AO.
        /// </summary>
        public bool IsStartAO
        {
            get
            {
                return this.isStartAO;
            }
            set
            {
                this.isStartAO = value;
                this.RaisePropertyChanged("IsStartAO");
                // Back is re-evaluated whenever a start begins or ends, so it stays disabled while
                // the write-protection release is running.
                this.RefreshButton();
            }
        }

        /// <summary>
        /// Go next page
        /// </summary>
        /// <param name="aoType"></param>
        public void GoNextPage(AOTypes aoType)
        {
            if (aoType == AOTypes.AO1)
            {
                // Each output continues to its own measurement page; anything other than AO1 goes
                // to the second output's page.
                this.Wizard.GoNext((int)VerificationSteps.PulseOutput1);
            }
            else
            {
                this.Wizard.GoNext((int)VerificationSteps.PulseOutput2);
            }
        }

        /// <summary>
        /// Refresh Button Function
        /// </summary>
        private void RefreshButton()
        {
            YApplicationSpecificActionItemCustom buttonBack = this.specificActions.Find((item) => { return item.ID == (int)CustomActionIds.Back; });

            if (buttonBack != null)
            {
                // Back is available only when no start is in progress and neither output reports
                // an error.
                buttonBack.Enabled = !this.IsStartAO && !this.HasError;
            }

            this.RaiseFunctionChanged();
        }


    }
}
