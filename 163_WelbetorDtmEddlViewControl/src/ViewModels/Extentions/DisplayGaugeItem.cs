/*
 * Base gauge item holding a label, colour, value and format. Refresh is empty here; subclasses
 * override it to push ItemValue into their pointers.
 */
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.Common;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class DisplayGaugeItem:ObservableObject
  {
    public string Label { get; set; }
    public Color LineColor { get; set; }
    public double ItemValue { get; set; }
    public virtual bool SetShowLabel
    {
      get ;
      set ;
    }

    public virtual void Refresh()
    {
    }
    public virtual VariableValueFormat ValueFormat
    {
      get;
      set;
    }
  }
}
