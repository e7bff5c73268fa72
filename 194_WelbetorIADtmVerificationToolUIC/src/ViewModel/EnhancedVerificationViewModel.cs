namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using System;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.Resources;
    using Welbetor.IA.VerificationTool.UI.ResultModel;
    using Welbetor.IA.VerificationTool.UI.ViewModel;
    using Welbetor.IA.VerificationTool.UI.Model;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using System.Windows.Input;
    using System.Windows;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    /// <summary>
    /// Represents the style data model of enhanced verification item.
    /// </summary>
    public class EnhancedVerificationViewModel
    {
        /// <summary>
        /// Item name shown in the list.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result shown.
        /// </summary>
        public VerificationResults Result
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last time shown.
        /// </summary>
        public string LastTime
        {
            get;
            set;
        }

        /// <summary>
        /// Runs when the item's Start is pressed; a new command wrapping it is created on each read
        /// of StartCommand.
        /// </summary>
        public Action<object> CommandAction
        {
            get;
            set;
        }

        public ICommand StartCommand
        {
            get
            {
                return new RelayCommand(CommandAction);
            }
        }
    }
}
