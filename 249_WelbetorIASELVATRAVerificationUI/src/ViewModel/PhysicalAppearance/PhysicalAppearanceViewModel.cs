/*
 * Drives a single wizard page where the user picks a detector result and a transmitter result and
 * saves both into the shared verification result. Initialize builds the page's action list, which
 * the Done-button logic later searches by ID. The two Selected properties fill themselves from the
 * context's saved results while their backing field is Blank. Done is switched on once both picks
 * are non-Blank. Done writes the picks back and runs the save action, Abort cancels, and every
 * other action ID is passed to the base page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PhysicalAppearance
{
    /// <summary>
    /// View Model of Physical Appearance
    /// </summary>
    public class PhysicalAppearanceViewModel : WizardPageBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalAppearanceViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public PhysicalAppearanceViewModel(Wizard wizard, int id) : base(wizard, id)
        {
            
        }

        /// <summary>
        /// Initializes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);

            // Items are keyed by the CustomActionIds value cast to int, and EnableDisableButton
            // and InvokeCustomAction match on those same IDs, so an ID changed here must change
            // there too. Done and Abort are the only items built with the last argument true.
            this.specificActions = new System.Collections.Generic.List<YApplicationSpecificActionItemCustom>
             {
                new YApplicationSpecificActionItemCustom(
                        (int)CustomActionIds.Back,
                        Resources.Resources.Label_Back,
                        Resources.Resources.Label_Back,
                        false, false),
                    new YApplicationSpecificActionItemCustom(
                        (int)CustomActionIds.Next,
                        Resources.Resources.Label_Next,
                        Resources.Resources.Label_Next,
                        false, false),
                   new YApplicationSpecificActionItemCustom(
                        (int)CustomActionIds.Skip,
                        Resources.Resources.Label_Skip,
                        Resources.Resources.Label_Skip,
                        false, false),
                    new YApplicationSpecificActionItemCustom(
                        (int)CustomActionIds.Done,
                        Resources.Resources.Label_Done,
                        Resources.Resources.Label_Done,
                        false, true),
                    new YApplicationSpecificActionItemCustom(
                        (int)CustomActionIds.Abort,
                        Resources.Resources.Label_Abort,
                        Resources.Resources.Label_Abort,
                        true, true) 
            };
        }
        #endregion

        #region Override method
        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                // The page supplies no step name and returns an empty string.
                return string.Empty;
            }
        }

        #region header
        /// <summary>
        /// Gets the header.
        /// </summary>
        public override string Header
        {
            // The header is also empty for this page.
            get { return string.Empty; }
        }
        #endregion

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Only Done and Abort are handled here; Back, Next, Skip and any unknown ID go to the
            // base page.
            switch (actionId)
            {
                case (int)CustomActionIds.Done:
                    // The Selected properties are used here, not the backing fields. A pick the
                    // user never touched therefore comes from the saved result rather than staying
                    // Blank.
                    this.vfResult.SetPhysicalAppearanceResult(this.SelectedDetectorResult, this.SelectedTransmitterResult);
                    // The save action runs only after both picks have been written into the shared
                    // result.
                    this.OnDataSaveAction();
                    break;
                case (int)CustomActionIds.Abort:
                    this.Cancel();
                    break;
                default:
                    // Back, Next and Skip end up here.
                    base.InvokeCustomAction(actionId);
                    break;
            }
            
        }

        #region CustomActionIds

        /// <summary>
        /// The result of CustomActionIds
        /// </summary> 
       [Flags]
        public enum CustomActionIds
        {
           /// <summary>
           /// None
           /// </summary>
            None = 0,
            /// <summary>
            /// Back
            /// </summary>
            Back = 1,
            /// <summary>
            /// Next
            /// </summary>
            Next = 2,
            /// <summary>
            /// Skip
            /// </summary>
            Skip = 3,
            /// <summary>
            /// Done
            /// </summary>
            Done = 4,
            /// <summary>
            /// Abort
            /// </summary>
            Abort = 5
        }
        #endregion
        
        /// <summary>
        /// Called when [next].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The refresh runs after the base navigation, so the Done button matches the results
            // already saved in the context when the page is reached again.
            OnRefreshDoneButton();
        }

        #endregion

        private void OnRefreshDoneButton()
        {
            bool isEnabled = false;

            // The Done state depends on the saved results in VFResult, not on the current picks.
            // For example, a saved detector result with the transmitter still Blank leaves Done
            // disabled.
            if (this.vfResult.DetectorResult.Result != Datatypes.VerificationResults.Blank
                && this.vfResult.TransmitterResult.Result != Datatypes.VerificationResults.Blank)
            {
                isEnabled = true;
            }

            // This path can disable Done, unlike the Selected setters, which only ever enable it.
            this.EnableDisableButton(
               CustomActionIds.Done, isEnabled);
        }

        #region Current Result

        /// <summary>
        /// Get the Verification Result
        /// </summary>
        private UI.Model.VFResult vfResult
        {
            get
            {
                // The result is read from the context on every access and never cached, so it
                // always follows whatever VFResult the context holds at that moment.
                return this.Context.VFResult;
            }
        }
        #endregion
        #region old code

        /// <summary>
        /// enable or disable button
        /// </summary>
        /// <param name="actionId">action id</param>
        /// <param name="enabled">is enabled</param>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // This is a linear search by integer ID over the list built in Initialize. If no item
            // matches, no state changes.
            YApplicationSpecificActionItemCustom action = this.specificActions.Find(
                    (YApplicationSpecificActionItemCustom item) => { return item.ID == (int)actionId; });

            if (action != null)
            {
                action.Enabled = enabled;
            }
            // This is raised whether or not a matching item was found.
            this.RaiseFunctionChanged();
        }
        #endregion

        #region SelectedTransmitterResult
        /// <summary>
        /// Gets or sets the selected transmitter result.
        /// </summary>
        /// <value>The selected transmitter result.</value>
        public VerificationResults SelectedTransmitterResult
        {
            get
            {
                // While the field is Blank, each read falls back to the saved transmitter result
                // and keeps it. If the saved result is Blank too, the field stays Blank and the
                // fallback runs again on the next read.
                if (this.selectedTransmitterResult == VerificationResults.Blank)
                {
                    this.selectedTransmitterResult = this.vfResult.TransmitterResult.Result;
                }
                return this.selectedTransmitterResult;
            }
            set
            {
                // PropertyChanged is raised only when the value really changes, but the Done check
                // below runs on every set.
                if (this.selectedTransmitterResult != value)
                {
                    this.selectedTransmitterResult = value;
                    this.RaisePropertyChanged("SelectedTransmitterResult");
                }
                // Reading SelectedDetectorResult here can itself pull the detector value from the
                // saved result. This setter only ever switches Done on; no branch turns it off.
                if (this.SelectedDetectorResult != VerificationResults.Blank)
                {
                    this.EnableDisableButton(
                        CustomActionIds.Done,
                        true);
                    this.RaiseFunctionChanged();
                }
            }
        }
        #endregion

        #region SelectedDetectorResult
        /// <summary>
        /// Gets or sets the selected detector result.
        /// </summary>
        /// <value>The selected detector result.</value>
        public VerificationResults SelectedDetectorResult
        {
            get
            {
                // This works like the transmitter getter: a Blank field is filled from the saved
                // detector result on read.
                if (this.selectedDetectorResult == VerificationResults.Blank)
                {
                    this.selectedDetectorResult = this.vfResult.DetectorResult.Result;
                }
                return this.selectedDetectorResult;
            }
            set
            {
                if (this.selectedDetectorResult != value)
                {
                    this.selectedDetectorResult = value;
                    this.RaisePropertyChanged("SelectedDetectorResult");
                }
                // This mirrors the transmitter setter with the roles swapped. For example, with a
                // transmitter result already picked, setting the detector to Pass-like non-Blank
                // values turns Done on.
                if (this.SelectedTransmitterResult != VerificationResults.Blank)
                {
                    this.EnableDisableButton(
                        CustomActionIds.Done,
                        true);
                    this.RaiseFunctionChanged();
                }

            }
        }
        #endregion

        #region  public

        /// <summary>
        /// The selected transmitter result
        /// </summary>
        public VerificationResults selectedTransmitterResult = VerificationResults.Blank;

        /// <summary>
        /// The selected detector result
        /// </summary>
        public VerificationResults selectedDetectorResult = VerificationResults.Blank;

        #endregion

    }
}
