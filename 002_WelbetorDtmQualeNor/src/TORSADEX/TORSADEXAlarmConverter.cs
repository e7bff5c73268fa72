using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Globalization;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// Three-state alarm icon: skip when not applicable, normal when no error, warning when the error
  /// bit is set.
  /// </summary>
  public class TORSADEXAlarmConverter : IValueConverter
  {
    private ImageSource[] statusIcons;

    public TORSADEXAlarmConverter()
    {
      // Index order is fixed: 0 normal, 1 warning, 2 skip; Convert returns by index.
      statusIcons = new ImageSource[3];
      statusIcons[0] = new BitmapImage(new Uri("../Image/normal3.png", UriKind.Relative));
      statusIcons[1] = new BitmapImage(new Uri("../Image/warning3.png", UriKind.Relative));
      statusIcons[2] = new BitmapImage(new Uri("../Image/skip3.png", UriKind.Relative));
    }

    /// <summary>
    /// Convert diag_err to icon
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">code in hex format</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      uint target = UInt32.Parse((string)parameter, System.Globalization.NumberStyles.HexNumber);
      // Without a dictionary this returns false rather than an image.
      Dictionary<string, EddlVariableViewModelBase> list = value as Dictionary<string, EddlVariableViewModelBase>;

      if (list == null)
        return false;

      // A missing diag_applicable or diag_err variable gives the skip icon.
      if (!list.ContainsKey("diag_applicable"))
        return statusIcons[2];

      EddlVariableViewModelBase applicable = list["diag_applicable"];
      uint applicableVal = applicable.DisplayValueEnum;

      if (!list.ContainsKey("diag_err"))
        return statusIcons[2];

      EddlVariableViewModelBase error = list["diag_err"];
      uint errorVal = error.DisplayValueEnum;

      // Applicability is tested before the error bit, so an error bit on a non-applicable mask
      // still shows skip.
      if ((applicableVal & target) == 0)
        return statusIcons[2];

      if ((errorVal & target) == 0)
        return statusIcons[0];

      return statusIcons[1];

    }
    /// <summary>
    /// Do Nothing
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }

  /// <summary>
  /// Same as TORSADEXAlarmConverter but ignores diag_applicable, so only a missing diag_err gives the
  /// skip icon.
  /// </summary>
  public class TORSADEXAlarmConverter2 : IValueConverter
  {
    private ImageSource[] statusIcons;

    public TORSADEXAlarmConverter2()
    {
      statusIcons = new ImageSource[3];
      statusIcons[0] = new BitmapImage(new Uri("../Image/normal3.png", UriKind.Relative));
      statusIcons[1] = new BitmapImage(new Uri("../Image/warning3.png", UriKind.Relative));
      statusIcons[2] = new BitmapImage(new Uri("../Image/skip3.png", UriKind.Relative));
    }

    /// <summary>
    /// Convert diag_err to icon
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">code in hex format</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      uint target = UInt32.Parse((string)parameter, System.Globalization.NumberStyles.HexNumber);
      Dictionary<string, EddlVariableViewModelBase> list = value as Dictionary<string, EddlVariableViewModelBase>;

      if (list == null)
        return false;

      if (!list.ContainsKey("diag_err"))
        return statusIcons[2];

      EddlVariableViewModelBase error = list["diag_err"];
      uint errorVal = error.DisplayValueEnum;

      // Any masked bit set in diag_err shows warning; with mask 0 this is always normal.
      if ((errorVal & target) == 0)
        return statusIcons[0];

      return statusIcons[1];

    }
    /// <summary>
    /// Do Nothing
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
