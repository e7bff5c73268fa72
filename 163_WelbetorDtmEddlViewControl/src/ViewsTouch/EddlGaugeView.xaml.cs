using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// View of one EDDL item, shown through its EddlGaugeViewModel.
    /// </summary>
    public partial class EddlGaugeView : UserControl
    {
        private EddlGaugeView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the view and its view model for the item; the view model is created against the
        /// view first and then set as DataContext, as for the other EDDL views.
        /// </summary>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IChart _item, QualifierType qual)
        {
            ContentControl view = new EddlGaugeView();
            EddlGaugeViewModel viewModel = (EddlGaugeViewModel)(EddlGaugeViewModel.CreateInstance(_item));
            viewModel.Create(ref mainFrame, ref view);
            view.DataContext = viewModel;
            return view;
        }
    }
}
