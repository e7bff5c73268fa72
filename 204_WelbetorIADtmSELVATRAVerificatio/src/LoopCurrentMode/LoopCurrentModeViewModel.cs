/*
 * View model for the loop current mode dialog: it keeps the verification context and the owning
 * window, and its OK command closes that window as a confirmed dialog.
 */
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.UI;
using System.Windows;
using System.Windows.Input;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.LoopCurrentMode
{
    public class LoopCurrentModeViewModel
    {
        public Window view;

        #region Properties

        public VerificationFunctionContext Context { get; private set; }

        #endregion

        public LoopCurrentModeViewModel(VerificationFunctionContext context, Window view)
        {
            this.view = view;
            this.Context = context;

        }

        RelayCommand okCommand;

        /// <summary>
        /// Created once on first access and then reused, so bindings always see the same command
        /// instance.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(param => this.OnOK(param), param => this.OnCanOK(param));
                }
                return okCommand;
            }
        }

        #region OK CommandExec
        public void OnOK(object parameter)
        {
            // For a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            view.DialogResult = true;
        }
        #endregion
        #region Ok CanExec
        public bool OnCanOK(object parameter)
        {
            return true;
        }
        #endregion
    }
}
