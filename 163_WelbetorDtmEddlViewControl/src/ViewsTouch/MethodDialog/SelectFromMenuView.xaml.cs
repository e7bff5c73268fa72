/*
 * Lets the user pick one entry from a list during method execution: Create binds a
 * SelectFromMenuViewModel, each selection change stores the selected value as a uint Answer, and
 * GetResult hands that Answer to the hosting dialog.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.MethodDialog;
using System;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog
{
    /// <summary>
    /// Interaction logic for SelectFromMenuView.xaml
    /// </summary>
    public partial class SelectFromMenuView : UserControl, IMethodManager
    {
        protected SelectFromMenuViewModel viewModel = new SelectFromMenuViewModel();

        public SelectFromMenuView()
        {
            this.InitializeComponent();
        }

        public void Create(string title, string prompt, string[] selectList, uint ans)
        {
            this.viewModel.Create(title, prompt, selectList, ans);
            // Create should run once per instance; a second call trips this assertion in debug
            // builds.
            System.Diagnostics.Debug.Assert(DataContext == null);
            this.DataContext = this.viewModel;
        }

        public object GetResult()
        {
            return viewModel.Answer;
        }

        public void SetInitialFocus()
        {
            // Enabled and focusable are set first because Focus fails otherwise.
            this.ListValue.IsEnabled = true;
            this.ListValue.Focusable = true;
            this.ListValue.Focus();
            this.ListValue.UpdateLayout();
            System.Windows.Input.Keyboard.Focus(ListValue);
        }     

        private void ListValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedValue, as when the selection is cleared, keeps the previous Answer;
            // otherwise the value is converted, so "3" or 3 becomes 3u, and a non-numeric value
            // makes Convert throw.
            if(ListValue.SelectedValue!=null)
            {
                this.viewModel.Answer = Convert.ToUInt32(ListValue.SelectedValue);
            }
        }
    }
}
