/*
 * Hosts one method step at a time in a window. DisplayMessage, SelectFromMenu and EditDeviceValue
 * each build a fresh step view, replace whatever ContentsArea held, and record that view as the
 * current IMethodManager. GetResult then asks that view for its answer. The OK and Abort buttons
 * only set DialogResult, which tells the caller of ShowDialog whether to read the result.
 */
using System.Windows;
using System.Windows.Controls;


namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    /// <summary>
    /// MethodDialogView.xaml の相互作用ロジック
    /// </summary>
    public partial class MethodDialogView : Window
    {
        private const string _wndTitle = "Method Execution";
        private DispMessageView     _dispMessage;
        private SelectFromMenuView  _selectFromMenu;
        private EditDeviceValueView _editDeviceValue;

        /// <summary>
        /// Null until one of the three step methods has run, so GetResult must not be called before
        /// that.
        /// </summary>
        private IMethodManager      _currentView;

        private string _model;
        private string _devType;
        private string _devRev;

        //------------------------------
        public MethodDialogView(string model, string devType, string devRev)
        {
            InitializeComponent();

            this.Title = _wndTitle;

            // Model, device type and revision are only stored; nothing in this class reads them.
            this._model = model;
            this._devType = devType;
            this._devRev = devRev;
        }

        //------------------------------
        public void DisplayMessage(
                string title,
                string text,
                int bNoAck
        )
        {
            _dispMessage = new DispMessageView();
            _dispMessage.Create(title, text, bNoAck);
            // Clearing first keeps exactly one step view in the area, the one GetResult will ask.
            ContentsArea.Children.Clear();
            ContentsArea.Children.Add(_dispMessage);
            _currentView = (IMethodManager)_dispMessage;
        }

        //------------------------------
        public void SelectFromMenu(
                string title,
                string prompt,
                string[] selectList,
                ref uint ans
        )
        {
            _selectFromMenu = new SelectFromMenuView();
            // The starting answer goes to the step as its initial value; the chosen value is
            // collected afterwards through GetResult.
            _selectFromMenu.Create(title, prompt, selectList, ans);
            ContentsArea.Children.Clear();
            ContentsArea.Children.Add(_selectFromMenu);
            _currentView = (IMethodManager)_selectFromMenu;
        }

        //------------------------------
        public void EditDeviceValue(
            string title,
            string text,
            string vari,
            ref string val,
            string unit,
            ushort type
        )
        {
            _editDeviceValue = new EditDeviceValueView();
            _editDeviceValue.Create(title, text, vari, val, unit, type);
            ContentsArea.Children.Clear();
            ContentsArea.Children.Add(_editDeviceValue);
            _currentView = (IMethodManager)_editDeviceValue;
        }

        //------------------------------
		public object GetResult()
		{
            return _currentView.GetResult();
		}

        //************************************
        // Command Handler
        //************************************
        //------------------------------
		private void ok_Click(object sender, RoutedEventArgs e)
		{
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
		}

        //------------------------------
		private void abort_Click(object sender, RoutedEventArgs e)
		{
            DialogResult = false;
		}
    }
}
