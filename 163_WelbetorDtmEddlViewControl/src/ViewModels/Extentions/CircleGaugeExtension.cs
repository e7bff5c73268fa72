/*
 * Holds the view models for a circular gauge. Each item creates one CircleGaugePointer on first
 * request and copies its format, label and line color onto it. It also sets the pointer length
 * from the gauge radius for the requested size. Refresh then pushes the current value into that
 * same pointer, but only after GetGaugePointer has created it.
 */
using System.Windows;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.DashBoard;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class DisplayCircleGauge : DisplayGauge
    {
    }

    public class DisplayCircleGaugeItem : DisplayGaugeItem
    {
        CircleGaugePointer pointer;
        
        public override void Refresh()
        {
            base.Refresh();
            if (pointer != null)
            {
                pointer.CurrentValue = this.ItemValue;
            }
        }
        
        public CircleGaugePointer GetGaugePointer(EddlSize size)
        {
            if (pointer == null)
            {
                pointer = new CircleGaugePointer();
            }
            // These settings are copied again on every call, so asking for the pointer again picks
            // up changes to the item.
            pointer.ValueFormat = this.ValueFormat;
            pointer.Label = this.Label;
            pointer.PointerFillColor = new SolidColorBrush(this.LineColor);
            pointer.PointerStrokeColor = new SolidColorBrush(this.LineColor);
            pointer.PointerStrokeThickness = 1;
            // The pointer length is 80% of the radius for the size. For example, MEDIUM has radius
            // 90, which gives a length of 72.
            pointer.PointerLength = GaugeDisplaySize.GetRadius(size) * 0.8f;
            
            return pointer;
        }
    }
}
