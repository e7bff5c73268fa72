/*
 * Shows a list of choices for a method step. Create turns the choice strings into SelectItem
 * entries numbered from zero and binds the model. Each selection change stores the selected value
 * as the answer, which GetResult returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    /// <summary>
    /// SelectFromMenuView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectFromMenuView : UserControl, IMethodManager
    {
        protected SelectFromMenuViewModel viewModel = new SelectFromMenuViewModel();

        public SelectFromMenuView()
        {
            InitializeComponent();
        }

        public void Create(string title, string prompt, string[] selectList, uint ans)
        {
            viewModel.Create(title, prompt, selectList, ans);
            this.DataContext = viewModel;
        }

        public object GetResult()
        {
            return viewModel.Answer;
        }

        public void SetInitialFocus()
        {
            ListValue.IsEnabled = true;
            ListValue.Focusable = true;
            ListValue.Focus();
            ListValue.UpdateLayout();
            Keyboard.Focus(ListValue);
        }

        private void ListValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListValue.SelectedValue != null)
            {
                // SelectedValue must be convertible by Convert.ToUInt32. With no selection, the
                // answer keeps its previous value, starting from the ans passed to Create.
                viewModel.Answer = Convert.ToUInt32(ListValue.SelectedValue);
            }
        }
    
    }
}
