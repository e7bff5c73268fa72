/*
 * View model for a dialog that lists the parameters involved in a write-back, together with a
 * formatted timestamp. OK closes the dialog with DialogResult true. It derives from
 * ObservableObject, but none of its own members raise change notifications.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using System.Windows;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Resources;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    public class WriteBackParameterViewModel : ObservableObject
    {
        private Window view;

        public WriteBackParameterViewModel(Window view, List<DisplayInfo> items)
        {
            this.view = view;
            this.Items = items;
        }

        public List<DisplayInfo> Items { get; set; }

        #region OK Command
        private RelayCommand okCommand;
        public ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(p => this.OnOK(p));
                }
                return okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            view.DialogResult = true;
        }

        #endregion


        /// <summary>
        /// Built from DateTime.Now on every read, so it shows the time the binding evaluated it, in
        /// the current culture's format. It is not a stored error time.
        /// </summary>
        public string ExceptionDateTimeStr
        {
            get
            {
                return string.Format(Resources.Resources.Label_Maintenance_Exception_Error_Date, DateTime.Now.ToString());
            }
        }
    }

}
