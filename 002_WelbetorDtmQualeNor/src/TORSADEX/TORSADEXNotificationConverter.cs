using System.Collections.Generic;
using System.Windows.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Media.Animation;

namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// Binds one diag_option bit, given as a hex mask in the parameter, to a check box and flips it
  /// on edit.
  /// </summary>
  public class TORSADEXNotificationConverter : IValueConverter
  {
    /// <summary>
    /// Dict - variable viewmodel
    /// </summary>
    private Dictionary<string, EddlVariableViewModelBase> list;

    /// <summary>
    /// Dict - variable viewmodel
    /// </summary>
    public Dictionary<string, EddlVariableViewModelBase> List
    {
      get { return list; }
      set { list = value; }
    }
    /// <summary>
    /// Reading data to UI
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">hex value of error</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      int target = Int32.Parse((string)parameter, System.Globalization.NumberStyles.HexNumber);
      // Stores the dictionary for ConvertBack, which has no dictionary argument of its own.
      list = value as Dictionary<string, EddlVariableViewModelBase>;

      if (list == null)
        return false;

      if (!list.ContainsKey("diag_option"))
        return false;

      EddlVariableViewModelBase option = list["diag_option"];
      UInt32 val = option.DisplayValueEnum;

      //check if notification exist in diag_option
      if ((val & target) != 0)
        return true;

      return false;

    }
    /// <summary>
    /// Writing data from UI
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">hex value of error</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Toggles from the stored value and ignores the checked state passed in value.
      uint target = UInt32.Parse((string)parameter, System.Globalization.NumberStyles.HexNumber);

      if (!list.ContainsKey("diag_option"))
        return list;

      EddlVariableViewModelBase option = list["diag_option"];
      UInt32 val = option.DisplayValueEnum;

      //check if notification exist in diag_option, remove/add
      if ((val & target) != 0)
        val -= target;
      else
        val += target;

      // The value is checked before it is stored, the same order ConvertBack uses in
      // TORSADEXDataConverter.
      option.CheckValidation(val);
      option.DisplayValueEnum = val;
      return list;
    }
  }
}
