using System;
using System.Windows.Controls;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Dtm.AdvFunc.Function.Adaptor;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainView"/> class.
        /// </summary>
        /// <param name="advanceFunctionAdaptor">The advance function adaptor.</param>
        /// <param name="functionId">The function id.</param>
        /// <exception cref="System.ArgumentNullException">advanceFunctionAdaptor</exception>
        public MainView(IAdvanceFunctionAdaptor advanceFunctionAdaptor, int functionId)
        {
            var y = typeof(AdvFuncContainerView);
            Console.WriteLine(y.ToString());

            // Checked before InitializeComponent, so a null adaptor throws before any XAML is
            // loaded.
            if (advanceFunctionAdaptor == null)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            InitializeComponent();

            // The view model is fully initialized before it becomes the DataContext, so bindings
            // see a function that is already set up.
            var mainVM = new MainViewModel();
            mainVM.Initialize(advanceFunctionAdaptor, functionId);
            this.DataContext = mainVM;
        }
    }
}
