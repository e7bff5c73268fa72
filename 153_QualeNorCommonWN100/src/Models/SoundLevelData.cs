/*
 * View-model data for the sound level display, keeping three float levels and a timestamp and
 * exposing each level as one-decimal text for binding.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.Common.WN100.Models
{
    public class SoundLevelData : ObservableObject
    {
        private float laeqTDisplayValue;
        private float lceqTDisplayValue;
        private float lcpeakDisplayValue;
        private string timeStamp;

        public float LaeqTDisplayValue
        {
            get
            {
                return laeqTDisplayValue;
            }
            // Announces only LaeqTDisplayValueStr as changed, whose getter re-reads this field;
            // the same holds for the other two levels.
            set
            {
                laeqTDisplayValue = value;
                RaisePropertyChanged("LaeqTDisplayValueStr");
            }
        }

        public string LaeqTDisplayValueStr
        {
            get
            {
                // F1 rounds to one decimal in the current culture, so 65.47 shows as 65.5, or 65,5
                // under a comma-decimal culture.
                return LaeqTDisplayValue.ToString("F1");
            }
        }

        public float LceqTDisplayValue
        {
            get
            {
                return lceqTDisplayValue;
            }
            set
            {
                lceqTDisplayValue = value;
                RaisePropertyChanged("LceqTDisplayValueStr");
            }
        }

        public string LceqTDisplayValueStr
        {
            get
            {
                return LceqTDisplayValue.ToString("F1");
            }
        }

        public float LcpeakDisplayValue
        {
            get
            {
                return lcpeakDisplayValue;
            }
            set
            {
                lcpeakDisplayValue = value;
                RaisePropertyChanged("LcpeakDisplayValueStr");
            }
        }

        public string LcpeakDisplayValueStr
        {
            get
            {
                return LcpeakDisplayValue.ToString("F1");
            }
        }

        public string TimeStamp
        {
            get
            {
                return timeStamp;
            }
            // Raises no change notification, so a bound view sees a new value only when it
            // re-reads the property.
            set
            {
                timeStamp = value;
            }
        }
    }
}
