/*
 * Holds one user-entered viscosity and temperature pair and converts the temperature between the
 * unit the user picked and degrees Celsius. TemperatureValue is the number in the selected unit.
 * Every set of it stores the Celsius equivalent in degTemperatureValue, which the view model reads
 * for validation and calculation. Changing TemperatureUnit re-expresses the stored Celsius value
 * in the new unit, so the physical temperature stays the same. Setters raise PropertyChanged so
 * bound views refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.Model
{
    public class ViscosityTemperature : INotifyPropertyChanged
    {
        private string label;
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
                OnPropertyChanged("Label");
            }
        }

        private string temperatureLabel;
        public string TemperatureLabel
        {
            get
            {
                return temperatureLabel;
            }
            set
            {
                temperatureLabel = value;
                OnPropertyChanged("TemperatureLabel");
            }
        }

        private float? viscosityValue;
        public float? ViscosityValue
        {
            get
            {
                return viscosityValue;
            }
            set
            {
                viscosityValue = value;
                OnPropertyChanged("ViscosityValue");
                // The value has already been stored and announced when this throws, so a value at
                // or below zero remains in the property; null passes because the comparison is
                // false.
                if (viscosityValue <= 0) throw new Exception("The value should be larger than 0.");
            }
        }

        private decimal? temperatureValue;
        public decimal? TemperatureValue
        {
            get
            {
                return temperatureValue;
            }
            set
            {
                temperatureValue = value;
                OnPropertyChanged("TemperatureValue");
                // Converts to Celsius using the current unit, e.g. 212 ℉ gives 100 ℃; a null input
                // or an unknown unit yields null, and the range check below then does not throw.
                degTemperatureValue = SetTemperatureValue(value);
                // The allowed range is −70 to 370 ℃, and the message shows it in the current unit,
                // e.g. −94 to 698 in ℉ or 203.15 to 643.15 in K.
                if (degTemperatureValue < -70 || degTemperatureValue > 370) throw new Exception("The value should be between " + GetTemperatureValue(-70).Value + TemperatureUnit + " and " + GetTemperatureValue(370).Value + TemperatureUnit);
            }
        }

        private string viscosityUnit = "cSt";
        public string ViscosityUnit
        {
            get
            {
                return viscosityUnit;
            }
            set
            {
                viscosityUnit = value;
                OnPropertyChanged("ViscosityUnit");
            }
        }

        /// <summary>
        /// Celsius equivalent of TemperatureValue, kept in step by the TemperatureValue setter.
        /// </summary>
        public decimal? degTemperatureValue;
        private string temperatureUnit = "℃";// Populated default unit
        public string TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                // The unit must be stored first because GetTemperatureValue reads it. Re-setting
                // TemperatureValue then round-trips the value, e.g. 100 ℃ switched to K becomes
                // 373.15, which converts back to 100.
                temperatureUnit = value;
                OnPropertyChanged("TemperatureUnit");
                OnPropertyChanged("TemperatureValue");
                if (degTemperatureValue.HasValue)
                {
                    TemperatureValue = GetTemperatureValue(degTemperatureValue.Value);
                }
            }
        }

        private List<string> temperatureUnitList = new List<string> { "℃", "℉", "°R", "K" };// Populated temperature Units List
        public List<string> TemperatureUnitList
        {
            get
            {
                return temperatureUnitList;
            }
            protected set
            {
                temperatureUnitList = value;
                OnPropertyChanged("TemperatureUnitList");
            }
        }

        /// <summary>
        /// Converts Celsius to the current unit: ℉ = C·9/5 + 32, °R = (C + 273.15)·9/5, K = C +
        /// 273.15; e.g. 0 ℃ is 491.67 °R. Any other unit string gives null.
        /// </summary>
        private decimal? GetTemperatureValue(decimal tempValueOnDegC)
        {
            switch (temperatureUnit)
            {
                case "℃":
                    return tempValueOnDegC;
                case "℉":
                    return tempValueOnDegC * 9m / 5 + 32m;
                case "°R":
                    return (tempValueOnDegC + 273.15m) * 9m / 5;
                case "K":
                    return tempValueOnDegC + 273.15m;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Inverse of GetTemperatureValue, converting from the current unit back to Celsius; a null
        /// input or an unknown unit returns null.
        /// </summary>
        private decimal? SetTemperatureValue(decimal? value)
        {
            if (value == null)
            {
                return null;
            }
            switch (temperatureUnit)
            {
                case "℃":
                    return value.Value;
                case "℉":
                    return (value.Value - 32m) * 5 / 9;
                case "°R":
                    return value.Value * 5 / 9 - 273.15m;
                case "K":
                    return value.Value - 273.15m;
                default:
                    return null;
            }
        }

        #region #INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
