/*
 * Holds the localized label and status texts for a verification report and exposes each one
 * through a read-only property. Every value is read from the Resources class once, when an
 * instance is created, and is stored in a private field. There are no setters, so an instance
 * keeps the texts it started with. A later change of culture only shows up in a new instance. One
 * entry, the date format label, is built from two sources: the Date label and the current
 * culture's short date pattern.
 */
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Properties;
using System.Globalization;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.Model
{
    /// <summary>
    /// Report text model.
    /// </summary>
    public class ReportTextModel
    {
        /// <summary>
        /// Overall status.
        /// </summary>
        public string OverallStatus
        {
            // There is no setter, so the status label stays as it was read from Resources when the
            // instance was created.
            get
            {
                return overallStatus;
            }
        }
        /// <summary>
        /// Comments.
        /// </summary>
        public string Comments
        {
            get
            {
                return comments;
            }
        }
        /// <summary>
        /// Specified uncertainty limit.
        /// </summary>
        public string SpecUncertaintyLimit
        {
            get
            {
                return specUncertaintyLimit;
            }
        }
        /// <summary>
        /// Date format pattern.
        /// </summary>
        public string DateFormatPattern
        {
            get
            {
                // Returns the combined caption built at construction, not a bare format string, so
                // it can go straight into a column header.
                return dateFormatPattern;
            }
        }
        /// <summary>
        /// Modle suffix code.
        /// </summary>
        public string ModelSuffix
        {
            get
            {
                // The text comes from the SuffixCode resource, so the property name and the
                // resource name differ.
                return modelSuffix;
            }
        }
        /// <summary>
        /// Unknown.
        /// </summary>
        public string Unknown
        {
            get
            {
                return unknown;
            }
        }
        /// <summary>
        /// Warning.
        /// </summary>
        public string Warning
        {
            get
            {
                return warning;
            }
        }
        /// <summary>
        /// Error.
        /// </summary>
        public string Error
        {
            get
            {
                return error;
            }
        }
        /// <summary>
        /// Passed.
        /// </summary>
        public string Passed
        {
            get
            {
                return passed;
            }
        }
        /// <summary>
        /// Result status.
        /// </summary>
        public string ResultStatus
        {
            get
            {
                return resultStatus;
            }
        }
        /// <summary>
        /// Signature.
        /// </summary>
        public string Signature
        {
            get
            {
                return signature;
            }
        }
        /// <summary>
        /// Drawer.
        /// </summary>
        public string Drawer
        {
            get
            {
                return drawer;
            }
        }
        /// <summary>
        /// Date.
        /// </summary>
        public string Date
        {
            get
            {
                // Returns only the Date label. DateFormatPattern adds the culture's date pattern
                // to the same resource.
                return date;
            }
        }
        /// <summary>
        /// Date of last test.
        /// </summary>
        public string DateOfLastTest
        {
            get
            {
                return dateOfLastTest;
            }
        }
        /// <summary>
        /// THC.
        /// </summary>
        public string Thc
        {
            get
            {
                return thc;
            }
        }
        /// <summary>
        /// Result.
        /// </summary>
        public string Result
        {
            get
            {
                return result;
            }
        }
        /// <summary>
        /// Event history.
        /// </summary>
        public string EventHistory
        {
            get
            {
                return eventHistory;
            }
        }
        /// <summary>
        /// Alarm event device.
        /// </summary>
        public string AlarmEventDevice
        {
            get
            {
                // The text comes from the AlarmEventDeviceStatus resource, so this label covers
                // device status as well as alarm events.
                return alarmEventDevice;
            }
        }
        /// <summary>
        /// Enhanced verification.
        /// </summary>
        public string EnhancedVerification
        {
            get
            {
                return enhancedVerification;
            }
        }
        /// <summary>
        /// Standard verification.
        /// </summary>
        public string StandardVerification
        {
            get
            {
                return standardVerification;
            }
        }
        /// <summary>
        /// Verification item.
        /// </summary>
        public string VerificationItem
        {
            get
            {
                return verificationItem;
            }
        }
        /// <summary>
        /// Remote.
        /// </summary>
        public string Remote
        {
            get
            {
                return remote;
            }
        }
        /// <summary>
        /// Integral.
        /// </summary>
        public string Integral
        {
            get
            {
                return integral;
            }
        }
        /// <summary>
        /// Header.
        /// </summary>
        public string Header
        {
            get
            {
                return header;
            }
        }
        /// <summary>
        /// Overall result.
        /// </summary>
        public string OverallResult
        {
            get
            {
                return overallResult;
            }
        }
        /// <summary>
        /// Sensor constants.
        /// </summary>
        public string SensorConstants
        {
            get
            {
                return sensorConstants;
            }
        }
        /// <summary>
        /// Device info.
        /// </summary>
        public string DeviceInfo
        {
            get
            {
                // Returns the operation-time variant of the device information label, because the
                // field is initialized from DeviceInfoOperationTime.
                return deviceInfo;
            }
        }
        /// <summary>
        /// Field initializers run in the order they are written, before any constructor body. None
        /// of them reads another field, so reordering these lines changes no value.
        /// </summary>
        private string deviceInfo = Resources.DeviceInfoOperationTime;
        private string sensorConstants = Resources.SensorConstants;
        private string overallResult = Resources.OverallResult;
        private string header = Resources.Header;
        private string integral = Resources.Integral;
        private string remote = Resources.Remote;
        private string verificationItem = Resources.VerificationItem;
        private string standardVerification = Resources.StandardVerification;
        private string enhancedVerification = Resources.EnhancedVerification;
        /// <summary>
        /// Note that the resource name ends in Status, unlike the field name.
        /// </summary>
        private string alarmEventDevice = Resources.AlarmEventDeviceStatus;
        private string eventHistory = Resources.EventHistory;
        private string result = Resources.Result;
        private string thc = Resources.Thc;
        private string dateOfLastTest = Resources.DateOfLastTest;
        /// <summary>
        /// Both this field and dateFormatPattern read Resources.Date, so changing that resource
        /// changes both captions.
        /// </summary>
        private string date = Resources.Date;
        private string drawer = Resources.Drawer;
        private string signature = Resources.Signature;
        private string resultStatus = Resources.ResultStatus;
        private string passed = Resources.Passed;
        private string error = Resources.Error;
        private string warning = Resources.Warning;
        private string unknown = Resources.Unknown;
        private string modelSuffix = Resources.SuffixCode;
        /// <summary>
        /// Wraps the current culture's short date pattern, uppercased, in parentheses after the
        /// Date label. For en-US the pattern "M/d/yyyy" becomes "M/D/YYYY", which gives "Date
        /// (M/D/YYYY)" when the Date label is "Date". The pattern comes from CurrentCulture, not
        /// CurrentUICulture, so the label language and the shown pattern can come from different
        /// cultures. After uppercasing, "d" and "y" become "D" and "Y", so the text reads as a hint
        /// for people and no longer works as a .NET custom format string.
        /// </summary>
        private string dateFormatPattern = string.Format("{0} ({1})", Resources.Date, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToUpper());
        private string specUncertaintyLimit = Resources.SpecUncertaintyLimit;
        private string comments = Resources.Comments;
        /// <summary>
        /// This is the last label read at construction. Like the others, it is fixed for the life
        /// of the instance.
        /// </summary>
        private string overallStatus = Resources.OverallStatus;
    }
}
