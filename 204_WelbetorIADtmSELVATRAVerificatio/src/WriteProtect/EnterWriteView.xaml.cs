namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.WriteProtect
{
    using System.Windows;

    /// <summary>
    /// Asks the user to lift the write protection: the hardware switch (its picture opens from the link) or the software switch password (EnterWriteViewModel).
    /// </summary>
    public partial class EnterWriteView : Window
    {
        public EnterWriteView()
        {
            InitializeComponent();
        }
    }
}
