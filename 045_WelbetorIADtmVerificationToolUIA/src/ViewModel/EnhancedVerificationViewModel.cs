/*
 * Plain data holder for one verification entry's name, result and last run time, plus a command
 * that starts it.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.VerificationTool.Datatypes; 

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class EnhancedVerificationViewModel
    {
        public string Name
        {
            get;
            set;
        }

        public VerificationResults Result
        {
            get;
            set;
        }
         
        public string LastTime
        {
            get;
            set;
        }

        public Action<Object> CommandAction
        {
            get;
            set;
        }
        /// <summary>
        /// Each get wraps the current CommandAction in a new RelayCommand, so CommandAction must be
        /// set before a binding reads StartCommand.
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                return new RelayCommand(CommandAction);
            }
        }
    }
}
