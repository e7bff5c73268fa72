using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    /// <summary>
    /// EnhancedVerificationResult model
    /// </summary>
    public class EnhancedVerificationResult
    {
        /// <summary>
        /// EnhancedVerificationResult setting value
        /// </summary>
        public  string SettingValue { get; set; }
        /// <summary>
        /// EnhancedVerificationResult measured value
        /// </summary>
        public string MeasuredValue { get; set; }
        /// <summary>
        /// EnhancedVerificationResult error value
        /// </summary>
        public  string ErrorValue { get; set; }
        /// <summary>
        /// EnhancedVerificationResult result
        /// </summary>
        public  string Result { get; set; }
        /// <summary>
        /// EnhancedVerificationResult datetime
        /// </summary>
        public  string DateTime { get; set; }
    }
}
