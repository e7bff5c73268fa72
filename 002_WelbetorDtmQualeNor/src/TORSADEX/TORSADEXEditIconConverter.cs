/*
 * Three one-way value converters share one pattern: the bound value is a dictionary of variable
 * view models keyed by variable name, the converter parameter names one variable, and Convert
 * returns one property of that variable. The first returns its edit icon, the second its edit icon
 * visibility, the third its error message for a tooltip. A name missing from the dictionary gives
 * null, or Visibility.Hidden for the visibility converter. Each ConvertBack returns null, so
 * nothing is written back to the variables.
 */
using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using System;
using System.Windows.Controls;
using System.Windows;
namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  public class TORSADEXEditIconConverter : IValueConverter
  {
    /// <summary>
    /// Dictionary : Unit variable viewmodel
    /// </summary>
    private Dictionary<string, EddlVariableViewModelBase> list;
    /// <summary>
    /// All id must be set for convert/convertback process
    /// </summary>
    public Dictionary<string, EddlVariableViewModelBase> List
    {
      get { return list; }
      set { list = value; }
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Each call stores the dictionary it receives in list, replacing any dictionary assigned
      // through List before it.
      list = value as Dictionary<string, EddlVariableViewModelBase>;
      // The key is parameter.ToString(), so a parameter "diag_err" selects only the entry stored
      // under exactly that name.
      if (!list.ContainsKey(parameter.ToString()))
        return null;
      EddlVariableViewModelBase model = list[parameter.ToString()];
      return model.EditIcon;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;

    }
  }
  public class TORSADEXEditIconVisibilityConverter : IValueConverter
  {
    /// <summary>
    /// Dictionary : Unit variable viewmodel
    /// </summary>
    private Dictionary<string, EddlVariableViewModelBase> list;
    /// <summary>
    /// All id must be set for convert/convertback process
    /// </summary>
    public Dictionary<string, EddlVariableViewModelBase> List
    {
      get { return list; }
      set { list = value; }
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      list = value as Dictionary<string, EddlVariableViewModelBase>;
      // Hidden rather than Collapsed keeps the icon's layout space when the variable is absent.
      if (!list.ContainsKey(parameter.ToString()))
        return Visibility.Hidden;
      EddlVariableViewModelBase model = list[parameter.ToString()];
      return model.EditIconVisibility;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;

    }
  }
  public class TORSADEXEditIconToolTipConverter : IValueConverter
  {
    /// <summary>
    /// Dictionary : Unit variable viewmodel
    /// </summary>
    private Dictionary<string, EddlVariableViewModelBase> list;
    /// <summary>
    /// All id must be set for convert/convertback process
    /// </summary>
    public Dictionary<string, EddlVariableViewModelBase> List
    {
      get { return list; }
      set { list = value; }
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      list = value as Dictionary<string, EddlVariableViewModelBase>;
      if (!list.ContainsKey(parameter.ToString()))
        return null;
      EddlVariableViewModelBase model = list[parameter.ToString()];
      // The tooltip shows whatever ErrorMessage holds when the binding updates.
      return model.ErrorMessage;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
