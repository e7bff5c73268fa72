/*
 * A start page with an empty name and header that, when reached going forward or back, reloads the
 * stored verification result and the device's online state, then advances by itself. Each step
 * sends a request and shows a busy state until its callback runs, then hands its outcome to the
 * next step on a delegate BeginInvoke thread. The load outcome is ignored, so the online query
 * runs whether or not a stored result was found.
 */
using System;
using System.Windows.Controls;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class VerificationStartViewModel : WizardPageBase
    {
        public VerificationStartViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override string Name 
        {
            get 
            { 
                return "";
            }
        }

        public override string Header 
        { 
            get 
            { 
                return "";
            }
        }
    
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
            LoadFromDataset((rl) =>
            {
                UpdateDtmOnlineState((ru) =>
                {
                    // Moves on to ID + 1 only when the online query got a valid reply; on failure
                    // the page stays where it is.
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
                // This is set before onUpdated is called, so the next page sees it; a failed query
                // reports DialogUnavailable, which leaves it false.
                FunctionContext.IsOnlineState = (isOnline == DtmOnlineState.Online);
                if (onUpdated != null)
                {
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
    }
}
