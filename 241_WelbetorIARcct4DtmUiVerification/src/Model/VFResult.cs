/*
 * VFResult holds one verification run's results (device, hardware, sensor and configuration
 * checks, alarm status words, tube health check, take-reference result, trend data and report
 * headers) and converts the whole object to and from a byte array with BinaryFormatter. Callers
 * fill it through property setters, call GetSericalizedVerificationResult to obtain bytes, and
 * later rebuild a copy with DesericalizeVerificationResult. The check-result getters create a
 * Blank default on first read, so they never return null, while the other reference properties
 * return whatever was last stored. Fields marked NonSerialized are not carried through the byte
 * round trip.
 */
using System;
using System.Linq;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model
{
    /// <summary>
    /// DTM API Design_5.2.10 VerificationResult Class Public Interface.
    /// </summary>
    [Serializable]
    public class VFResult
    {
        #region Fields

        /// <summary>
        /// Excluded from serialization. BinaryFormatter runs neither constructors nor field
        /// initializers when it rebuilds an object, so a deserialized VFResult holds the enum's
        /// zero value here, not necessarily the Default set by this initializer.
        /// </summary>
        [NonSerialized]
        private EnumDataLoadOptionType dataLoadOption = EnumDataLoadOptionType.Default;

        /// <summary>
        /// Only seeds the VerificationResultItems auto-property in the constructor. That property
        /// has its own storage, which carries no NonSerialized mark, so the items still travel with
        /// the object even though this field does not.
        /// </summary>
        [NonSerialized]
        private NewVerificationResultItems verificationResultItems = new NewVerificationResultItems();
        /// <summary>
        /// Both report header objects start non-null and are serialized, so a deserialized result
        /// keeps whatever header values were stored before serialization.
        /// </summary>
        private ReportInformation trendReportInfo = new ReportInformation();
        private ReportInformation verificationReportInfo = new ReportInformation();
        private bool isTuhcEnabled;

        #region Old fields.
        /// <summary>
        /// These four fields back lazily created getters. A field is serialized as null if its
        /// getter was never read and no value was set, and the getter rebuilds the default after
        /// deserialization.
        /// </summary>
        private VerificationResult deviceStatusResult;
        private VerificationResult hardwareFailureResult;
        private VerificationResult sensorFailureResult;
        private VerificationResult configurationResult;

        /// <summary>
        /// Raw integer status values, stored and returned as given with no range checks. Their
        /// meaning is defined by whoever fills them.
        /// </summary>
        private int systemAlmSts2;
        private int systemAlmSts3;
        private int systemAlmSts0;

        private int processAlmSts2;
        private int processAlmSts3;
        private int processAlmSts4;
        private int settingAlmSts0;
        private int settingAlmSts1;
        private int settingAlmSts2;
        private int settingAlmSts3;
        private int settingAlmSts4;
        private int settingAlmSts5;
        private int settingAlmSts6;

        /// <summary>
        /// Lazily created by TubeHealthCheckResult. Unlike the VerificationResult defaults, it gets
        /// no Name, only a Blank result.
        /// </summary>
        private TubeHealthCheckResult tubeHealthCheckResult;
        private int tuchAlarm;
        private int tuHCWarning;

        private VerificationResult takeReferenceResult;
        private int tuhcHealthResultValue;
        private int takeReferenceResultValue;

        private NewDeviceInfomationItems deviceInfoItems;
        private TrendData trendData;
        #endregion

        #endregion

        #region Method

        # region SericalizeVerificationResult

        /// <summary>
        /// Sericalize VerificationResult to a byte array.
        /// </summary>
        /// <param name="result">The verification result.</param>
        ///  <returns>byte array</returns>
        public static byte[] GetSericalizedVerificationResult(VFResult result)
        {
            // Public entry point for serialization. Exceptions from BinaryFormatter reach the
            // caller here, unlike the deserialization path, which swallows them.
            return SericalizeVerificationResult(result);
        }
        #endregion

        #region DesericalizeVerificationResult
        /// <summary>
        /// Deericalize byte array to VerificationResult.
        /// </summary>
        /// <param name="bytes">The byte array.</param>
        ///  <returns>VFResult</returns>
        public static VFResult DesericalizeVerificationResult(byte[] bytes)
        {
            // The method has three outcomes: a rebuilt object, null for null or empty input, and
            // null for any failure.
            VFResult result = null;
            try
            {
                // An empty array is treated like null, so BinaryFormatter never sees a zero-length
                // stream.
                if (bytes != null && bytes.Length > 0)
                {
                    result = DesericalizeToVerificationResult(bytes);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                // Every exception is caught, including a bad payload, a type that cannot be
                // resolved, or a cast failure in DesericalizeToVerificationResult. A caller
                // therefore cannot tell a corrupt payload from empty input; both give null.
                result = null;
            }
            return result;
        }
        #endregion

        #region SericalizeVerificationResult

        /// <summary>
        /// Sericalize VFResult to a byte array.
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        private static byte[] SericalizeVerificationResult(VFResult results)
        {
            //BinaryFormatter serializes object to byte array
            MemoryStream stream1 = new MemoryStream();
            // BinaryFormatter writes the whole object graph reachable from results, so every
            // reachable field not marked NonSerialized must hold a serializable type, or Serialize
            // throws.
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(stream1, results);
            // ToArray copies only the bytes written, from position zero up to the stream's length,
            // not the buffer's spare capacity.
            return stream1.ToArray();
        }
        #endregion

        #region DesericalizeToVerificationResult
        /// <summary>
        /// Deericalize byte array to VerificationResult.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static VFResult DesericalizeToVerificationResult(byte[] bytes)
        {
            // The stream is wrapped around the caller's array and read from position zero.
            MemoryStream stream1 = new MemoryStream(bytes);
            //DeSerialize Object from Memory Stream
            BinaryFormatter bformatter1 = new BinaryFormatter();
            // Every type name in the payload is resolved through this binder before objects are
            // created. Changing or removing it changes which types the bytes can turn back into.
            bformatter1.Binder = new Welbetor.IA.Rcct.Common.Utilities.BinderClass();
            // The cast throws if the payload's root object is not a VFResult; the public caller
            // turns that into a null return.
            return (VFResult)bformatter1.Deserialize(stream1);
        }
        #endregion

        #endregion

        #region Properties

        #region other
        /// <summary>
        /// Gets or sets IsTuhcEnabled 
        /// </summary>        
        public bool IsTuhcEnabled
        {
            // A plain serialized flag. Nothing in this class reads it to change its own behaviour.
            get { return isTuhcEnabled; }
            set { isTuhcEnabled = value; }
        }
        #endregion 

        #region DataLoadOption
        /// <summary>
        /// Gets or sets DataLoadOption
        /// </summary>        
        public EnumDataLoadOptionType DataLoadOption
        {
            // Not serialized (see the dataLoadOption field), so callers that need this value after
            // a byte round trip must set it again.
            get { return dataLoadOption; }
            set { dataLoadOption = value; }
        }
        #endregion

        #region DeviceInfoItems
        /// <summary>
        /// Device information Items
        /// </summary>
        public NewDeviceInfomationItems DeviceInfoItems
        {
            // DeviceInfoItems is an auto-property with its own storage, separate from the
            // deviceInfoItems field, and it is null until set.
            get;
            set;
        }
        #endregion

        #region verificationResultItems
        /// <summary>
        /// Debice Result properties
        /// </summary>
        public NewVerificationResultItems VerificationResultItems
        {
            // Never null after normal construction, because the constructor assigns it, unless a
            // caller sets null.
            get;
            set;
        }

        /// <summary>
        /// The constructor runs only for new objects; deserialization bypasses it and restores the
        /// property's stored value directly.
        /// </summary>
        public VFResult()
        {
            VerificationResultItems = verificationResultItems;
        }
        #endregion

        #region Device Failure Check Result

        /// <summary>
        /// DeviceFailureResult reads and writes the deviceStatusResult field.
        /// </summary>
        public VerificationResult DeviceFailureResult
        {
            get
            {
                // Setting null does not stick: the next read creates a fresh Blank result named
                // from the resource, so callers can always dereference the value.
                if (deviceStatusResult == null)
                {
                    deviceStatusResult = new VerificationResult() { Name = Properties.Resources.New_DeviceFailure, Result = VerificationResults.Blank };
                }
                return deviceStatusResult;
            }
            set
            {
                deviceStatusResult = value;
            }
        }
        #endregion

        #region Hardware Failure Check Result

        /// <summary>
        /// Like DeviceFailureResult, it creates a Blank default on first read or after a null is
        /// set.
        /// </summary>
        public VerificationResult HardwareFailureResult
        {
            get
            {
                if (hardwareFailureResult == null)
                {
                    // The name comes from the resources at the moment of the first read, so the
                    // displayed text follows whichever resource culture is active then.
                    hardwareFailureResult = new VerificationResult() { Name = Properties.Resources.New_HardwareFailure, Result = VerificationResults.Blank };
                }
                return hardwareFailureResult;
            }
            set
            {
                hardwareFailureResult = value;
            }
        }
        #endregion

        #region Sensor Failure Check Result

        /// <summary>
        /// Like the other check results, it is lazily defaulted to Blank and never returns null.
        /// </summary>
        public VerificationResult SensorFailureResult
        {
            get
            {
                if (sensorFailureResult == null)
                {
                    // The default name is taken from the New_SensorRange resource entry, so
                    // changing that resource renames this check in the default result.
                    sensorFailureResult = new VerificationResult() { Name = Properties.Resources.New_SensorRange, Result = VerificationResults.Blank };
                }
                return sensorFailureResult;
            }
            set
            {
                sensorFailureResult = value;
            }
        }
        #endregion

        #region Configuration Check Result

        /// <summary>
        /// Configuration check result, defaulted to a Blank entry named by New_Configuration on
        /// first read or after null is set.
        /// </summary>
        public VerificationResult ConfigurationResult
        {
            get
            {
                if (configurationResult == null)
                {
                    configurationResult = new VerificationResult() { Name = Properties.Resources.New_Configuration, Result = VerificationResults.Blank };
                }
                return configurationResult;
            }
            set
            {
                configurationResult = value;
            }
        }
        #endregion

        #region Old Results Properties

        /// <summary>
        /// Gets or sets SystemAlmSts2.
        /// </summary>
        public int SystemAlmSts2
        {
            // The alarm status properties from here on are plain pass-throughs with no validation
            // or defaulting; zero is both the initial value and a value a caller may store.
            get
            {
                return systemAlmSts2;
            }
            set
            {
                systemAlmSts2 = value;
            }
        }

        /// <summary>
        /// Gets or sets SystemAlmSts3.
        /// </summary>
        public int SystemAlmSts3
        {
            get
            {
                return systemAlmSts3;
            }
            set
            {
                systemAlmSts3 = value;
            }
        }

        /// <summary>
        /// Gets or sets SystemAlmSts0.
        /// </summary>
        public int SystemAlmSts0
        {
            get
            {
                return systemAlmSts0;
            }
            set
            {
                systemAlmSts0 = value;
            }
        }

        /// <summary>
        /// Gets or sets ProcessAlmSts2.
        /// </summary>
        public int ProcessAlmSts2
        {
            get
            {
                return processAlmSts2;
            }
            set
            {
                processAlmSts2 = value;
            }
        }

        /// <summary>
        /// Gets or sets ProcessAlmSts3.
        /// </summary>
        public int ProcessAlmSts3
        {
            get
            {
                return processAlmSts3;
            }
            set
            {
                processAlmSts3 = value;
            }
        }

        /// <summary>
        /// Gets or sets ProcessAlmSts4.
        /// </summary>
        public int ProcessAlmSts4
        {
            get
            {
                return processAlmSts4;
            }
            set
            {
                processAlmSts4 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts0.
        /// </summary>
        public int SettingAlmSts0
        {
            get
            {
                return settingAlmSts0;
            }
            set
            {
                settingAlmSts0 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts1.
        /// </summary>
        public int SettingAlmSts1
        {
            get
            {
                return settingAlmSts1;
            }
            set
            {
                settingAlmSts1 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts2.
        /// </summary>
        public int SettingAlmSts2
        {
            get
            {
                return settingAlmSts2;
            }
            set
            {
                settingAlmSts2 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts3.
        /// </summary>
        public int SettingAlmSts3
        {
            get
            {
                return settingAlmSts3;
            }
            set
            {
                settingAlmSts3 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts4.
        /// </summary>
        public int SettingAlmSts4
        {
            get
            {
                return settingAlmSts4;
            }
            set
            {
                settingAlmSts4 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts5.
        /// </summary>
        public int SettingAlmSts5
        {
            get
            {
                return settingAlmSts5;
            }
            set
            {
                settingAlmSts5 = value;
            }
        }

        /// <summary>
        /// Gets or sets SettingAlmSts6.
        /// </summary>
        public int SettingAlmSts6
        {
            get
            {
                return settingAlmSts6;
            }
            set
            {
                settingAlmSts6 = value;
            }
        }
        #endregion

        #region TubeHealthCheckResult

        /// <summary>
        /// Tube Health Check Result
        /// </summary>
        public TubeHealthCheckResult TubeHealthCheckResult
        {
            get
            {
                // Reading this property on a fresh or deserialized object creates the default, so
                // a later serialization writes a non-null tube health result.
                if (this.tubeHealthCheckResult == null)
                {
                    tubeHealthCheckResult = new TubeHealthCheckResult() { Result = VerificationResults.Blank };
                }
                return tubeHealthCheckResult;
            }
            set
            {
                this.tubeHealthCheckResult = value;
            }
        }

        /// <summary>
        /// Tube Health Check Alarm Result
        /// </summary>
        public int TuchAlarm
        {
            // Plain integer store; nothing here ties it to TubeHealthCheckResult or IsTuhcEnabled.
            get
            {
                return tuchAlarm;
            }
            set
            {
                tuchAlarm = value;
            }
        }

        /// <summary>
        /// Tube Health Check Warning Result
        /// </summary>
        public int TuHCWarning
        {
            get
            {
                return tuHCWarning;
            }
            set
            {
                tuHCWarning = value;
            }
        }
        #endregion

        #region TakeReferenceResult
        /// <summary>
        /// Take-reference result, lazily defaulted to Blank and named by the
        /// Label_Enhanced_TakeReference resource.
        /// </summary>
        public VerificationResult TakeReferenceResult
        {
            get
            {
                if (takeReferenceResult == null)
                {
                    takeReferenceResult = new VerificationResult() { Name = Properties.Resources.Label_Enhanced_TakeReference, Result = VerificationResults.Blank };
                }
                return takeReferenceResult;
            }
            set
            {
                takeReferenceResult = value;
            }
        }


        /// <summary>
        /// Gets or sets TuhcHealthResultValue.
        /// </summary>
        public int TuhcHealthResultValue
        {
            // These integer values are stored independently of TubeHealthCheckResult and
            // TakeReferenceResult; setting one does not update the other.
            get
            {
                return tuhcHealthResultValue;
            }
            set
            {
                tuhcHealthResultValue = value;
            }
        }

        /// <summary>
        /// Gets or sets TakeReferenceResultValue.
        /// </summary>
        public int TakeReferenceResultValue
        {
            get
            {
                return takeReferenceResultValue;
            }
            set
            {
                takeReferenceResultValue = value;
            }
        }
        #endregion

        #region Trend Data
        /// <summary>
        /// Trend data
        /// </summary>
        public TrendData TrendData
        {
            // No lazy default: TrendData stays null until a caller sets it, so readers must check
            // for null.
            get
            {
                return this.trendData;
            }
            set
            {
                this.trendData = value;
            }
        }
        #endregion

        #region TrendReportContent
        /// <summary>
        /// Trend Report Header information
        /// </summary>
        public ReportInformation TrendReportInfo
        {
            // Starts as an empty ReportInformation from the field initializer, but a setter may
            // store null, which is then returned as is.
            get
            {
                return this.trendReportInfo;
            }
            set
            {
                this.trendReportInfo = value;
            }
        }
        #endregion 

        #region TrendReportContent
        /// <summary>
        /// Verification Report Header information
        /// </summary>
        public ReportInformation VerificationReportInfo
        {
            // Same behaviour as TrendReportInfo: it is initialized non-null, the setter accepts
            // null, and the value is kept through serialization.
            get
            {
                return this.verificationReportInfo;
            }
            set
            {
                this.verificationReportInfo = value;
            }
        }
        #endregion
        #endregion
    }
}
