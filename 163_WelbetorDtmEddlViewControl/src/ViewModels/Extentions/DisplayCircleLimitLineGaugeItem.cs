/*
 * Represents one limit line on a circular gauge. It owns a single CircleLimitLinePointer, which is
 * created by the first GetGaugePointer call and reused afterward; Refresh copies ItemValue into
 * that pointer once it exists.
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
  public class DisplayCircleLimitLineGaugeItem : DisplayGaugeItem
  {
    public DisplayCircleLimitLineGaugeItem(DisplayGaugeLimitTypes limitTypes)
    {
      gaugeLimitType = limitTypes;
    }
    DisplayGaugeLimitTypes gaugeLimitType;
    /// <summary>
    /// Stays null until GetGaugePointer is called, so a Refresh before then updates nothing.
    /// </summary>
    CircleLimitLinePointer pointer;
    public override void Refresh()
    {
      base.Refresh();
      if(pointer != null)
        pointer.CurrentValue = ItemValue;
    }

    /// <summary>
    /// Each call re-applies the format, label, brushes and sizes from the item's current state and
    /// the given size. The pointer spans the full radius and its limit mark is one third of it; for
    /// a radius of 90 that gives 90 and 30. Any limit type other than the four named ones maps to
    /// Unknown.
    /// </summary>
    public CircleLimitLinePointer GetGaugePointer(EddlSize size)
    {
      if(pointer == null)
        pointer = new CircleLimitLinePointer();

      pointer.ValueFormat = ValueFormat;
      pointer.Label = Label;
      pointer.PointerFillColor = DisplayLimitLineBrush.CreateLimitFillBrush(gaugeLimitType);
      pointer.PointerStrokeColor = DisplayLimitLineBrush.CreateLimitStrokeBrush(gaugeLimitType);
      pointer.PointerStrokeThickness = 1;
      pointer.PointerLength = GaugeDisplaySize.GetRadius(size) * 1;
      pointer.LimitPointLength = GaugeDisplaySize.GetRadius(size) / 3;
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


    private Style CreatePointControlStyle()
    {
      return null;
    }

  }
}
