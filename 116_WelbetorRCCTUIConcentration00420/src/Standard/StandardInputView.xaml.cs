/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML
 * through InitializeComponent.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System.Windows.Controls;

    /// <summary>
    /// StandardView
    /// </summary>
    public partial class StandardInputView : UserControl
    {
        /// <summary>
        /// Construct(CarrierGroup,ProductGroup)
        /// </summary>
        public StandardInputView()
        {
            this.InitializeComponent();
        }
    }
}
