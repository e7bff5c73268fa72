
/*
 * A hotkey item whose Load runs the UI function matching its Id through MainWindow, passes
 * IsModal, and returns that call's result.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    public class AFPHotkeyItemViewModel : HotkeyItemViewModel
    {
        public AFPHotkeyItemViewModel() { }

        public AFPHotkeyItemViewModel(int id, string label, bool isModal) : base(id, label, isModal) { }

        public override bool Load()
        {
            bool result = MainWindow.ExecuteUiFunction(this.Id, this.IsModal);
            return result;
        }
    }
}
