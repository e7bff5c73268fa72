/*
 * Legend entry for one gauge item, with change notifications for its visibility and text.
 */
using Welbetor.Dtm.EddlViewControl.Common;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class DisplayGaugeLegend:ObservableObject
  {
    public DisplayGaugeItem DisplayItem { get; set; }
    bool showLegend = true;
    public bool ShowLegend
    {
      get
      {
        return showLegend;
      }
      set
      {
        showLegend = value;
        RaisePropertyChanged("ShowLegend");
      }
    }
    string legend;
    public string Legend
    {
      // Blank or whitespace-only legend text falls back to the item's Label, and then to an empty
      // string. A change to the item's Label raises no Legend notification here.
      get
      {
        if(string.IsNullOrWhiteSpace(legend))
        {
          if(DisplayItem != null)
            return DisplayItem.Label;
          else
            return string.Empty;
        }
        else
          return legend;
      }
      set
      {
        legend = value;
        RaisePropertyChanged("Legend");
      }
    }
  }
}
