/*
 * Modal window that shows one method-execution step at a time. DisplayMessage, SelectFromMenu and
 * EditDeviceValue each build a fresh view, call its Create, replace whatever ContentsArea held,
 * and record the view as _currentView. GetResult forwards to that view through IMethodManager, and
 * the OK and abort buttons end the dialog with true or false.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.MethodDialog;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog
{
    /// <summary>
    /// Interaction logic for MethodDialogView.xaml
    /// </summary>
    public partial class MethodDialogView : Window
    {
        /// <summary>
        /// Each of these is replaced on every call to its method; only _currentView decides which
        /// one GetResult reads.
        /// </summary>
        private DispMessageView _dispMessage;
        private SelectFromMenuView _selectFromMenu;
        private EditDeviceValueView _editDeviceValue;
        private IMethodManager _currentView;

        private const string _wndTitle = "Method Execution";

        private string _model;
        private string _devType;
        private string _devRev;

        public MethodDialogView(string model, string devType, string devRev)
        {
            this.InitializeComponent();
            this.Title = _wndTitle;
            this._model = model;
            this._devType = devType;
            this._devRev = devRev;
        }

        #region 実行メソッドの結果返却メソッド
        public void DisplayMessage(string title, string text, int bNoAck)
        {
            this._dispMessage = new DispMessageView();
            this._dispMessage.Create(title, text, bNoAck);

            // Clearing first keeps exactly one method view in ContentsArea at a time.
            this.ContentsArea.Children.Clear();
            this.ContentsArea.Children.Add(this._dispMessage);

            this._currentView = this._dispMessage;
        }

        public void SelectFromMenu(
                            string title,
                            string prompt,
                            string[] selectList,
                            ref uint ans)
        {
            this._selectFromMenu = new SelectFromMenuView();
            this._selectFromMenu.Create(title, prompt, selectList, ans);

            this.ContentsArea.Children.Clear();
            this.ContentsArea.Children.Add(this._selectFromMenu);

            this._currentView = this._selectFromMenu;
        }

        public void EditDeviceValue(
                            string title,
                            string text,
                            string vari,
                            ref string val,
                            string unit,
                            ushort type)
        {
            this._editDeviceValue = new EditDeviceValueView();
            this._editDeviceValue.Create(title, text, vari, val, unit, type);

            this.ContentsArea.Children.Clear();
            this.ContentsArea.Children.Add(this._editDeviceValue);

            this._currentView = this._editDeviceValue;
        }

        /// <summary>
        /// One of the three display methods must have run first, otherwise _currentView is null and
        /// this throws NullReferenceException.
        /// </summary>
        public object GetResult()
        {
            return this._currentView.GetResult();
        }
        #endregion

        #region Event Handlers

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, which then returns true;
            // abort_Click does the same with false.
            this.DialogResult = true;
        }

        private void abort_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion
    }
}
