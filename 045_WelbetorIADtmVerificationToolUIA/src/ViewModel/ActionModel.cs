/*
 * Plain data holder that pairs a label, an enabled flag and a numeric ID with an ICommand.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    public class ActionModel 
    {
        public string Label { get; set; }
        public bool IsEnabled { get; set; }
        public int ID { get; set; }
        public System.Windows.Input.ICommand Command { get; set; }

    } //End ActionModel

}
