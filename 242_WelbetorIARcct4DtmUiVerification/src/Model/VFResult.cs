/*
 * Holds one verification run's results in a single serializable object and turns it into bytes and
 * back with BinaryFormatter. Each check result is created on first read with a localized name and
 * the Blank result, while alarm statuses, tube health check values and take-reference values are
 * plain ints that default to 0. Deserializing goes through VFResultBinder, which resolves every
 * type named in the stream and refuses any outside the core libraries and the program's own
 * assemblies. A refused type, bad data, or null or empty input all yield null. ReportInformation
 * carries the drawer, comments and date for the trend and verification reports.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model
{
    /// <summary>
    /// Serializable makes every field, public or private, part of the byte form; BinaryFormatter
    /// does not run constructors or field initializers when reading, so a deserialized object holds
    /// only what the stream holds.
    /// </summary>
    [Serializable]
    public class VFResult
    {

        /// <summary>
        /// Public wrapper with no null check; exceptions from serializing pass to the caller,
        /// unlike the read side.
        /// </summary>
        public static byte[] GetSericalizedVerificationResult(VFResult result)
        {
            return SericalizeVerificationResult(result);
        }

        /// <summary>
        /// Returns null for null or zero-length input and for any exception while reading,
        /// including a type refused by VFResultBinder or a stream holding something other than a
        /// VFResult, whose cast fails.
        /// </summary>
        public static VFResult DesericalizeVerificationResult(byte[] bytes)
        {
            VFResult vfResult = null;
            try
            {
                if (bytes != null && bytes.Length > 0)
                {
                    vfResult = DesericalizeToVerificationResult(bytes);
                }
            }
            catch
            {
                vfResult = null;
            }
            return vfResult;
        }

        private static byte[] SericalizeVerificationResult(VFResult results)
        {
            // The whole graph is written to memory, and ToArray copies out exactly the bytes
            // written.
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, results);
            return ms.ToArray();
        }

        private static VFResult DesericalizeToVerificationResult(byte[] bytes)
        {
            MemoryStream ms = new MemoryStream(bytes);
            BinaryFormatter formatter = new BinaryFormatter();
            // The binder must be set before Deserialize; each type name in the stream then passes
            // through VFResultBinder.BindToType.
            formatter.Binder = new VFResultBinder();
            return (VFResult)formatter.Deserialize(ms);
        }

        #region TUHC Enable/Disable

        private bool isTuhcEnabled = false;

        /// <summary>
        /// Method to set enable/disable property of TUHC. If yes enabled else disabled
        /// </summary>
        public bool IsTuhcEnabled
        {
            get { return isTuhcEnabled; }
            set { isTuhcEnabled = value; }
        }

        #endregion

        #region Standard Verification

        #region DeviceFailure

        ViewModel.VerificationResult deviceStatusResult = null;

        public ViewModel.VerificationResult DeviceFailureResult
        {
            get
            {
                // Created on first read, so a result never read before serializing is stored as
                // null and is rebuilt, with the resource name current at that time, when read
                // after deserializing; assigning null makes the next read build a new default.
                if (deviceStatusResult == null)
                {
                    deviceStatusResult = new ViewModel.VerificationResult()
                    {
                        Name = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_DeviceFailure,
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return deviceStatusResult;
            }
            set { this.deviceStatusResult = value; }
        }

        #endregion

        #region HardwareFailure

        ViewModel.VerificationResult hardwareFailureResult = null;

        public ViewModel.VerificationResult HardwareFailureResult
        {
            get
            {
                // Same lazy default as DeviceFailureResult, using the New_HardwareFailure string.
                if (hardwareFailureResult == null)
                {
                    hardwareFailureResult = new ViewModel.VerificationResult()
                    {
                        Name = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_HardwareFailure,
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return hardwareFailureResult;
            }
            set { this.hardwareFailureResult = value; }
        }

        #endregion

        #region SensorFailure

        ViewModel.VerificationResult sensorFailureResult = null;

        public ViewModel.VerificationResult SensorFailureResult
        {
            get
            {
                // Same lazy default, using the New_SensorRange string.
                if (sensorFailureResult == null)
                {
                    sensorFailureResult = new ViewModel.VerificationResult()
                    {
                        Name = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_SensorRange,
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return sensorFailureResult;
            }
            set { this.sensorFailureResult = value; }
        }

        #endregion

        #region Configuration

        ViewModel.VerificationResult configurationResult = null;

        public ViewModel.VerificationResult ConfigurationResult
        {
            get
            {
                // Same lazy default, using the New_Configuration string.
                if (configurationResult == null)
                {
                    configurationResult = new ViewModel.VerificationResult()
                    {
                        Name = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.New_Configuration,
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return configurationResult;
            }
            set { this.configurationResult = value; }
        }

        #endregion

        #region System Alert Status 2

        /// <summary>
        /// Alarm status words are stored as raw ints with no range check; each starts at 0.
        /// </summary>
        private int systemAlmSts2 = default(int);

        public int SystemAlmSts2
        {
            get { return systemAlmSts2; }
            set { systemAlmSts2 = value; }
        }

        #endregion

        #region System Alert Status 3

        private int systemAlmSts3 = default(int);

        public int SystemAlmSts3
        {
            get { return systemAlmSts3; }
            set { systemAlmSts3 = value; }
        }

        #endregion

        #region System Alert Status 0

        private int systemAlmSts0 = default(int);

        public int SystemAlmSts0
        {
            get { return systemAlmSts0; }
            set { systemAlmSts0 = value; }
        }

        #endregion

        #region Process Alert Status 2

        private int processAlmSts2 = default(int);

        public int ProcessAlmSts2
        {
            get { return processAlmSts2; }
            set { processAlmSts2 = value; }
        }

        #endregion

        #region Process Alert Status 3

        private int processAlmSts3 = default(int);

        public int ProcessAlmSts3
        {
            get { return processAlmSts3; }
            set { processAlmSts3 = value; }
        }

        #endregion

        #region Process Alert Status 4

        private int processAlmSts4 = default(int);

        public int ProcessAlmSts4
        {
            get { return processAlmSts4; }
            set { processAlmSts4 = value; }
        }

        #endregion

        #region Setting Alert Status 0

        private int settingAlmSts0 = default(int);

        public int SettingAlmSts0
        {
            get { return settingAlmSts0; }
            set { settingAlmSts0 = value; }
        }

        #endregion

        #region Setting Alert Status 1

        private int settingAlmSts1 = default(int);

        public int SettingAlmSts1
        {
            get { return settingAlmSts1; }
            set { settingAlmSts1 = value; }
        }

        #endregion

        #region Setting Alert Status 2

        private int settingAlmSts2 = default(int);

        public int SettingAlmSts2
        {
            get { return settingAlmSts2; }
            set { settingAlmSts2 = value; }
        }

        #endregion

        #region Setting Alert Status 3

        private int settingAlmSts3 = default(int);

        public int SettingAlmSts3
        {
            get { return settingAlmSts3; }
            set { settingAlmSts3 = value; }
        }

        #endregion

        #region Setting Alert Status 4

        private int settingAlmSts4 = default(int);

        public int SettingAlmSts4
        {
            get { return settingAlmSts4; }
            set { settingAlmSts4 = value; }
        }

        #endregion

        #region Setting Alert Status 5

        private int settingAlmSts5 = default(int);

        public int SettingAlmSts5
        {
            get { return settingAlmSts5; }
            set { settingAlmSts5 = value; }
        }

        #endregion

        #region Setting Alert Status 6

        private int settingAlmSts6 = default(int);

        public int SettingAlmSts6
        {
            get { return settingAlmSts6; }
            set { settingAlmSts6 = value; }
        }

        #endregion

        #endregion

        #region Tube Health Check

        ViewModel.TubeHealthCheckResult tubeHealthCheckResult = null;

        public ViewModel.TubeHealthCheckResult TubeHealthCheckResult
        {
            get
            {
                // Lazy like the check results, but only Result is set to Blank; no Name is
                // assigned here.
                if (tubeHealthCheckResult == null)
                {
                    tubeHealthCheckResult = new ViewModel.TubeHealthCheckResult()
                    {
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return tubeHealthCheckResult;
            }
            set { this.tubeHealthCheckResult = value; }
        }

        #region Tube Alarm

        /// <summary>
        /// The tube alarm, warning and result values are plain ints copied in and out as given, 0
        /// until set.
        /// </summary>
        private int tuchAlarm = default(int);

        public int TuchAlarm
        {
            get { return tuchAlarm; }
            set { tuchAlarm = value; }
        }

        #endregion

        #region Tube Warning

        private int tuHCWarning = default(int);

        public int TuHCWarning
        {
            get { return tuHCWarning; }
            set { tuHCWarning = value; }
        }

        #endregion

        #region Tube Health Check Result Value

        private int tuhcHealthResultValue = default(int);

        public int TuhcHealthResultValue
        {
            get { return tuhcHealthResultValue; }
            set { tuhcHealthResultValue = value; }
        }
        #endregion

        #endregion

        #region Take Reference

        ViewModel.VerificationResult takeReferenceResult = null;

        public ViewModel.VerificationResult TakeReferenceResult
        {
            get
            {
                // Same lazy default as the standard checks, using the Label_Enhanced_TakeReference
                // string.
                if (takeReferenceResult == null)
                {
                    takeReferenceResult = new ViewModel.VerificationResult()
                    {
                        Name = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Label_Enhanced_TakeReference,
                        Result = ViewModel.VerificationResults.Blank
                    };
                }
                return takeReferenceResult;
            }
            set { this.takeReferenceResult = value; }
        }

        #region Take Reference Result Value

        /// <summary>
        /// Plain int kept beside TakeReferenceResult, 0 until set.
        /// </summary>
        private int takeReferenceResultValue = default(int);

        public int TakeReferenceResultValue
        {
            get { return takeReferenceResultValue; }
            set { takeReferenceResultValue = value; }
        }
        #endregion

        #endregion

        #region Load Options      

        /// <summary>
        /// Starts at Default (1) rather than at the enum's zero value NAN.
        /// </summary>
        EnumDataLoadOptionType dataLoadOption = EnumDataLoadOptionType.Default;

        public EnumDataLoadOptionType DataLoadOption
        {
            get { return dataLoadOption; }
            set { this.dataLoadOption = value; }
        }

        #endregion

        #region Information

        private NewDeviceInfomationItems deviceInfoItems = null;

        /// <summary>
        /// Auto-property, null until assigned.
        /// </summary>
        public NewDeviceInfomationItems DeviceInfoItems { get; set; }

        #endregion

        #region Result

        private NewVerificationResultItems3 verificationResultItems = new NewVerificationResultItems3();

        public NewVerificationResultItems3 VerificationResultItems { get; set; }

        /// <summary>
        /// A new object gets its own empty NewVerificationResultItems3 through the field
        /// initializer; a deserialized object gets the stored value instead.
        /// </summary>
        public VFResult()
        {
            VerificationResultItems = verificationResultItems;
        }

        #endregion

        #region Trend

        TrendData trendData = null;

        /// <summary>
        /// TrendData stays null until set, while both ReportInformation objects start as fresh
        /// empty instances.
        /// </summary>
        public TrendData TrendData { get { return trendData; } set { trendData = value; } }

        ReportInformation trendReportInfo = new ReportInformation();

        public ReportInformation TrendReportInfo { 
            get{ return trendReportInfo;}
            set{trendReportInfo = value;}
        }

        #endregion

        #region Report
                
        ReportInformation verificationReportInfo = new ReportInformation();

        public ReportInformation VerificationReportInfo {
            get { return verificationReportInfo; }
            set { verificationReportInfo = value; }
        }

        #endregion
    }


    /// <summary>
    /// Report metadata kept with the result; both strings start empty.
    /// </summary>
    [Serializable]
    public class ReportInformation
    {
        private string reportDrawer = string.Empty;

        public string ReportDrawer
        {
            get { return reportDrawer; }
            set { reportDrawer = value; }
        }

        private string reportComments = string.Empty;
        public string ReportComments
        {
            get { return reportComments; }
            set { reportComments = value; }
        }

        private DateTime? reportDate = null;
        public DateTime? ReportDate
        {
            // An unset date reads as DateTime.Now, so each read returns the current time until a
            // value is assigned; assigning null restores that behaviour.
            get { return reportDate.HasValue ? reportDate : DateTime.Now; }
            set { reportDate = value; }
        }
    }

    /// <summary>
    /// Restricts deserialization to the types of the program and of the core libraries.
    /// </summary>
    internal sealed class VFResultBinder : SerializationBinder
    {
        /// <summary>
        /// Type.GetType with throwOnError true throws when the assembly-qualified name cannot be
        /// resolved, so unknown types fail before the allow check; allowed types are returned as
        /// resolved.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!IsAllowed(type))
            {
                throw new SerializationException("Type is not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays, pointers and by-ref types are judged by their element type, so string[]
            // passes exactly when string does.
            if (type.HasElementType)
            {
                return IsAllowed(type.GetElementType());
            }
            // A generic type is refused if any type argument is refused; the generic type itself
            // is then checked by its assembly below, so List<int> passes through the core-library
            // rule.
            if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
            {
                return false;
            }
            // Any delegate type is refused, whatever assembly it comes from.
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            Assembly assembly = type.Assembly;
            // Types from the assemblies that define object, Uri and Enumerable pass unless they
            // are DelegateSerializationHolder or sit in a namespace starting with System.Security,
            // System.Reflection, System.Runtime or System.Resources; a type with no namespace is
            // checked as an empty string and passes these tests.
            if (assembly == typeof(object).Assembly || assembly == typeof(Uri).Assembly || assembly == typeof(Enumerable).Assembly)
            {
                string ns = type.Namespace ?? string.Empty;
                return type.FullName != "System.DelegateSerializationHolder"
                    && !ns.StartsWith("System.Security", StringComparison.Ordinal)
                    && !ns.StartsWith("System.Reflection", StringComparison.Ordinal)
                    && !ns.StartsWith("System.Runtime", StringComparison.Ordinal)
                    && !ns.StartsWith("System.Resources", StringComparison.Ordinal);
            }
            // Every other assembly must share the first dotted segment of this assembly's name. If
            // this assembly were named Foo.Bar, the prefix would be "Foo.", so Foo.Common passes
            // and Other.Lib is refused; the trailing dot also keeps FooBar out.
            string programPrefix = typeof(VFResult).Assembly.GetName().Name.Split('.')[0] + ".";
            return assembly.GetName().Name.StartsWith(programPrefix, StringComparison.Ordinal);
        }
    }
}
