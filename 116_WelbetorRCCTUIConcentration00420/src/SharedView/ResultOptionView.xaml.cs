/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.SharedView
{
    public partial class ResultOptionView : UserControl
    {
        public ResultOptionView()
        {
            InitializeComponent();
        }
    }
}
