using System;
using System.Windows.Input;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Action Model class.
    /// </summary>
    public class ActionModel
    {
        /// <summary>
        /// Lable
        /// </summary>
        public string Label
        {
            // Text shown for the action.
            get;
            set;
        }

        /// <summary>
        /// Is Enabled
        /// </summary>
        public Boolean IsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Is Visiabled
        /// </summary>
        public Boolean IsVisiabled
        {
            get;
            set;
        }
        
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            // Identifies the action; its meaning is set by whoever creates the instance.
            get;
            set;
        }

        /// <summary>
        /// ICommand
        /// </summary>
        public ICommand Command
        {
            get;
            set;
        }
    }
}
