/*
 * Wizard start page that, on both OnNext and OnBack, loads the verification result from the
 * dataset, then queries the online state, and advances with GoNext only if that query succeeds.
 * Each step marks the function context busy while it runs and clears the flag in its completion
 * callback.
 */
using Fdt.Dtm;
using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class VerificationStartViewModel : WizardPageBase
    {
        public VerificationStartViewModel(Wizard wizard, int id) : base(wizard, id) { }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            UpdateDatas();
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            UpdateDatas();
        }

        private void UpdateDatas()
        {
            // The load result rl is ignored, so the online query runs even after a failed load,
            // and only a failed online query prevents GoNext.
            LoadFromDataset(rl =>
            {
                UpdateDtmOnlineState(ru =>
                {
                    if (ru)
                    {
                        GoNext();
                    }
                });
            });
        }

        private void UpdateDtmOnlineState(Action<bool> onUpdated)
        {
            FunctionContext.StartBusy();
            DoUpdateDtmOnlineState((r, isOnline) =>
            {
                FunctionContext.EndBusy();
                // Online only when the reported state is exactly DtmOnlineStateOnline; any other
                // state sets IsOnlineState to false.
                FunctionContext.IsOnlineState = (isOnline == DtmOnlineState.DtmOnlineStateOnline);
                if (onUpdated != null)
                {
                    // Invoked with BeginInvoke, so the next step runs asynchronously and after
                    // EndBusy has already cleared the busy state.
                    onUpdated.BeginInvoke(r, null, null);
                }
            });
        }

        private void LoadFromDataset(Action<bool> onLoaded)
        {
            FunctionContext.StartBusy();
            LoadVFResultFromDataset((r, s) =>
            {
                FunctionContext.EndBusy();
                if (onLoaded != null)
                {
                    onLoaded.BeginInvoke(r, null, null);
                }
            });
        }



        public override string Name { get { return ""; } }


        public override string Header { get { return ""; } }
    }
}
