namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.WriteProtect
{
    using System.Windows;

    /// <summary>
    /// Reminds the user to put the write protection back on exit: the hardware switch (its picture opens from the link) and the software switch, set again within 10 minutes (ConfirmWriteProtectViewModel).
    /// </summary>
    public partial class ConfirmWriteProtectView : Window
    {
        public ConfirmWriteProtectView()
        {
            InitializeComponent();
        }
    }
}
