/*
 * Plain holder pairing a label, an enabled flag and an integer ID with the ICommand to run; it
 * raises no change notifications.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using System.Windows.Input;

    public class ActionModel
    {
        public string Label
        {
            get;
            set;
        }

        public bool IsEnabled
        {
            get;
            set;
        }

        public int ID
        {
            get;
            set;
        }

        public ICommand Command
        {
            get;
            set;
        }
    }

}
