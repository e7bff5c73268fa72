/*
 * View model for the wizard page where the user judges the physical appearance of the transmitter
 * and the flow sensor. While either selection equals Preserved, reading it fills it from the
 * result already stored in the shared VerificationToolResult instance. Setting either selection
 * enables the Next button once the other selection is no longer Preserved. The Next, Abort and
 * Done actions write both selections through a new StandardVFSequence, and Next and Abort then
 * navigate. Back chooses its target from whether a display is installed and from the page ID
 * recorded in OnNext.
 */
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    using Resources = Welbetor.IA.VerificationTool.Resources.Resources;

    /// <summary>
    /// View model for physical appearance page.
    /// </summary>
    public class PhysicalAppearanceViewModel : VerificationResultPage
    {
        #region Fields
        /// <summary>
        /// Page ID
        /// </summary>
        public int pageID = 0;

        /// <summary>
        /// Result for transmitter.
        /// </summary>
        public VerificationResults selectedTransmitterResult;

        /// <summary>
        /// Result for flow sensor.
        /// </summary>
        public VerificationResults selectedFlowSensorResult;

        /// <summary>
        /// Gets or sets standard verification Option.
        /// </summary>
        public VerificatingOptions Options
        {
            // Writable only inside this assembly. GoBackAction dereferences it, so it must be
            // assigned before Back can reach that path.
            get;
            internal set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalAppearanceViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard object which holds the wizard model.</param>
        /// <param name="id">The wizard identity.</param>
        public PhysicalAppearanceViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // If either stored result is still Preserved, the Next item starts with its first flag
            // false; otherwise it starts with true. The two lists differ only in that flag.
            if ((VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.Result == VerificationResults.Preserved)
                 || (VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.Result == VerificationResults.Preserved))
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back                        , Resources.Label_Back   ,Resources.Label_Back   , true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next                        , Resources.Label_Next   ,Resources.Label_Next   , false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip                        , Resources.Label_Skip   ,Resources.Label_Skip   , false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done                        , Resources.Label_Done   ,Resources.Label_Done   , false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort                       , Resources.Label_Abort    ,Resources.Label_Abort    , true, true)
            };
            }
            else
            {
                this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back                        , Resources.Label_Back   ,Resources.Label_Back   , true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next                        , Resources.Label_Next   ,Resources.Label_Next   , true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip                        , Resources.Label_Skip   ,Resources.Label_Skip   , false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done                        , Resources.Label_Done   ,Resources.Label_Done   , false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort                       , Resources.Label_Abort    ,Resources.Label_Abort    , true, true)
            };
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Invokes the specific action represented by the given actionId.
        /// </summary>
        /// <param name="actionId"> unique id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    // With a display installed, Back is a plain one-step return.
                    if (VerificationToolResult.Instance.IsDisplayIntalled)
                    {
                        this.GoBack();
                    }
                    else
                    {
                        // pageID holds the ID of the page this one was entered from, as recorded
                        // by OnNext. It stays 0 if OnNext has not run.
                        if (pageID == (int)PageIds.Page_RefPage)
                        {
                            this.GoBackTo((int)PageIds.Page_RefPage);
                        }
                        else
                        {
                            // Any other origin leaves through GoBackAction. That method finishes
                            // the wizard with the reference page set as the next page.
                            this.GoBackAction();
                        }
                    }
                    break;
                case (int)CustomActionIds.Next:
                    // The getters run here. A selection still Preserved is therefore replaced by
                    // the stored result before it is written.
                    StandardVFSequence sf = new StandardVFSequence();
                    sf.SetPhysicalAppearanceResult(this.SelectedFlowSensorResult, this.SelectedTransmitterResult);
                    this.GoNext();
                    break;
                case (int)CustomActionIds.Abort:
                    // The results are written first, and only then does Cancel run.
                    StandardVFSequence sf1 = new StandardVFSequence();
                    sf1.SetPhysicalAppearanceResult(this.SelectedFlowSensorResult, this.SelectedTransmitterResult);
                    this.Cancel();
                    break;
                case (int)CustomActionIds.Done:
                    // Done stores the results but does not navigate.
                    StandardVFSequence sf2 = new StandardVFSequence();
                    sf2.SetPhysicalAppearanceResult(this.SelectedFlowSensorResult, this.SelectedTransmitterResult);
                    break;
                default:
                    // Skip and any other id go to the base class handler.
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// As the dtm go back event because only need display one view. So no priview in next page.
        /// </summary>
        protected void GoBackAction()
        {
            // Puts the reference page into Options as the next page, then finishes the wizard
            // instead of calling GoBack.
            this.Options.NextPage = (int)PageIds.Page_RefPage;
            this.Finish();
        }

        /// <summary>
        /// Stores the ID of the former page.
        /// </summary>
        /// <param name="from">Former page.</param>
        public override void OnNext(IWizardPage from)
        {
            // Stores the previous page's ID before the base handler runs. Back later compares it
            // with Page_RefPage.
            this.pageID = from.ID;
            base.OnNext(from);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Enables or disables the button.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Takes the first action item with the given ID. If no item matches, nothing changes.
            var item = specificActions.Find((candidate) =>
            {
                return candidate.ID == (int)actionId;
            });

            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        #endregion
        /// <summary>
        /// Gets the name of the page.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return Resources.Standard_Step_PhysicalAppearance; }
        }

        /// <summary>
        /// Gets or sets the selected transmitter result.
        /// </summary>
        /// <value>The selected transmitter result.</value>
        public VerificationResults SelectedTransmitterResult
        {
            get
            {
                // Preserved means no choice has been made yet. The stored transmitter result is
                // copied in and kept in the field, so later reads skip the lookup unless the
                // stored value is itself Preserved.
                if (this.selectedTransmitterResult == VerificationResults.Preserved)
                {
                    this.selectedTransmitterResult = VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult.Result;
                }

                return this.selectedTransmitterResult;
            }

            set
            {
                // A change notification fires only when the value actually differs.
                if (this.selectedTransmitterResult != value)
                {
                    this.selectedTransmitterResult = value;
                    base.RaisePropertyChanged("SelectedTransmitterResult");
                }

                // Runs even when the value did not change. It reads the flow sensor getter, which
                // may load the stored value. These setters only ever enable Next and never disable
                // it.
                if (this.SelectedFlowSensorResult != VerificationResults.Preserved)
                {
                    this.EnableDisableButton(VerificationResultPage.CustomActionIds.Next, true);
                    RaiseFunctionChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected flow sensor result.
        /// </summary>
        /// <value>The selected flow sensor result.</value>
        public VerificationResults SelectedFlowSensorResult
        {
            get
            {
                // Same lazy fill as the transmitter getter, taken from the stored flow sensor
                // result.
                if (this.selectedFlowSensorResult == VerificationResults.Preserved)
                {
                    this.selectedFlowSensorResult = VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult.Result;
                }

                return this.selectedFlowSensorResult;
            }

            set
            {
                if (this.selectedFlowSensorResult != value)
                {
                    this.selectedFlowSensorResult = value;
                    base.RaisePropertyChanged("SelectedFlowSensorResult");
                }

                // Mirror of the transmitter check. For example, choosing a flow sensor result
                // while the transmitter is still Preserved leaves Next as it was, and Next turns
                // on only when the transmitter is set too.
                if (this.SelectedTransmitterResult != VerificationResults.Preserved)
                {
                    this.EnableDisableButton(VerificationResultPage.CustomActionIds.Next, true);
                    RaiseFunctionChanged();
                }
            }
        }


    }
}
