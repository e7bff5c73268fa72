using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Microsoft.Win32;
using System.IO;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;


namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// The custom eddlui function access view.
    /// </summary>
    public partial class CustomEddlUiFunctionAccessView : System.Windows.Controls.UserControl
    {
        private List<ContentControl> chilidViewItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEddlUiFunctionAccessView"/> class.
        /// </summary>
        private CustomEddlUiFunctionAccessView()
            : base()
        {
            InitializeComponent();
            this.chilidViewItems = new List<ContentControl>();
        }

        /// <summary>
        /// The create instance.
        /// </summary>
        /// <param name="mainFrame">
        /// The main frame.
        /// </param>
        /// <param name="_item">
        /// The _item.
        /// </param>
        /// <returns>
        /// The create instance.
        /// </returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation _item, QualifierType qual)
        {
            // Only CreateInstance builds this view, since the constructor is private; the view
            // model is created from the item, then wired to the host frame and this view.
            ContentControl viewItem = new CustomEddlUiFunctionAccessView();
            var viewModel = (CustomEddlUiFunctionAccessViewModel)CustomEddlUiFunctionAccessViewModel.CreateInstance(_item);
            // mainFrame and viewItem go by ref, so the view model may replace either reference;
            // the DataContext below is set on whatever viewItem refers to afterwards.
            viewModel.Create(ref mainFrame, ref viewItem);

            viewItem.DataContext = viewModel;

            return viewItem;
        }

        /// <summary>
        /// The add child view.
        /// </summary>
        /// <param name="viewItem">
        /// The view item.
        /// </param>
        public void AddChildView(ContentControl viewItem)
        {
            this.chilidViewItems.Add(viewItem);
        }

        /// <summary>
        /// The update data.
        /// </summary>
        /// <param name="viewModels">
        /// The view models.
        /// </param>
        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }

        /// <summary>
        /// Runs the custom function of the bound view model; a missing or differently typed
        /// DataContext makes the click do nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }

            if (this.DataContext is CustomEddlUiFunctionAccessViewModel)
            {
                ((CustomEddlUiFunctionAccessViewModel)this.DataContext).Excecute();
            }
        }

        /// <summary>
        /// Marking the double click handled keeps it from bubbling, so a double tap is not passed
        /// to parent controls as a double click.
        /// </summary>
        private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Suppress the DoubleClick event
            e.Handled = true;
        }
    }
}
