using System;
using System.Windows.Controls;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.ViewModels;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.Views
{
    /// <summary>
    /// The view FlowNavigator FF's function controller (part 037) creates by name with its adaptor: the view model
    /// is initialized on the view's dispatcher and shows the wizard of its licence container.
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView(IAdvanceFunctionAdaptor advanceFunctionAdaptor)
        {
            if (advanceFunctionAdaptor == null)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            InitializeComponent();

            var mainVM = new MainViewModel();
            mainVM.Initialize(advanceFunctionAdaptor, this.Dispatcher);
            this.DataContext = mainVM;
        }
    }
}
