// Stands in for the WPF Toolkit (WPFToolkit.dll): the DataGrid control of Microsoft.Windows.Controls, mapped to the
// XAML namespace http://schemas.microsoft.com/wpf/2008/toolkit. The framework's DataGrid is the toolkit's grid
// carried into WPF 4, so it does the work here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }
}
