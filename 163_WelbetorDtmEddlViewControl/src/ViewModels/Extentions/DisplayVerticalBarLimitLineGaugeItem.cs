/*
 * Vertical-bar counterpart of the circular limit-line item. It owns one BarLimitLinePointer,
 * created on demand and reused. It also tracks label visibility in showLabel and copies it into
 * the pointer from the setter, GetGaugePointer and Refresh.
 */
using System.Windows;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.EddlViewControl.DashBoard;
using System.Windows.Markup;
using System.Collections.Concurrent;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Welbetor.Dtm.EddlViewControl.Common;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class DisplayVerticalBarLimitLineGaugeItem : DisplayGaugeItem
  {
    BarLimitLinePointer pointer;
    DisplayGaugeLimitTypes gaugeLimitType;
    
    public DisplayVerticalBarLimitLineGaugeItem(DisplayGaugeLimitTypes limitTypes)
    {
      gaugeLimitType = limitTypes;
    }
    /// <summary>
    /// A NaN ItemValue is skipped, so the pointer keeps its previous value and label setting.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();
      if(pointer != null && !double.IsNaN(ItemValue))
      {
        pointer.ShowLabel = showLabel;
        pointer.CurrentValue = ItemValue;
      }
    }

    bool showLabel = true;
    /// <summary>
    /// If no pointer exists yet, the value is only stored and takes effect when GetGaugePointer
    /// creates the pointer.
    /// </summary>
    public override bool SetShowLabel
    {
      get
      {
        return showLabel;
      }
      set
      {
        showLabel = value;
        if(pointer != null)
        {
          pointer.ShowLabel = value;
        }
      }
    }
    /// <summary>
    /// Unlike the circular version, this takes no size and sets no lengths. It re-applies format,
    /// label, brushes and label visibility on every call and maps the limit type, with unlisted
    /// types becoming Unknown.
    /// </summary>
    public BarLimitLinePointer GetGaugePointer()
    {
      if(pointer == null)
        pointer = new BarLimitLinePointer();

      pointer.ValueFormat = ValueFormat;
      pointer.Label = Label;
      pointer.PointerFillColor = DisplayLimitLineBrush.CreateLimitFillBrush(gaugeLimitType);
      pointer.PointerStrokeColor = DisplayLimitLineBrush.CreateLimitStrokeBrush(gaugeLimitType);
      pointer.PointerStrokeThickness = 1;
      pointer.ShowLabel = showLabel;
      if(gaugeLimitType == DisplayGaugeLimitTypes.HighLimit)
        pointer.LimitLineType = LimitLineTypes.HighLimit;
      else if(gaugeLimitType == DisplayGaugeLimitTypes.LowLimit)
        pointer.LimitLineType = LimitLineTypes.LowLimit;
      else if(gaugeLimitType == DisplayGaugeLimitTypes.HighHighLimit)
        pointer.LimitLineType = LimitLineTypes.HighHighLimit;
      else if(gaugeLimitType == DisplayGaugeLimitTypes.LowLowLimit)
        pointer.LimitLineType = LimitLineTypes.LowLowLimit;
      else
        pointer.LimitLineType = LimitLineTypes.Unknown;

      return pointer;
    }


  }
}
