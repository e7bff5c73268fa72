using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.Resources;

namespace Welbetor.IA.DRS.UI.ViewModel.Wizard
{
    /// <summary>
    /// Base wizard page info.
    /// </summary>
    public abstract class WizardPageBaseViewModel : DRSFunctionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageBaseViewModel"/> class.
        /// </summary>
        public WizardPageBaseViewModel()
        {
            // Pages show all four navigation buttons by default; subclasses narrow this set, for
            // example the last page drops Next.
            this.Buttons = CustomActionsEnum.Back | CustomActionsEnum.Next | CustomActionsEnum.Apply | CustomActionsEnum.Cancel;
        }

        /// <summary>
        /// Gets is active step.
        /// </summary>
        public virtual bool IsActiveStep => true;

        private string step = string.Empty;

        /// <summary>
        /// Gets or sets the step.
        /// </summary>
        /// <value>
        /// The step.
        /// </value>
        public virtual string Step
        {
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// Gets or sets the viewmodel point of Wizard.
        /// </summary>
        /// <value>
        /// The wizard viewmodel.
        /// </value>
        public WizardViewModel Wizard { get; set; }

        /// <summary>
        /// Gets or sets the buttons.
        /// </summary>
        /// <value>
        /// The buttons.
        /// </value>
        public CustomActionsEnum Buttons { get; set; }

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public virtual string Header => Step;

        private bool isShownStartMode = false;
        /// <summary>
        /// Gets a value indicating whether this instance is shown start mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is shown start mode; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsShownStartMode
        {
            get { return isShownStartMode; }
            set
            {
                isShownStartMode = value;
                RaisePropertyChanged(nameof(IsShownStartMode));
            }
        }

        /// <summary>
        /// Gets the start mode label.
        /// </summary>
        /// <value>
        /// The start mode label.
        /// </value>
        public virtual string StartModeLabel
        {
            get
            {
                if (UIParameters.Instance.StartMode == StartModes.OnlineMode)
                {
                    return Strings.StartMode_OnlineMode;
                }
                else
                {
                    return Strings.StartMode_OfflineMode;
                }
            }
        }

        /// <summary>
        /// Back page callback.
        /// </summary>
        /// <param name="callBack">Active page index callback.</param>
        public virtual void OnBack(Action<int> callBack)
        {
            // The target index is derived from this page's position in the wizard; the first page
            // yields -1, and the callback must handle that.
            callBack.Invoke(Wizard.Pages.FindPageIndex(this) - 1);
        }

        /// <summary>
        /// Next page callback.
        /// </summary>
        /// <param name="callBack">Active page index callback.</param>
        public virtual void OnNext(Action<int> callBack)
        {
            // The last page yields an index one past the end, so the callback must bound it.
            callBack.Invoke(Wizard.Pages.FindPageIndex(this) + 1);
        }

        /// <summary>
        /// Finish callback.
        /// </summary>
        /// <param name="callBack">Enable complete callback.</param>
        public virtual void OnFinish(Action<bool> callBack)
        {
            callBack.Invoke(true);
        }

        /// <summary>
        /// Cancel callback.
        /// </summary>
        /// <param name="callBack">Enable cancel callback.</param>
        public virtual void OnCancel(Action<bool> callBack)
        {
            callBack.Invoke(true);
        }

        /// <summary>
        /// Active sender..
        /// </summary>
        /// <param name="sender">The sender.</param>
        public virtual void OnActivePage(int sender)
        {
        }

        /// <summary>
        /// Deactives the sender.
        /// </summary>
        /// <param name="sender">The index.</param>
        public virtual void OnDeactivePage(int sender)
        {
        }

        /// <summary>
        /// Common actions are invoked.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            // Only a close request is handled here; every other standard action is ignored by the
            // base page.
            if (actionId == YStandardActionId.Close)
            {
                Close();
            }
        }

        /// <summary>
        /// Sends a close request to the hosting frame.
        /// </summary>
        private void Close()
        {
            // Closing silently does nothing when the page has no context or frame yet.
            if (FunctionContext != null && FunctionContext.UIFrame != null)
            {
                FunctionContext.UIFrame.SendCloseRequest();
            }
        }

        /// <summary>
        /// Gets the common action items.
        /// </summary>
        /// <value>
        /// The common action items.
        /// </value>
        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                var list = new List<YStandardActionItem>
                {
                    new YStandardActionItem(YStandardActionId.Apply, Strings.Button_Label_Apply, (Buttons & CustomActionsEnum.Apply) != 0 && ActionEnabled),
                };
                return list;
            }
        }
    }
}
