/*
 * Loads the start page's data when the wizard moves forward from it, then advances by itself. The
 * steps are chained through callbacks: load saved results from the dataset, query the device's
 * online state, and, only when the device is online, read its configuration. Each step brackets
 * its call with StartUIBusy and EndUIBusy.
 */
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    public class VerificationStartViewModel : WizardPageBase
    {
        public VerificationStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// base.OnNext runs before loading starts, and the page then moves on through GoNext once
        /// the chain finishes.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            this.UpdateDatas();
        }

        private void UpdateDatas()
        {
            // None of the step results (rl, ru, rc) are checked, so GoNext runs whether each load
            // succeeded or not. Only IsOnlineState decides whether the configuration read happens.
            this.LoadFromDataset(rl =>
            {
                this.UpdateDtmOnlineState(ru =>
                {
                    if (this.Context.IsOnlineState)
                    {
                        this.LoadConfigInformation(rc =>
                        {
                            GoNext();
                        });
                    }
                    else
                    {
                        GoNext();
                    }
                });
            });
        }

        private void LoadConfigInformation(Action<bool> onLoaded)
        {
            this.Context.StartUIBusy();
            this.Context.ReadWriteUtility.LoadConfigInformation(new GetConfigInformationRequestMessage(),
                (r, config) =>
                {
                    this.Context.EndUIBusy();
                    // Config is stored even when r is false, replacing any earlier value with
                    // whatever the utility returned.
                    this.Context.Config = config;
                    if (onLoaded != null)
                    {
                        // BeginInvoke runs the continuation asynchronously on a thread pool
                        // thread, so the next step and GoNext do not run inside the utility's
                        // callback.
                        onLoaded.BeginInvoke(r, null, null);
                    }
                });
        }

        private void UpdateDtmOnlineState(Action<bool> onUpdated)
        {
            this.Context.StartUIBusy();
            this.Context.ReadWriteUtility.UpdateDtmOnlineState(
                new GetOnlineStateRequestMessage(),
                (r, isOnline, error) =>
                {
                    this.Context.EndUIBusy();
                    this.Context.IsOnlineState = isOnline;
                    if (onUpdated != null)
                    {
                        onUpdated.BeginInvoke(r, null, null);
                    }
                });
        }

        private void LoadFromDataset(Action<bool> onLoaded)
        {
            this.Context.StartUIBusy();
            VerificationResultsAccessUtility.LoadResultFromDataset(this.Context, 
            (r, s) =>
                {
                    this.Context.EndUIBusy();
                    if (onLoaded != null)
                    {
                        onLoaded.BeginInvoke(r, null, null);
                    }
                });
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <remarks>
        /// Name
        /// </remarks>
        public override string Name
        {
            get { return ""; }
        }

        /// <summary>
        /// Header
        /// </summary>
        /// <remarks>
        /// Header
        /// </remarks>
        public override string Header
        {
            get { return ""; }
        }
    }
}
