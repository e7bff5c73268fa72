using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using System;
using System.Windows.Controls;
using System.Windows;
namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// Shows and edits one device variable, picked by the binding parameter, out of the bound
  /// dictionary of variable view models.
  /// </summary>
  public class TORSADEXDataConverter : IValueConverter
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
    /// <summary>
    /// TextBox Converter
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">Variable name</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Convert stores the bound dictionary so ConvertBack can write into it; ConvertBack relies
      // on Convert having run first.
      list = value as Dictionary<string, EddlVariableViewModelBase>;
      if (!list.ContainsKey(parameter.ToString()))
        return "";
      EddlVariableViewModelBase model = list[parameter.ToString()];


      // Type codes 6 and 7 go through the numeric DisplayValueEnum; every other type shows the
      // text DisplayValue.
      if (model.Type_size.type == 6 || model.Type_size.type == 7)
        return model.DisplayValueEnum;
      else
        return model.DisplayValue;
    }
    /// <summary>
    /// TextBox Convert back
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">Variable name</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!list.ContainsKey(parameter.ToString()))
        return list;
      EddlVariableViewModelBase model = list[parameter.ToString()];


      // Must match the type test in Convert, or an edited value is written to a different property
      // from the one shown.
      if (model.Type_size.type == 6 || model.Type_size.type == 7)
      {
        // UInt32.Parse throws on empty, negative or non-numeric text, so nothing is validated or
        // stored for such input.
        model.CheckValidation(UInt32.Parse(value.ToString()));
        model.DisplayValueEnum = UInt32.Parse(value.ToString());
      }
      else
      {
        model.CheckValidation(value.ToString());
        model.DisplayValue = value.ToString();
      }

      // The same dictionary object is returned, so the binding source gets the edited model back
      // in place.
      list[parameter.ToString()] = model;
      return list;
    }
  }
}
