using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using System;
using System.Windows.Controls;
using System.Windows;
namespace Welbetor.Dtm.QualeNor.TORSADEX
{
  /// <summary>
  /// TORSADEX Data converter
  /// This converter convert the UI element value to the corresponding variable style (UInt32/Int32/String).
  /// </summary>
  public class TORSADEXDataDpAvgConverter : IValueConverter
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
      // A dictionary that is null or of another type makes ContainsKey throw here.
      list = value as Dictionary<string, EddlVariableViewModelBase>;

      if (!list.ContainsKey(parameter.ToString()))
        return "";
      EddlVariableViewModelBase model = list[parameter.ToString()];

      if (!list.ContainsKey("pressure_upper_range_limit"))
        return "";
      EddlVariableViewModelBase temp = list["pressure_upper_range_limit"];
      string val = "";

      try
      {
        // Example: 0.5 times 200 gives "1.000E+002". Parsing and formatting use the current
        // culture, not the culture argument.
        val = (float.Parse(model.DisplayValue) * float.Parse(temp.DisplayValue)).ToString("E3");
      }
      catch (System.Exception)
      {
      }
      

      return val;
      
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

      // Edits are not written back; the stored dictionary is returned unchanged.
      return list;
    }
  }
}
