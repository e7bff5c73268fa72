/*
 * Holds the view models for a vertical bar gauge. Each bar item caches one BarGaugePointer and
 * keeps a show-label flag in step with it. The source accepts only bar items and limit-line items,
 * and it turns labels off while it holds a single item and on once it holds more. It exposes bar
 * pointers and limit-line pointers as two observable collections that are added to on each read,
 * with limit lines kept ordered by LimitLineType. Refresh queues work on the attached control's
 * dispatcher, which recalculates the auto range and then runs the base refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.DashBoard;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class DisplayVerticalBarGauge : DisplayGauge
    {
    }

    public class DisplayVerticalBarGaugeItem : DisplayGaugeItem
    {
        /// <summary>
        /// Starts as true. The source overwrites it through SetShowLabel every time an item is
        /// added.
        /// </summary>
        bool showLabel = true;
        
        BarGaugePointer pointer;
        
        public override void Refresh()
        {
            base.Refresh();
            if (pointer != null)
            {
                // The flag and value are pushed after the base refresh, but only once
                // GetGaugePointer has created the pointer.
                pointer.ShowLabel = showLabel;
                pointer.CurrentValue = this.ItemValue;
            }
        }
        
        public BarGaugePointer GetGaugePointer()
        {
            if (pointer == null)
            {
                pointer = new BarGaugePointer();
            }
            pointer.ValueFormat = this.ValueFormat;
            pointer.Label = this.Label;
            pointer.PointerFillColor = new SolidColorBrush(this.LineColor);
            pointer.PointerStrokeColor = new SolidColorBrush(this.LineColor);
            pointer.PointerStrokeThickness = 1;
            // The pointer takes the flag when created. After that, the SetShowLabel setter keeps
            // it up to date.
            pointer.ShowLabel = showLabel;
            return pointer;
        }

        /// <summary>
        /// Setting the flag before a pointer exists only stores it, and GetGaugePointer applies it
        /// when the pointer is created.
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
                if (pointer != null)
                {
                    pointer.ShowLabel = value;
                }
            }
        }
    }
    
    public class DisplayVerticalBarGaugeSource : DisplayGaugeSource
    {
        ObservableCollection<BarGaugePointer> gaugePointers;
        ObservableCollection<BarLimitLinePointer> limitLinesPointers;
        AttachedBehavior<Control> gaugeBehavior;
        #region Public function implementation
        
        public override void AddGaugeItem(DisplayGaugeItem item)
        {
            // Items of any other type are ignored without error and never reach GaugeItems.
            if (item is DisplayVerticalBarGaugeItem || item is DisplayVerticalBarLimitLineGaugeItem)
            {
                base.AddGaugeItem(item);
                // A single item gives false, so a lone bar shows no label. Adding a second item
                // sets true on both. The flag is recomputed and written to every held item on each
                // add.
                bool isShowLabel = this.GaugeItems.Count == 1 ? false : true;
                foreach (DisplayGaugeItem displaedItem in this.gaugeItems)
                {
                    displaedItem.SetShowLabel = isShowLabel;
                }
            }
        }

        public virtual ObservableCollection<BarGaugePointer> GaugePointers
        {
            get
            {
                if (gaugePointers == null)
                {
                    gaugePointers = new ObservableCollection<BarGaugePointer>();
                }
                if (this.GaugeItems != null && this.GaugeItems.Count > 0)
                {
                    foreach (DisplayGaugeItem item in this.GaugeItems)
                    {
                        // Limit-line items fail this cast and are skipped here; LimitLinesPointers
                        // picks them up instead.
                        DisplayVerticalBarGaugeItem displayBarItem = item as DisplayVerticalBarGaugeItem;
                        if (displayBarItem != null)
                        {
                            BarGaugePointer pointer = displayBarItem.GetGaugePointer();
                            if (pointer != null)
                            {
                                if (!gaugePointers.Contains(pointer))
                                {
                                    gaugePointers.Add(pointer);
                                }
                            }
                        }
                    }
                }
                
                return gaugePointers;
            }
        }

        /// <summary>
        /// Every read inserts each limit-line pointer not yet present so that the collection stays
        /// ordered by LimitLineType. A new pointer goes after existing pointers of the same or a
        /// lower type.
        /// </summary>
        public virtual ObservableCollection<BarLimitLinePointer> LimitLinesPointers
        {
            get
            {
                if (limitLinesPointers == null)
                {
                    limitLinesPointers = new ObservableCollection<BarLimitLinePointer>();
                }
                if (this.GaugeItems != null && this.GaugeItems.Count > 0)
                {
                    foreach (DisplayGaugeItem item in this.GaugeItems)
                    {
                        DisplayVerticalBarLimitLineGaugeItem displayBarItem = item as DisplayVerticalBarLimitLineGaugeItem;
                        if (displayBarItem != null)
                        {
                            BarLimitLinePointer pointer = displayBarItem.GetGaugePointer();
                            if (pointer != null)
                            {
                                if (!limitLinesPointers.Contains(pointer))
                                {
                                    // For example, with types ordered as A, B, B, C and A < B < C,
                                    // a new B gets index 2 and is inserted at 3, ahead of C. A
                                    // type lower than all existing ones gets -1 and goes first.
                                    int index = FindLastLimitPoint(limitLinesPointers, pointer.LimitLineType);
                                    // FindLastLimitPoint returns a value from -1 to Count-1, so
                                    // index + 1 falls in 0..Count, the range that Insert accepts.
                                    if ((index + 1) >= 0 && (index + 1) <= limitLinesPointers.Count)
                                    {
                                        limitLinesPointers.Insert(index + 1, pointer);
                                    }
                                }
                            }
                        }
                    }
                }
                
                return limitLinesPointers;
            }
        }
        
        /// <summary>
        /// Scans from the end toward the start and stops at the last pointer whose type is less
        /// than or equal to the given type. If none matches, the loop leaves the index at -1, and
        /// an empty list also returns -1.
        /// </summary>
        int FindLastLimitPoint(ObservableCollection<BarLimitLinePointer> limitLinesPointers, LimitLineTypes limitLineType)
        {
            if (limitLinesPointers.Count > 0)
            {
                int c = limitLinesPointers.Count;
                int index = c -1;
                for (; index >= 0; index --)
                {
                    if (limitLinesPointers[index].LimitLineType <= limitLineType)
                    {
                        break;
                    }
                }
                
                return index;
            }
            return -1;
        }
        
        

        /// <summary>
        /// Created once on first read and never replaced, so the view can attach its control to
        /// this instance. Refresh only runs once that control is present.
        /// </summary>
        public AttachedBehavior<Control> GaugeBehavior
        {
            get
            {
                if (gaugeBehavior == null)
                {
                    gaugeBehavior = new AttachedBehavior<Control>();
                }
                return gaugeBehavior;
            }
        }
        #endregion

        #region Private function implementation
        
        /// <summary>
        /// With auto-range on, the bounds are taken from the item values, and this happens before
        /// each base refresh.
        /// </summary>
        void CalculateRange()
        {
            if (this.IsAutoRange)
            {
                this.MaxValue = GetMaxItemValue();
                this.MinValue = GetMinItemValue();
            }
        }
        
        void UpdateGaugeControl()
        {
            this.CalculateRange();
        }
        
        #endregion
        
        #region Overide function from Parent
        public override void Refresh()
        {
            // Until a control with a dispatcher is attached, Refresh does nothing, so neither the
            // range update nor the base refresh runs.
            if (this.gaugeBehavior != null &&  this.gaugeBehavior.AttachedObject != null && this.gaugeBehavior.AttachedObject.Dispatcher != null)
            {
                // BeginInvoke returns at once. The work runs later on the control's dispatcher
                // thread, with the range updated before the base refresh.
                this.gaugeBehavior.AttachedObject.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.UpdateGaugeControl();
                    base.Refresh();
                }));
            }
        }
        #endregion
    }
}
