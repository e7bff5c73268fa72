/*
 * Wraps a WizardPageBase in five ICommand properties for data binding. Each command is created on
 * its first read and reused afterwards. A command's execute delegate calls the matching navigation
 * method on the page, and its can-execute delegate asks the page's matching Can method.
 * AbortCommand puts a confirmation dialog in front of Cancel; CancelCommand calls Cancel directly.
 */
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    /// <summary>
    /// Provides commands for wizard.
    /// </summary>
    public class WizardCommands
    {
        #region Private Fields

        /// <summary>
        /// Each of these stays null until its property is first read.
        /// </summary>
        private RelayCommand nextCommand;
        private RelayCommand backCommand;
        private RelayCommand cancelCommand;
        private RelayCommand finishCommand;
        private RelayCommand abortCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the wizard page.
        /// </summary>
        /// <value>The wizard page.</value>
        public WizardPageBase WizardPage
        {
            // Set only in the constructor. The command lambdas read it each time they run.
            get;
            private set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardCommands"/> class.
        /// </summary>
        /// <param name="wizardPage">The wizard page.</param>
        public WizardCommands(WizardPageBase wizardPage)
        {
            WizardPage = wizardPage;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Navigates to the next page.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                {
                    // Both delegates ignore their parameter p, so whether the command is available
                    // depends only on CanGoNext.
                    nextCommand = new RelayCommand((p) =>
                    {
                        WizardPage.GoNext();
                    }
                       , (p) => WizardPage.CanGoNext());
                }

                return nextCommand;
            }
        }

        /// <summary>
        /// Navigates to the previous page.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                if (backCommand == null)
                {
                    // Same lazy pattern as NextCommand, guarded by CanGoBack.
                    backCommand = new RelayCommand((p) =>
                    {
                        WizardPage.GoBack();
                    }
                         , (p) => WizardPage.CanGoBack());
                }

                return backCommand;
            }
        }

        /// <summary>
        /// Cancels operation
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Cancels at once, without the confirmation that AbortCommand asks for.
                    cancelCommand = new RelayCommand((p) =>
                    {
                        WizardPage.Cancel();
                    }
                        , (p) => WizardPage.CanCancel());
                }

                return cancelCommand;
            }
        }

        /// <summary>
        /// Finishs this operation.
        /// </summary>
        public ICommand FinishCommand
        {
            get
            {
                if (finishCommand == null)
                {
                    // Guarded by CanFinish, the only condition checked for this command.
                    finishCommand = new RelayCommand((p) =>
                    {
                        WizardPage.Finish();
                    }
                        , (p) => WizardPage.CanFinish());
                }

                return finishCommand;
            }
        }

        /// <summary>
        /// Aborts this operation.
        /// </summary>
        public ICommand AbortCommand
        {
            get
            {
                if (abortCommand == null)
                {
                    // Shares CanCancel with CancelCommand, so both commands are available under
                    // the same condition.
                    abortCommand = new RelayCommand((p) =>
                    {
                        // Shows a modal OK/Cancel warning. Only OK goes on to cancel the page;
                        // choosing Cancel or closing the box does nothing.
                        if (System.Windows.MessageBox.Show(
                            Resources.Resources.Message_Abort,
                            Resources.Resources.Caption_Abort,
                            System.Windows.MessageBoxButton.OKCancel,
                            System.Windows.MessageBoxImage.Exclamation)
                            == System.Windows.MessageBoxResult.OK)
                        {
                            WizardPage.Cancel();
                        }
                    }
                        , (p) => WizardPage.CanCancel());
                }

                return abortCommand;
            }
        }
        #endregion
    }
}
