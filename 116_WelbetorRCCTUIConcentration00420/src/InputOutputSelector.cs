/*
 * Picks the DataGrid template for an item from its view state. The item's text form is parsed into
 * ViewState: Input gives InputView, Output gives OutputView, and any other state or a null item
 * gives null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.RCCT.UI.Concentration_004204.Resources;

namespace Welbetor.RCCT.UI.Concentration_004204 {
	/// <summary>Input Output selector.</summary>
	public class InputOutputSelector : DataTemplateSelector {
		/// <summary>DataGrid Input view.</summary>
		public DataTemplate InputView { get; set; }

		/// <summary>DataGrid Output view.</summary>
		public DataTemplate OutputView { get; set; }

		/// <summary>Select the view.</summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			DataTemplate selectedDataTemplate = null;
			if ( item != null ) {
				ViewState viewState;
				// A failed parse leaves viewState at the enum's zero value, and the switch then
				// treats it like a parsed value.
				Enum.TryParse(item.ToString(), out viewState);
				switch ( viewState ) {
					case ViewState.Input:
						selectedDataTemplate = InputView;
						break;
					case ViewState.Output:
						selectedDataTemplate = OutputView;
						break;
				}
			}
			return selectedDataTemplate;
		}
	}
}
