/*
 * Abstract gauge source that holds an ordered list of gauge items and a display size. It computes
 * value extremes over those items and passes refreshes on to them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public abstract class DisplayGaugeSource:EeddlSource
  {
    public EddlSize Width { get; set; }
    public EddlSize Height { get; set; }
    protected List<DisplayGaugeItem> gaugeItems = new List<DisplayGaugeItem>();
    public List<DisplayGaugeItem> GaugeItems
    {
      get
      {
        return gaugeItems;
      }
    }
    /// <summary>
    /// With no items it returns 100, and GetMinItemValue returns 0, giving a default range of 0 to
    /// 100.
    /// </summary>
    public virtual double GetMaxItemValue()
    {
      if(gaugeItems != null && gaugeItems.Count > 0)
      {
        List<double> values = gaugeItems.Select((item) => item.ItemValue).ToList();
        return values.Max();
      }
      else
        return 100;
    }

    public virtual double GetMinItemValue()
    {
      if(gaugeItems != null && gaugeItems.Count > 0)
      {
        List<double> values = gaugeItems.Select((item) => item.ItemValue).ToList();
        return values.Min();
      }
      else
        return 0;
    }

    public virtual void AddGaugeItem(DisplayGaugeItem item)
    {
      gaugeItems.Add(item);
    }


    /// <summary>
    /// The GaugePointers notification makes bound views re-read that property, which in the
    /// circular subclass adds pointers for any new items. Each item then pushes its own value.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();
      this.RaisePropertyChanged("GaugePointers");
      if(GaugeItems != null && GaugeItems.Count > 0)
      {
        foreach(DisplayGaugeItem item in GaugeItems)
          item.Refresh();
      }
    }
  }
}
