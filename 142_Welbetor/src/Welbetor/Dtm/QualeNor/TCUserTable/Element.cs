/*
 * Holds one axis value of a table point with its limits, axis, formats and units. Only Current
 * raises PropertyChanged, so bindings to the other properties do not refresh when those are
 * reassigned. The two unit-conversion delegates are stored by this class but never invoked by it.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class Element : INotifyPropertyChanged
    {
        private Double current;
        private Double maxValue;
        private Double minValue;
        private AxisType axisType;
        private string displayFormat;
        private string displayUnit;
        private string communicationUnit;
        private string editFormat;

        public Double Current
        {
            get { return current; }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            set { current = value; OnPropertyChanged("Current"); }
        }

        public Double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public Double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public AxisType AxisType
        {
            get { return axisType; }
            set { this.axisType = value; }
        }

        public string DisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = value; }
        }

        public string DisplayUnit
        {
            get { return displayUnit; }
            set { displayUnit = value; }
        }

        public string CommunicationUnit
        {
            get { return communicationUnit; }
            set { communicationUnit = value; }
        }

        public string EditFormat
        {
            get { return editFormat; }
            set { editFormat = value; }
        }

        /// <summary>
        /// Each delegate takes a unit string and a value and returns a value; this class only holds
        /// them.
        /// </summary>
        public Func<string, Double, Double> ConvertByUnit { get; set; }
        public Func<string, Double, Double> ConvertBackByUnit { get; set; }

        public string DebugValue()
        {
            // Produces a single bracketed line of axis type, current, minimum, maximum and display
            // format for logging.
            return String.Format(
                "[Element][AxisType][{0}][Current][{1}][MinValue][{2}][MaxValue[{3}][DisplayFormat][{4}]",
                axisType, current, minValue, maxValue, displayFormat);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged( string propertyName )
        {
            // With no subscribers the event field is null, so this check prevents a
            // NullReferenceException.
            if ( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }

    }
}
