/*
 * Declares a control with no logic of its own, whose look comes entirely from a style keyed to its
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DPharpTI.Service.UI.Controls
{
	public class RecordCommonCtrl:Control
	{
		static RecordCommonCtrl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordCommonCtrl), new FrameworkPropertyMetadata(typeof(RecordCommonCtrl)));
		}
	}
}
