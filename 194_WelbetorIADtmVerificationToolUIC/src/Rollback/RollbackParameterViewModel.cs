/*
 * Backs the rollback confirmation dialog. It exposes the comparison text passed in at construction
 * for binding. Its OK command sets the window's DialogResult to true, which closes the dialog and
 * lets the caller go on to the in-process step.
 */
using System.CodeDom;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    public class RollbackParameterViewModel : ObservableObject
    {
        Window view;
        private RelayCommand okCommand;
        private string rollbackString = string.Empty;

        public RollbackParameterViewModel(Window view, string rollbackString)
        {
            this.view = view;
            // The Loaded handler is empty, so loading the window starts nothing here.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
            this.RollbackString = rollbackString;
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region command bindings

        public ICommand OkCommand
        {
            get
            {
                // Created on first read and reused after that.
                if (okCommand == null)
                    okCommand = new RelayCommand(p => this.OnOK(p));
                return okCommand;
            }
        }

        void OnOK(object parameter)
        {
            this.view.DialogResult = true;
        }
        #endregion

        public string RollbackString
        {
            get
            {
                return this.rollbackString;
            }
            set
            {
                // Raises a change notification, so a binding picks up a value set after
                // construction.
                this.rollbackString = value;
                RaisePropertyChanged("RollbackString");
            }
        }

    }
}
