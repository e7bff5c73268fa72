/*
 * Code-behind for a rounded-rectangle callout control, plus a multi-value converter that builds
 * the callout's rectangle from two numbers and shifts it 20 units to the right.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
	/// For callout RoundRect
	/// </summary>
	public partial class RoundRectCallout
    {
        #region Data fields

        public object CalloutContent {get; set;}

        #endregion Data fields

        #region Constructors

        public RoundRectCallout()
        {
            InitializeComponent();
        }

        #endregion //Constructors
    }

    public class RectConverter : System.Windows.Data.IMultiValueConverter
    {
        #region IMultiValueConverter members

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                // values[0] is read as the width and values[1] as the height; for example, 120 and
                // 40 give Rect(20, 0, 100, 40). Both values must be boxed doubles.
                return new Rect(20, 0, (double)values[0] - 20, (double)values[1]);
            }
            catch
            {
                // A failed cast, fewer than two values, or a width under 20 (which makes the Rect
                // width negative and throws) all fall back to an empty rectangle at the same
                // offset.
                return new Rect(20, 0, 0, 0);
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is supported.
            throw new NotSupportedException();
        }

        #endregion //IMultiValueConverter members
    }
}
