/*
 * Turns an ErrorRecordStatus value into a pack URI string for one of three status images, for
 * one-way use in XAML bindings.
 */
using System;
using System.Windows.Data;

namespace Welbetor.IA.DPharpTI.Service.UI.converter
{
	public class RecordStatusTBigImage : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
				System.Globalization.CultureInfo culture)
		{
			// A null value throws on this unboxing cast, and a value of another type throws an
			// invalid cast.
			ViewModel.ErrorRecordStatus status = (ViewModel.ErrorRecordStatus)value;
			// Any status other than the three checked below leaves this empty, so no image path is
			// returned.
			string ret = "";
			if (status == ViewModel.ErrorRecordStatus.Normal)
			{
				// The namespace of ServiceFunctionContext is used as the assembly name, so for a
				// namespace N this gives "/N;Component/Image/normal3.png".
				ret = string.Format(@"/{0};Component/Image/normal3.png", typeof(ServiceFunctionContext).Namespace);
			}
			else if (status == ViewModel.ErrorRecordStatus.Warning)
			{
				ret = string.Format(@"/{0};Component/Image/warning3.png", typeof(ServiceFunctionContext).Namespace);
			}
			else if (status == ViewModel.ErrorRecordStatus.Error)
			{
				ret = string.Format(@"/{0};Component/Image/error3.png", typeof(ServiceFunctionContext).Namespace);
			}
			return ret;
		}
		public object ConvertBack(object value, Type targetType, object parameter,
					  System.Globalization.CultureInfo culture)
		{
			// Only source-to-target conversion is supported.
			throw new NotSupportedException();
		}
	}
}
