/*
 * Lets the user edit one device value during method execution: Create fills an
 * EditDeviceValueViewModel and binds it as DataContext, losing focus copies the text box into the
 * view model's Val, and GetResult returns that Val to the hosting dialog.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.MethodDialog;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog
{
    /// <summary>
    /// Interaction logic for EditDeviceValueView.xaml
    /// </summary>
    public partial class EditDeviceValueView : UserControl, IMethodManager
    {
        protected EditDeviceValueViewModel viewModel = new EditDeviceValueViewModel();

        public EditDeviceValueView()
        {
            InitializeComponent();
        }

        public void Create(string title, string text, string vari, string val, string unit, ushort type)
        {
            this.viewModel.Create(title, text, vari, val, unit, type);

            // Create should run once per instance; a second call trips this assertion in debug
            // builds.
            System.Diagnostics.Debug.Assert(DataContext == null);
            DataContext = this.viewModel;
        }

        public object GetResult()
        {
            return viewModel.Val;
        }

        public void SetInitialFocus()
        {
            // Focus fails on a disabled or non-focusable element, so both are set first.
            this.textBox1.IsEnabled = true;
            this.textBox1.Focusable = true;
            this.textBox1.Focus();
            this.textBox1.UpdateLayout();
            System.Windows.Input.Keyboard.Focus(textBox1);
        }

        private void textBox1_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Val changes only here, so GetResult sees typed text only after the box has lost
            // focus.
            if(this.textBox1.Text != null)
            {
                this.viewModel.Val = textBox1.Text;
            }
        }
    }
}
