using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Controls;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// EddlVariableViewBase.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlVariableViewBase : UserControl
    {
        private EddlVariableViewBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Create instance.
        /// </summary>
        /// <param name="mainFrame">Object of mainFrame.</param>
        /// <param name="_item">Hart data items.</param>
        /// <param name="qual">qual will be ignored*</param>
        /// <returns></returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            // Typed as ContentControl because Create takes it by ref; the returned object is this
            // view.
            ContentControl boxOpened = new EddlVariableViewBase();

            // Initialize ViewModel.
            EddlVariableViewModelBase viewModel = (EddlVariableViewModelBase)EddlVariableViewModelBase.CreateInstance(_item);
            // No Qual is set on this view model, so the qual argument has no effect here.
            viewModel.Create(ref mainFrame, ref boxOpened);

            // DataContext is set after Create so bindings attach to the finished view model.
            boxOpened.DataContext = viewModel;
            return boxOpened;
        }
    }
}
