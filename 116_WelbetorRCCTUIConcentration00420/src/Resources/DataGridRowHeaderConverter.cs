/*
 * Turns a DataGrid row into a letter for its row header. Row indexes 0 to 3 become "a" to "d". Any
 * other index, a value that is not a row, or null gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.RCCT.UI.Concentration_004204.Resources {
	/// <summary>Datagrid Row Header Converter class.</summary>
	public class DataGridRowHeaderConverter : IValueConverter {
		/// <summary>Method for Datagrid Row header conversion.</summary>
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture) {
			string indexAlphabet = string.Empty;
			if ( value != null ) {
				DataGridRow gridRow = value as DataGridRow;
				if ( gridRow != null ) {
					// For example, the fifth row (index 4) matches no branch and gets no letter.
					if ( gridRow.GetIndex() == 0 ) {
						indexAlphabet = "a";
					} else if ( gridRow.GetIndex() == 1 ) {
						indexAlphabet = "b";
					} else if ( gridRow.GetIndex() == 2 ) {
						indexAlphabet = "c";
					} else if ( gridRow.GetIndex() == 3 ) {
						indexAlphabet = "d";
					}
				}
			}
			return indexAlphabet;
		}

		/// <summary>Back conversion.</summary>
		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture) {
			// UnsetValue makes the binding engine leave the source value unchanged.
			return DependencyProperty.UnsetValue;
		}
	}
}
