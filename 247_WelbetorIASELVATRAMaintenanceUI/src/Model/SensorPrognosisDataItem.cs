/*
 * Groups two unsigned display values, a logged value and a prognosis value, as one bindable row.
 * Both items are created with the row, and the getters always return those same instances, so
 * bindings update them in place.
 */
using System;
using System.Windows.Controls.DataVisualization.Charting;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SensorPrognosisDataItem : ObservableObject
    {
        private DisplayValueItem<UInt32> loggindData = new DisplayValueItem<uint>();
        public DisplayValueItem<UInt32> LoggindData
        {
            get
            {
                return this.loggindData;
            }
        }

        private DisplayValueItem<UInt32> prognosisData = new DisplayValueItem<uint>();
        public DisplayValueItem<UInt32> PrognosisData
        {
            get
            {
                return this.prognosisData;
            }
        }
    }
}
