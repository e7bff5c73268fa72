namespace Welbetor.IA.VerificationTool.UI.Report.Model
{
    /// <summary>
    /// One row of an enhanced verification (output, input, transmitter or insulation check) in a
    /// printed report: the set value, the measured value and the error, as display strings. The row
    /// has no name; its place in the list tells which check it is.
    /// </summary>
    public class EnhancedVerificationItem
    {
        private string settingValue;

        private string measuredValue;

        private string errorValue;

        public string SettingValue
        {
            get { return this.settingValue; }
            set { this.settingValue = value; }
        }

        public string MeasuredValue
        {
            get { return this.measuredValue; }
            set { this.measuredValue = value; }
        }

        public string ErrorValue
        {
            get { return this.errorValue; }
            set { this.errorValue = value; }
        }
    }
}
