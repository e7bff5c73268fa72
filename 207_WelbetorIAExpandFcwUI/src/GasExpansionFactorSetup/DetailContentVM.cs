/*
 * Holds two coefficients, C1 and C2, as text the view edits, with double views of the same text,
 * and reports errors per field through IDataErrorInfo. The indexer passes each property name to
 * PerformValidation. That method returns a resource message looked up with the culture ID given to
 * the constructor, or an empty string when the field passes. IsValid hands the whole object to
 * DataErrorInfoValidationUtil.
 */
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw.Resource;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.ExpandFcw.UI.GasExpansionFactorSetup
{
  public class DetailContentVM : ViewModelBase, IDataErrorInfo
  {
    private string c1Value;

    private string c2Value;

    /// <summary>
    /// Culture ID passed to every ResourceUtil lookup for error text; only the constructor sets it.
    /// </summary>
    private int cultureID;

    public string Error { get; set; }

    [Validate("C1Value")]
    public string C1Value
    {
      get
      {
        return c1Value;
      }
      set
      {
        c1Value = value;
        OnPropertyChanged("C1Value");
      }

    }
    [Validate("C2Value")]
    public string C2Value
    {
      get
      {
        return c2Value;
      }
      set
      {
        c2Value = value;
        OnPropertyChanged("C2Value");
      }
    }

    public double C1
    {
      get
      {
        // Empty text and unparsable text both give 0.0, so this getter cannot tell a blank or bad
        // field from a real zero; for example "abc" fails TryParse, which leaves c1 at 0.0. It
        // parses with NumberStyles.Any, a wider style than the Float style PerformValidation
        // checks.
        if (string.IsNullOrEmpty(this.C1Value))
        {
          return 0.0;
        }
        double c1 = 0.0;
        double.TryParse(this.C1Value, NumberStyles.Any, CultureInfo.CurrentCulture, out c1);        
        return c1;
      }
      set
      {
        // Writes through C1Value, so the text and the number stay one value, formatted in the
        // current culture.
        this.C1Value = value.ToString(CultureInfo.CurrentCulture);
        OnPropertyChanged("C1Value");
      }
    }

    public double C2
    {
      get
      {
        if (string.IsNullOrEmpty(this.C2Value))
        {
          return 0.0;
        }
        double c2 = 0.0;
        double.TryParse(this.C2Value, NumberStyles.Any, CultureInfo.CurrentCulture, out c2);
        return c2;
      }
      set
      {
        this.C2Value = value.ToString(CultureInfo.CurrentCulture);
        OnPropertyChanged("C2Value");
      }
    }

    public DetailContentVM(int cultureId)
    {
      this.cultureID = cultureId;
    }

    public string this[string propertyName]
    {
      get
      {
        return PerformValidation(propertyName);
      }
    }

    /// <summary>
    /// C1Value and C2Value each get two checks: empty text gives the IsNull message, and text that
    /// float.TryParse rejects under the current culture gives the IsNotNumber message. For example
    /// "" yields C1IsNull and "abc" yields C1IsNotNumber. Any other property name falls to default
    /// and returns an empty string, which means no error.
    /// </summary>
    string PerformValidation(string propertyName)
    {
      string errorMessage = string.Empty;
      switch (propertyName)
      {
        case "C1Value":
          if (string.IsNullOrEmpty(this.C1Value))
          {
            errorMessage = ResourceUtil.GetResource(typeof(Errors), "C1IsNull", this.cultureID) as string;
          }
          else
          {
            float num;
            if (!float.TryParse(this.C1Value, NumberStyles.Float, CultureInfo.CurrentCulture, out num))
            {
              errorMessage = ResourceUtil.GetResource(typeof(Errors), "C1IsNotNumber", this.cultureID) as string;
            }
          }
          break;
        case "C2Value":
          if (string.IsNullOrEmpty(this.C2Value))
          {
            errorMessage = ResourceUtil.GetResource(typeof(Errors), "C2IsNull", this.cultureID) as string;
          }
          else
          {
            float num;
            if (!float.TryParse(this.C2Value, NumberStyles.Float, CultureInfo.CurrentCulture, out num))
            {
              errorMessage = ResourceUtil.GetResource(typeof(Errors), "C2IsNotNumber", this.cultureID) as string;
            }
          }
          break;
        default:
          break;
      }
      return errorMessage;
    }

    public bool IsValid
    {
      get
      {
        return DataErrorInfoValidationUtil.Validate(this).IsValid;
      }
    }
  }
}
