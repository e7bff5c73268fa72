using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Globalization;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// Picks one of two icons from the bits of diag_err: values[0] is the variable dictionary,
  /// values[1] the icon array.
  /// </summary>
  public class TORSADEXDiagErrConverter : IMultiValueConverter
  {
    /// <summary>
    /// Convert diag_err to icon
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">code in hex format</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      Dictionary<string, EddlVariableViewModelBase> list = values[0] as Dictionary<string, EddlVariableViewModelBase>;
      ImageSource[] statusIcons = values[1] as ImageSource[];


      // Returning null while either binding is unset or of the wrong type leaves the image empty
      // instead of throwing.
      if (list == null || statusIcons == null)
        return null;

      if (!list.ContainsKey("diag_err"))
        return null;

      EddlVariableViewModelBase error = list["diag_err"];
      // The parameter is a hex mask, for example "0004" gives 4; any set bit in common with
      // diag_err selects statusIcons[1].
      uint target = UInt32.Parse((string)parameter, System.Globalization.NumberStyles.HexNumber);
      uint val = error.DisplayValueEnum;

      // statusIcons needs at least two entries: index 0 for clear bits, index 1 when a masked bit
      // is set.
      if ((val & target) != 0)
        return statusIcons[1];

      return statusIcons[0];

    }
    /// <summary>
    /// Do Nothing
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetTypes"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
