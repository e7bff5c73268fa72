/*
 * Holds the view models for a horizontal bar gauge. Each item owns at most one
 * HorizontalBarGaugePointer, created on first request and updated with the item value on refresh.
 * Each time GaugePointers is read, the source gathers those pointers into one observable
 * collection. The source's Refresh only acts once a control is attached through GaugeBehavior. It
 * then queues work on that control's dispatcher, which recalculates the range when auto-range is
 * on and then runs the base refresh.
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
    public class DisplayHorizontalGauge : DisplayGauge
    {
    }

    public class DisplayHorizontalGaugeItem : DisplayGaugeItem
    {       
        /// <summary>
        /// Created lazily by GetGaugePointer and reused afterwards, so every call returns the same
        /// instance.
        /// </summary>
        HorizontalBarGaugePointer pointer;
        
        public override void Refresh()
        {
            base.Refresh();
            if (pointer != null)
            {
                // Does nothing until GetGaugePointer has created the pointer, so a refresh before
                // that leaves no value anywhere except ItemValue.
                pointer.CurrentValue = this.ItemValue;
            }
        }
        
        public HorizontalBarGaugePointer GetGaugePointer()
        {
            if (pointer == null)
            {
                pointer = new HorizontalBarGaugePointer();
            }
            // Format, label and color are copied again on every call, so each read of
            // GaugePointers passes on changed item settings.
            pointer.ValueFormat = this.ValueFormat;
            pointer.Label = this.Label;
            pointer.PointerBackground = new SolidColorBrush(this.LineColor);
            return pointer;
        }
    }
    
    public class DisplayHorizontalGaugeSource : DisplayGaugeSource
    {
        ObservableCollection<HorizontalBarGaugePointer> gaugePointers;
        AttachedBehavior<Control> gaugeBehavior;

        #region Public function implementation
        
        /// <summary>
        /// Every read walks GaugeItems and appends each horizontal item's pointer that is not
        /// already present. Items of other types are skipped, and this getter never removes a
        /// pointer.
        /// </summary>
        public virtual ObservableCollection<HorizontalBarGaugePointer> GaugePointers
        {
            get
            {
                if (gaugePointers == null)
                {
                    gaugePointers = new ObservableCollection<HorizontalBarGaugePointer>();
                }
                if (this.GaugeItems != null && this.GaugeItems.Count > 0)
                {
                    foreach (DisplayGaugeItem item in this.GaugeItems)
                    {
                        DisplayHorizontalGaugeItem displayBarItem = item as DisplayHorizontalGaugeItem;
                        if (displayBarItem != null)
                        {
                            HorizontalBarGaugePointer pointer = displayBarItem.GetGaugePointer();
                            if (pointer != null)
                            {
                                // Each item returns its single cached pointer, so this check stops
                                // repeated reads from adding the same pointer twice.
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
        /// With auto-range on, the bounds come from the item values. Otherwise MinValue and
        /// MaxValue keep whatever was set before.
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
            // If no control with a dispatcher is attached, Refresh does nothing at all, and that
            // includes the base refresh.
            if (this.gaugeBehavior != null &&  this.gaugeBehavior.AttachedObject != null && this.gaugeBehavior.AttachedObject.Dispatcher != null)
            {
                // BeginInvoke returns at once. The range update and the base refresh run later on
                // the control's thread, with the range set first so the base refresh sees the new
                // bounds.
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
