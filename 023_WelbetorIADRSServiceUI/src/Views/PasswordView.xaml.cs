/*
 * WPF user control code-behind with no logic beyond loading its markup.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace Welbetor.IA.DRS.Service.UI.Views
{
  /// <summary>
  /// Interaction logic for PasswordView.xaml
  /// </summary>
  public partial class PasswordView : UserControl
  {
    #region Constructors

    public PasswordView()
    {
      // Loads the markup-defined layout; named child elements exist only after this call.
      InitializeComponent();
    }

    #endregion
  }
}
