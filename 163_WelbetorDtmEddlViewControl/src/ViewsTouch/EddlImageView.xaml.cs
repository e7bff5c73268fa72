using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// View of one EDDL item, shown through its EddlImageViewModel.
    /// </summary>
    public partial class EddlImageView : UserControl
    {
        private EddlImageView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the view and its view model for the item; the view model is created against the
        /// view first and then set as DataContext, as for the other EDDL views.
        /// </summary>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IImage _item, QualifierType qual)
        {
            ContentControl view = new EddlImageView();
            EddlImageViewModel viewModel = (EddlImageViewModel)(EddlImageViewModel.CreateInstance(_item));
            viewModel.Create(ref mainFrame, ref view);
            view.DataContext = viewModel;
            return view;
        }
    }
}
