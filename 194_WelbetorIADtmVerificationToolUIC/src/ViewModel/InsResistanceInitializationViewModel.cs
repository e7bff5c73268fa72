using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    public class InsResistanceInitializationViewModel : EnhancedWizardPage
    {
        private InsResistanceGroupModel exc;

        private InsResistanceGroupModel ac;

        private InsResistanceGroupModel bc;

        private bool isStartInsResistance;


        /// <summary>
        /// The constructor of InsResistanceInitializationViewModel
        /// </summary>
        /// <param name="wizard">It is a wizard object that manages the whole test procedure</param>
        /// <param name="id">The wizard page id for routing the wizard</param>
        public InsResistanceInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // The only action is the Back button. RefreshButton finds it by this ID.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {  
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Label_Back, Resources.Label_Back,  true, true)
            };
        }

        /// <summary>
        /// The three groups are created on first access. Each keeps a reference back to this page
        /// for navigation and for the error check.
        /// </summary>
        public InsResistanceGroupModel EXC
        {
            get
            {
                if (this.exc == null)
                {
                    this.exc = new InsResistanceGroupModel(ResistanceTypes.EXC, this, base.VerificationContext);
                }

                return this.exc;
            }
        }

        public InsResistanceGroupModel AC
        {
            get
            {
                if (this.ac == null)
                {
                    this.ac = new InsResistanceGroupModel(ResistanceTypes.AC, this, base.VerificationContext);
                }

                return this.ac;
            }
        }

        public InsResistanceGroupModel BC
        {
            get
            {
                if (this.bc == null)
                {
                    this.bc = new InsResistanceGroupModel(ResistanceTypes.BC, this, base.VerificationContext);
                }

                return this.bc;
            }
        }

        /// <summary>
        /// Gets a boolean value that indicate whether the measured value has error
        /// true - There is an error
        /// false - Not error
        /// </summary>
        public override bool HasError
        {
            get
            {
                // Reading this creates all three groups if they do not exist yet.
                return base.HasError || this.EXC.HasError || this.AC.HasError || this.BC.HasError;
            }
        }


        public bool IsStartInsResistance
        {
            get
            {
                return this.isStartInsResistance;
            }

            set
            {
                this.isStartInsResistance = value;

                this.RaisePropertyChanged("IsStartInsResistance");
                this.RefreshButton();
            }
        }

        /// <summary>
        /// EXC goes to the EX1-C check and AC to the AC check. Every other type goes to the BC check.
        /// </summary>
        public void GoNextPage(ResistanceTypes type)
        {
            if (type == ResistanceTypes.EXC)
            {
                base.Wizard.GoNext((int)VerificationSteps.InsResistanceEX1C);
            }
            else if (type == ResistanceTypes.AC)
            {
                base.Wizard.GoNext((int)VerificationSteps.InsResistanceAC);
            }
            else
            {
                base.Wizard.GoNext((int)VerificationSteps.InsResistanceBC);
            }
        }

        private void RefreshButton()
        {
            var backButton = this.specificActions.Find((item) => { return item.ID == (int)CustomActionIds.Back; });
            if (backButton != null)
            {
                // Back stays disabled while a measurement is running or while any input has an
                // error.
                backButton.Enabled = !this.IsStartInsResistance && !this.HasError;
            }
            this.RaiseFunctionChanged();
        }
    }
}
