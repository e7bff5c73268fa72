/*
 * Code-behind for a XAML-defined view. Its constructor loads the markup, and it exposes a settable
 * ChildView slot that holds another content control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Interaction logic for MenuAreaView.xaml
    /// </summary>
    public partial class MenuAreaView
    {
	    public MenuAreaView()
        {
            this.InitializeComponent();
	    }

        public System.Windows.Controls.ContentControl ChildView
        {
            get;
            set;
        }

    }
}
