/*
 * Holds one flip-page indicator: the test number in ID, its label and image path, and the action
 * run when it is clicked.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display
{
    public class DisplayActionItem
    {
        public uint CurretnCount { get; set; }
        public uint ID { get; set; }
        public string PageSource { get; set; }
        public string Label { get; set; }
        public Action<object> CommandAction { get; set; }

        /// <summary>
        /// Wraps CommandAction in a new RelayCommand on every read.
        /// </summary>
        public ICommand CurrentPageCommand
        {
            get
            {
                return new RelayCommand(CommandAction);
            }
        }

        public void ExecuteAction()
        {
        }
    }
}
