using System;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    /// <summary>
    /// VM of VerificationModeStop
    /// </summary>
    public class VerificationModeStopViewModel
    {
        #region Field

        /// <summary>
        /// the View
        /// </summary>
        public Window view = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationModeStopViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public VerificationModeStopViewModel(Window view)
        {
            // The dialog result is set on this window, so it must be shown with ShowDialog for OK
            // or Cancel to close it.
            this.view = view;
        }

        #endregion

        #region OKCommand

        /// <summary>
        /// The OK command
        /// </summary>
        private RelayCommand okCommand = null;

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // Created once and cached so bindings keep the same command instance.
                    this.okCommand = new RelayCommand(
                        new Action<object>(OnOK),
                        (object p) =>
                        {
                            return this.OnCanOK(p);
                        });
                }
                return this.okCommand;
            }
        }

        /// <summary>
        /// Called when [OK].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnOK(object parameter)
        {
            // Setting DialogResult to true closes the modal window and makes ShowDialog return
            // true, which confirms stopping the check mode.
            this.view.DialogResult = true;
        }

        /// <summary>
        /// Called when [can OK].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public bool OnCanOK(object parameter)
        {
            // OK is always available; the dialog has no condition that blocks confirming.
            return true;
        }

        #endregion

        #region CancelCommand

        /// <summary>
        /// The Cancel command
        /// </summary>
        private RelayCommand cancelCommand = null;

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(
                        new Action<object>(OnCancel),
                        (object p) =>
                        {
                            return this.OnCanCancel(p);
                        });
                }
                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Called when [cancel].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnCancel(object parameter)
        {
            // A false DialogResult closes the window and reports that stopping was cancelled.
            this.view.DialogResult = false;
        }

        /// <summary>
        /// Called when [can cancel].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public bool OnCanCancel(object parameter)
        {
            return true;
        }

        #endregion
    }
}
