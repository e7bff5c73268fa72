/*
 * Drives the insulation resistance initialization page. It exposes one lazily created
 * InsResistanceGroupModel each for EXC, AC and BC, each pointing back at this page, and forwards a
 * group's Start to the wizard step for that type. Its only page action is Back, which the
 * inherited InvokeCustomAction routes to DoneFinish: parameters are rolled back, results saved,
 * and the wizard returns to the initialization step. Back is enabled again only while no run is
 * marked as started and no error is present.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using WelbetorIAVerificationToolUI = Welbetor.IA.VerificationTool.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// View Model class for insulation resistance initialization page.
    /// </summary>
    public class InsResistanceInitializationViewModel : EnhancedWizardPage
    {
        /// <summary>
        /// Created on first access by the matching property. Passing this page lets each group read
        /// HasError and call GoNextPage.
        /// </summary>
        private InsResistanceGroupModel exc;
        private InsResistanceGroupModel ac;
        private InsResistanceGroupModel bc;
                
        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="wizard">dialog whose view contains this page.</param>
        /// <param name="id">id of this page.</param>
        public InsResistanceInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Back is the only action. Its ID equals CustomActionIds.Back, so EnableDisableButton,
            // RefreshButton and InvokeCustomAction can find it and route it.
            specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, 
                                                        Welbetor.IA.VerificationTool.Resources.Resources.Label_Back, 
                                                        Welbetor.IA.VerificationTool.Resources.Resources.Label_Back, 
                                                        true,
                                                        true)
            };
        }

        /// <summary>
        /// EXC Group Model
        /// </summary>
        public InsResistanceGroupModel EXC
        {
            get
            {
                if (exc == null)
                {
                    exc = new InsResistanceGroupModel(ResistanceTypes.EXCType, this);
                }
                return exc;
            }
        }

        /// <summary>
        /// AC Group Model
        /// </summary>
        public InsResistanceGroupModel AC
        {
            get
            {
                if (ac == null)
                {
                    ac = new InsResistanceGroupModel(ResistanceTypes.ACType, this);
                }
                return ac;
            }
        }

        /// <summary>
        /// BC Group Model
        /// </summary>
        public InsResistanceGroupModel BC
        {
            get
            {
                if (bc == null)
                {
                    bc = new InsResistanceGroupModel(ResistanceTypes.BCType, this);
                }
                return bc;
            }
        }
        
        /// <summary>
        /// Gets a value which denotes whether this object instance has an error.
        /// </summary>
        public override bool HasError
        {
            get
            {
                // Reading EXC, AC and BC here builds any group that does not exist yet, so no
                // group is skipped by this check.
                return base.HasError || EXC.HasError || AC.HasError || BC.HasError;
            }
        }

        private bool isStartInsResistance;
        public bool IsStartInsResistance
        {
            get
            {
                return this.isStartInsResistance;
            }

            set
            {
                // Each change recomputes whether Back is enabled.
                this.isStartInsResistance = value;
                this.RaisePropertyChanged("IsStartInsResistance");
                this.RefreshButton();
            }
        }
                

        /// <summary>
        /// Got to verification page.
        /// </summary>
        public void GoNextPage(ResistanceTypes type)
        {
            // Any type other than EXC or AC goes to the BC step.
            if (type == ResistanceTypes.EXCType)
            {
                this.Wizard.GoNext((int)VerificationSteps.InsResistanceEX1C);
            }
            else if (type == ResistanceTypes.ACType)
            {
                this.Wizard.GoNext((int)VerificationSteps.InsResistanceAC);
            }
            else
            {
                this.Wizard.GoNext((int)VerificationSteps.InsResistanceBC);
            }
        }
        
        /// <summary>
        /// Refresh Button
        /// </summary>
        private void RefreshButton()
        {
            var backItem = this.specificActions.Find(delegate(YApplicationSpecificActionItemCustom item)
            {
                return item.ID == ((int)CustomActionIds.Back);
            });

            if (backItem != null)
            {
                // Example: if a run is started, or any group or the base has an error, Enabled
                // becomes false. Only the not-started, error-free case enables Back.
                backItem.Enabled = !this.IsStartInsResistance && !this.HasError;
            }

            // Raised even when no Back item is found.
            base.RaiseFunctionChanged();
        }        
    }
}
