/*
 * Holds the fixed texts, chart range and variable-name tables for a loop test that outputs a fixed
 * current for loop checks. The constructor sets the range and texts, creates four dictionaries and
 * then fills them; the four numeric value properties start at zero and are only stored and
 * returned, with no range check or change notification.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor._37540c
{
  public class LoopTestDataModel
  {
    #region Generated code to support bindings

    private double minAxis;
    private double maxAxis;
    private string title;
    private ImageSource deviceImage;
    private string processVariableLabel;
    private double primaryValue; // PV
    private double primaryValueUnit; // PV Unit
    private double analogOutputValue; // Analog Output (Limited)
    private double analogOutputValueUnit; // Analog Output Unit (%)

    private Dictionary<string, string> preReadVariable;
    private Dictionary<string, string> dictPVValue;
    private Dictionary<string, string> dictPVPercent;
    private Dictionary<string, string> dictAOValue;

    public LoopTestDataModel()
    {
      // Initial values
      this.minAxis = -1.25;
      // The axis limits equal the percentages in the title. On a 4 to 20 mA span of 16 mA, -1.25%
      // gives 4 + 16 × -0.0125 = 3.8 mA, and 110% gives 4 + 16 × 1.1 = 21.6 mA, the current limits
      // the title states.
      this.maxAxis = 110;
      this.title = "This feature can be used to output a fixed current from 3.8mA(-1.25%) to 21.6mA(110%)for loop checks.";
      this.processVariableLabel = "Primary Variable (PV)";

      // The dictionaries must exist before CreateVariableList runs, since it only calls Add on
      // them.
      dictPVValue = new Dictionary<string, string>();
      dictPVPercent = new Dictionary<string, string>();
      dictAOValue = new Dictionary<string, string>();
      preReadVariable = new Dictionary<string, string>();

      CreateVariableList();
    }

    public double MinAxis
    {
      get { return this.minAxis; }
      private set { this.minAxis = value; }
    }

    public double MaxAxis
    {
      get { return this.maxAxis; }
      private set { this.maxAxis = value; }
    }

    public string Title
    {
      get { return this.title; }
      private set { this.title = value; }
    }

    public ImageSource DeviceImage
    {
      get { return deviceImage; }
      set { deviceImage = value; }
    }

    /// <summary>
    /// Read-only: the label is set once by the constructor.
    /// </summary>
    public string ProcessVariableLabel
    {
      get { return this.processVariableLabel; }
    }

    public double PrimaryValue
    {
      get
      {
        return this.primaryValue;
      }
      set
      {
        this.primaryValue = value;
      }
    }

    public double PrimaryValueUnit
    {
      get
      {
        return this.primaryValueUnit;
      }
      set
      {
        this.primaryValueUnit = value;
      }
    }

    public double AnalogOutputValue
    {
      get
      {
        return this.analogOutputValue;
      }
      set
      {
        this.analogOutputValue = value;
      }
    }

    public double AnalogOutputValueUnit
    {
      get
      {
        return this.analogOutputValueUnit;
      }
      set
      {
        this.analogOutputValueUnit = value;
      }
    }

    /// <summary>
    /// Each dictionary property returns the live instance and its setter replaces it outright, with
    /// no null check.
    /// </summary>
    public Dictionary<string, string> PreReadVariable
    {
      get
      {
        return preReadVariable;
      }
      set
      {
        this.preReadVariable = value;
      }
    }

    public Dictionary<string, string> DictPVValue
    {
      get
      {
        return dictPVValue;
      }
      set
      {
        this.dictPVValue = value;
      }
    }

    public Dictionary<string, string> DictPVPercent
    {
      get
      {
        return dictPVPercent;
      }
      set
      {
        this.dictPVPercent = value;
      }
    }

    public Dictionary<string, string> DictAOValue
    {
      get
      {
        return dictAOValue;
      }
      set
      {
        this.dictAOValue = value;
      }
    }

    /// <summary>
    /// DictPVValue maps short names to value variable names, for example pressure to
    /// pressure_value. In preReadVariable only variable_code maps to a different name,
    /// primary_variable_code; the other five map to themselves.
    /// </summary>
    private void CreateVariableList()
    {
      // Initial values
      this.dictPVValue.Add("flow", "flow_value");
      this.dictPVValue.Add("pressure", "pressure_value");
      this.dictPVValue.Add("static_pressure", "static_pressure_value");
      this.dictPVValue.Add("et", "et_value");
      this.dictPVValue.Add("total_flow", "total_flow_value");

      this.dictPVPercent.Add("pressure_percent_range", "pressure_percent_range");

      this.dictAOValue.Add("analog_output_value", "analog_output_value");

      this.preReadVariable.Add("flow_units", "flow_units");
      this.preReadVariable.Add("pressure_units", "pressure_units");
      this.preReadVariable.Add("static_pressure_units", "static_pressure_units");
      this.preReadVariable.Add("et_units", "et_units");
      this.preReadVariable.Add("total_flow_units", "total_flow_units");
      this.preReadVariable.Add("variable_code", "primary_variable_code");
    }

    #endregion
  }
}
