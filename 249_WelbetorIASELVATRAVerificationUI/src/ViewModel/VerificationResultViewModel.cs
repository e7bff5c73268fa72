/*
 * Row model for one verification result: name, result, last run time and validity, plus a start
 * command built from CommandAction.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class VerificationResultViewModel
    {
        public string Name { get; set; }

        public VerificationResults Result { get; set; }

        public string LastTime { get; set; }

        public Action<object> CommandAction { get; set; }

        /// <summary>
        /// Builds a new command on every read, wrapping whatever CommandAction holds at that
        /// moment.
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                return new RelayCommand(CommandAction);
            }
        }

        public bool IsValid { get; set; }
    }
}
