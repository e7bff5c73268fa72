/*
 * View model for a modal dialog that shows a list of DisplayInfo items and offers only OK. OK sets
 * the window's DialogResult to true, which closes the window. The command is created on first
 * access and cached.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    public class WriteBackViewModel
    {
        public Window view;

        public WriteBackViewModel(Window view, List<DisplayInfo> items)
        {
            this.view = view;
            this.Items = items;
        }

        /// <summary>
        /// The list is displayed as passed to the constructor. Replacing it afterwards raises no
        /// change notification.
        /// </summary>
        public List<DisplayInfo> Items { get; set; }

        private RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(OnOK, OnCanOK);
                }
                return okCommand;
            }
        }

        public void OnOK(object parameter)
        {
            this.view.DialogResult = true;
        }

        /// <summary>
        /// Always returns true, so the command is never disabled.
        /// </summary>
        public bool OnCanOK(object parameter)
        {
            return true;
        }
    }
}
