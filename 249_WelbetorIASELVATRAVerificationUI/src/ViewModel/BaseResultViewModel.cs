/*
 * Abstract base for the result pages of the verification wizard. It builds the shared action
 * buttons and lets subclasses toggle them. It also offers helpers for comparing measured values
 * and for raising property changes from worker threads. Back and Abort start with both flags true,
 * Done with only the second flag true, and Next and Skip with both false.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public abstract class BaseResultViewModel : WizardPageBase
    {
        [System.Flags]
        public enum NextAction
        {
            None,
            ToBack,
            ToNext,
            ToDone,
            ToAbort
        }

        /// <summary>
        /// Public field for callers to read where the page should go next; nothing in this class
        /// sets it.
        /// </summary>
        public NextAction nextAction;

        /// <summary>
        /// Compares two nullable readings within a tolerance. Two nulls are equal, and a single
        /// null never is. Otherwise the absolute difference must be strictly below accuracy. For
        /// example, 1.0 and 1.04 with accuracy 0.05 give 0.04 &lt; 0.05, so true, while accuracy
        /// 0.04 gives false.
        /// </summary>
        protected bool IsEqual(double? a, double? b, double accuracy)
        {
            if (!a.HasValue || !b.HasValue)
            {
                return a == b;
            }
            return Math.Abs((double)(a - b)) < accuracy;
        }

        public BaseResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            //action 按鈕應該是通用的
            specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true),
            };
        }

        [System.Flags]
        public enum CustomActionIds
        {
            None,
            Back,
            Next,
            Skip,
            Done,
            Abort,
        }

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        protected string Testing { get { return Resources.Resources.Label_Testing; } }

        public void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Same lookup as on the connection page: an unknown ID is skipped, and the
            // notification still fires.
            var action = specificActions.Find(item => item.ID == (int)actionId);

            if (action != null)
            {
                action.Enabled = enabled;
            }

            RaiseFunctionChanged();
        }

        /// <summary>
        /// With a context set, the notification goes through the context's UIThreadBeginInvoke, so
        /// background code can call this. Without a context, it is raised directly on the calling
        /// thread.
        /// </summary>
        public void AsyncRaisePropertyChanged(string property)
        {
            if (Context != null)
            {
                Context.UIThreadBeginInvoke(() =>
                {
                    this.RaisePropertyChanged(property);
                });
            }
            else
            {
                this.RaisePropertyChanged(property);
            }
        }
    }
}
