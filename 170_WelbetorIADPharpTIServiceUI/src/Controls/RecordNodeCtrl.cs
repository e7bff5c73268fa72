/*
 * Declares a templated control with no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.DPharpTI.Service.UI.ViewModel;

namespace Welbetor.IA.DPharpTI.Service.UI.Controls
{
    public class RecordNodeCtrl:Control
    {
		static RecordNodeCtrl()
		{
			// Overriding the default style key makes WPF look for a style keyed by this type
			// instead of using Control's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordNodeCtrl), new FrameworkPropertyMetadata(typeof(RecordNodeCtrl)));
		}
    }
}
