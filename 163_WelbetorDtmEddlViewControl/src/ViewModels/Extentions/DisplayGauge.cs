/*
 * Abstract gauge that combines several DisplayGaugeSource objects: its maximum and minimum are the
 * largest and smallest of the per-source values, and refreshing it refreshes each source.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public abstract class DisplayGauge:DisplayEddlBase
  {
    static DisplayGauge()
    {
    }

    public ObservableCollection<DisplayGaugeSource> Sources { get; set; }

    /// <summary>
    /// NaN results from sources are skipped; if Sources is null or every source gives NaN, the
    /// result is NaN. For sources giving 100, NaN and 40, the result is 100. A source with no items
    /// still contributes 100 through DisplayGaugeSource's default.
    /// </summary>
    public virtual double GetMaxItemValue()
    {
      if(Sources != null)
      {
        List<double> itemValues = new List<double>();
        foreach(DisplayGaugeSource source in Sources)
        {
          double sourceMax = source.GetMaxItemValue();
          if(!double.IsNaN(sourceMax))
            itemValues.Add(sourceMax);
        }
        return itemValues.Count > 0 ? itemValues.Max() : double.NaN;
      }
      else
        return double.NaN;
    }


    /// <summary>
    /// Mirrors GetMaxItemValue with Min; a source with no items contributes 0.
    /// </summary>
    public virtual double GetMinItemValue()
    {
      if(Sources != null)
      {
        List<double> itemValues = new List<double>();
        foreach(DisplayGaugeSource source in Sources)
        {
          double sourceMax = source.GetMinItemValue();
          if(!double.IsNaN(sourceMax))
            itemValues.Add(sourceMax);
        }
        return itemValues.Count > 0 ? itemValues.Min() : double.NaN;
      }
      else
        return double.NaN;
    }

    /// <summary>
    /// Does the same work as OnRefresh, refreshing every source in order.
    /// </summary>
    protected virtual void OnRefreshCompleted(object e)
    {
      if(Sources != null)
      {
        foreach(DisplayGaugeSource source in Sources)
        {
          source.Refresh();
        }
      }
    }

    public override void OnRefresh()
    {
      if(Sources != null)
      {
        foreach(DisplayGaugeSource source in Sources)
        {
          source.Refresh();
        }
      }
    }


  }
}
