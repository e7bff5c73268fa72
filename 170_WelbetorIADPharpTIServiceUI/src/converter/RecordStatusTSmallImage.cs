/*
 * Maps a status name given as a string to a pack URI string for one of three status images.
 */
using System;
using System.Windows.Data;

namespace Welbetor.IA.DPharpTI.Service.UI.converter
{
	public class RecordStatusTSmallImage :IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
				System.Globalization.CultureInfo culture)
		{
			// Unlike the enum-based converter, this one expects the status as text, and a null
			// value fails at the Equals call.
			string status = (string)value;
			string ret = "";
			// Equals compares case-sensitively, so "normal" or "NORMAL" matches none of these
			// branches and yields an empty string.
			if (status.Equals("Normal"))
			{
				ret = string.Format(@"/{0};Component/Image/normal2.png", typeof(ServiceFunctionContext).Namespace);
			}
			else if (status.Equals("Warning"))
			{
				ret = string.Format(@"/{0};Component/Image/warning2.png", typeof(ServiceFunctionContext).Namespace);
			}
			else if (status.Equals("Error"))
			{
				// Each path uses the namespace of ServiceFunctionContext as the assembly name.
				ret = string.Format(@"/{0};Component/Image/error2.png", typeof(ServiceFunctionContext).Namespace);
			}
			return ret;
		}
		public object ConvertBack(object value, Type targetType, object parameter,
					  System.Globalization.CultureInfo culture)
		{
			// Only one-way bindings can use this converter.
			throw new NotSupportedException();
		}
	}
}
