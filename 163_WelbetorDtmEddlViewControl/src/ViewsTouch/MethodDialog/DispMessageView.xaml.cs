/*
 * Hosts a method message dialog: Create loads the title, text and no-ack flag into the view model
 * and binds it as the DataContext, and GetResult returns the view model's Title.
 */
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.MethodDialog;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog
{
    public partial class DispMessageView : UserControl, IMethodManager
    {
        protected DispMessageViewModel viewModel = new DispMessageViewModel();

        public DispMessageView()
        {
            InitializeComponent();
        }

        public void Create(string title, string text, int bNoAck)
        {
            this.viewModel.Create(title, text, bNoAck);
            this.DataContext = this.viewModel;
        }

        public object GetResult()
        {
            return this.viewModel.Title;
        }
    }
}
