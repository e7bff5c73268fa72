using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Interaction logic for MenuAreaView.xaml
    /// </summary>
    public partial class MenuAreaView : TabItem
    {
        /// <summary>
        /// Baseview属性
        /// </summary>
        public ContentControl ChildView { get; set; }


        public MenuAreaView()
            : base()
        {
            InitializeComponent();
        }
    }
}
