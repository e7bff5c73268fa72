/*
 * Code-behind for the natural gas setup user control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class NaturalGasSetupView : UserControl
  {
    public NaturalGasSetupView()
    {
      this.InitializeComponent();
    }
  }
}
