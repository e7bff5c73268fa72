/*
 * Holds per-item results of analog output, analog input and status output checks, one object per
 * named item. Each class keeps its values in private fields behind plain get/set properties, so
 * [Serializable] stores those fields, and no property computes or checks anything. The classes
 * differ in which values may be missing: analog output allows a missing measured value, analog
 * input allows a missing setting value, and status output uses enums throughout.
 */
using System;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    [Serializable]
    public class AnalogOutputItemResult
    {
        /// <summary>
        /// Records which meter type read this output; starts at EnumAnalogOutputType.NAN, its zero
        /// value.
        /// </summary>
        private EnumAnalogOutputType selectedType;
        private string name;
        /// <summary>
        /// The setting is an integer, while the expected, measured and error values are doubles.
        /// </summary>
        private int settingValue;
        private double expectValue;
        /// <summary>
        /// Nullable, so an item not yet measured can be told apart from a reading of 0.
        /// </summary>
        private double? measuredValue;
        /// <summary>
        /// Stored as given. Nothing here derives it from expectValue and measuredValue, so changing
        /// MeasuredValue leaves ErrorValue unchanged.
        /// </summary>
        private double errorValue;
        private double? previousValue;
        private VerificationResults result;
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        private DateTime lastTime;

        public EnumAnalogOutputType SelectedType
        {
            get { return this.selectedType; }
            set { this.selectedType = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int SettingValue
        {
            get { return settingValue; }
            set { settingValue = value; }
        }

        public double ExpectValue
        {
            get { return expectValue; }
            set { expectValue = value; }
        }

        public double? MeasuredValue
        {
            get { return measuredValue; }
            set { measuredValue = value; }
        }

        public double ErrorValue
        {
            get { return errorValue; }
            set { errorValue = value; }
        }

        public double? PreviousValue
        {
            get { return previousValue; }
            set { previousValue = value; }
        }

        public VerificationResults Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        public DateTime LastTime
        {
            get { return this.lastTime; }
            set { this.lastTime = value; }
        }
    }

    [Serializable]
    public class AnalogInputItemResult
    {
        private string name;
        /// <summary>
        /// Here the setting, not the measurement, is nullable, so a measured value of 0 cannot be
        /// told apart from one never set.
        /// </summary>
        private double? settingValue;
        private double measuredValue;
        private double errorValue;
        private double? previousValue;
        private VerificationResults result;
        private DateTime lastTime;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public double? SettingValue
        {
            get { return this.settingValue; }
            set { this.settingValue = value; }
        }

        public double MeasuredValue
        {
            get { return this.measuredValue; }
            set { this.measuredValue = value; }
        }

        public double ErrorValue
        {
            get { return this.errorValue; }
            set { this.errorValue = value; }
        }

        public double? PreviousValue
        {
            get { return this.previousValue; }
            set { this.previousValue = value; }
        }

        public VerificationResults Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        public DateTime LastTime
        {
            get { return this.lastTime; }
            set { this.lastTime = value; }
        }
    }

    [Serializable]
    public class StatusOutputItemResult
    {
        private string name;
        private EnumStatusOutputSettingType settingValue;
        private EnumStatusOutputMeasureType measuredValue;
        /// <summary>
        /// Not nullable, so with no previous reading it holds the enum's value 0.
        /// </summary>
        private EnumStatusOutputMeasureType previousValue;
        private VerificationResults result;
        private DateTime lastTime;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public EnumStatusOutputSettingType SettingValue
        {
            get { return settingValue; }
            set { settingValue = value; }
        }

        public EnumStatusOutputMeasureType MeasuredValue
        {
            get { return measuredValue; }
            set { measuredValue = value; }
        }

        public EnumStatusOutputMeasureType PreviousValue
        {
            get { return previousValue; }
            set { previousValue = value; }
        }
        public VerificationResults Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        public DateTime LastTime
        {
            get { return this.lastTime; }
            set { this.lastTime = value; }
        }
    }
}
