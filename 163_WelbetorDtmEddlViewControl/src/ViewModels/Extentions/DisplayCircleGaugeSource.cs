/*
 * Turns the source's gauge items into the pointer collections a circular gauge binds to, and
 * recomputes the range when refreshed. GaugePointers and LimitLinesPointers each create their
 * ObservableCollection on first read. On every read they walk GaugeItems and add pointers for the
 * matching item type that are not yet in the list. Limit-line pointers are inserted so the list
 * stays ordered by LimitLineType, using FindLastLimitPoint. Refresh does nothing until
 * GaugeBehavior has an attached control with a Dispatcher; after that, the range update and the
 * base refresh are queued on that dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
  public class DisplayCircleGaugeSource:DisplayGaugeSource
  {
    private ObservableCollection<CircleGaugePointer> gaugePointers;
    public virtual ObservableCollection<CircleGaugePointer> GaugePointers
    {
      get
      {
        if(gaugePointers == null)
          gaugePointers = new ObservableCollection<CircleGaugePointer>();

        if(GaugeItems != null && GaugeItems.Count > 0)
        {
          foreach(DisplayGaugeItem item in GaugeItems)
          {
            if(item != null && item is DisplayCircleGaugeItem)
            {
              CircleGaugePointer pointer = (item as DisplayCircleGaugeItem).GetGaugePointer(Width);
              // The Contains check means a pointer already in the list is not added again, so
              // repeated reads of this property do not duplicate an item whose GetGaugePointer
              // keeps returning the same instance.
              if(pointer != null && !gaugePointers.Contains(pointer))
                gaugePointers.Add(pointer);
            }
          }
        }


        return gaugePointers;
      }
    }

    private ObservableCollection<CircleLimitLinePointer> limitLinesPointers;
    public virtual ObservableCollection<CircleLimitLinePointer> LimitLinesPointers
    {
      get
      {
        if(limitLinesPointers == null)
          limitLinesPointers = new ObservableCollection<CircleLimitLinePointer>();

        if(GaugeItems != null && GaugeItems.Count > 0)
        {
          foreach(DisplayGaugeItem item in GaugeItems)
          {
            if(item != null && item is DisplayCircleLimitLineGaugeItem)
            {
              CircleLimitLinePointer pointer = (item as DisplayCircleLimitLineGaugeItem).GetGaugePointer(Width);
              if(pointer != null && !limitLinesPointers.Contains(pointer))
              {
                // Inserting after the last pointer whose type is less than or equal to the new one
                // keeps the list sorted by LimitLineType. If the new type is below all existing
                // ones, FindLastLimitPoint returns -1 and the pointer goes in at index 0.
                int insertPoint = FindLastLimitPoint(limitLinesPointers, pointer.LimitLineType);
                if(insertPoint + 1 >= 0 && insertPoint + 1 <= limitLinesPointers.Count)
                  limitLinesPointers.Insert(insertPoint + 1, pointer);
              }
            }
          }
        }
        return limitLinesPointers;
      }
    }

    /// <summary>
    /// Scans backward from the last pointer and returns the index of the last one whose
    /// LimitLineType is less than or equal to the given type, or -1 if the list is empty or no
    /// pointer qualifies. An equal type stops the scan, so pointers of the same type stay in the
    /// order they were added.
    /// </summary>
    private int FindLastLimitPoint(ObservableCollection<CircleLimitLinePointer> limitLinesPointers, LimitLineTypes limitLineType)
    {
      if(limitLinesPointers.Count > 0)
      {

        int lastIndex = limitLinesPointers.Count;
        int i = lastIndex - 1;
        for(; i >= 0; i--)
        {
          if(limitLinesPointers[i].LimitLineType <= limitLineType)
            break;
        }
        return i;
      }

      return -1;
    }

    private AttachedBehavior<Control> gaugeBehavior;
    /// <summary>
    /// Created on first read; Refresh relies on something else having set its AttachedObject.
    /// </summary>
    public AttachedBehavior<Control> GaugeBehavior
    {
      get
      {
        if(gaugeBehavior == null)
          gaugeBehavior = new AttachedBehavior<Control>();

        return gaugeBehavior;
      }
    }
    /// <summary>
    /// Only when IsAutoRange is set does this overwrite MaxValue and MinValue with the inherited
    /// item extremes; with no items these come out as 100 and 0.
    /// </summary>
    private void CalculateRange()
    {
      //Calculate the min and max that according to the gaugeitem.
      if(IsAutoRange)
      {
        //Max and Min
        MaxValue = GetMaxItemValue();
        MinValue = GetMinItemValue();
      }
    }
    private void UpdateGaugeControl()
    {
      CalculateRange();
    }
    /// <summary>
    /// Without an attached control that has a Dispatcher, nothing runs, not even base.Refresh, so
    /// items are not refreshed either. BeginInvoke returns at once, and the range is set before
    /// base.Refresh raises the pointer change and refreshes the items.
    /// </summary>
    public override void Refresh()
    {
      if(gaugeBehavior != null && gaugeBehavior.AttachedObject != null && gaugeBehavior.AttachedObject.Dispatcher != null)
      {
        gaugeBehavior.AttachedObject.Dispatcher.BeginInvoke(new Action(() =>
        {
          UpdateGaugeControl();
          base.Refresh();
        }));
      }
    }
  }
}
