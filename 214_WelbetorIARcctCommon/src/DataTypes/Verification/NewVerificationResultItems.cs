/*
 * Serializable record of verification outcomes. It holds raw alarm status words for the system,
 * process and setting alarm groups, sensor constant values, stiffness deviation values, counters,
 * operating times and result statuses. Each member is a plain get/set over a backing field or an
 * auto-property. There is no validation and no logic across fields, so callers fill and read each
 * value on its own. Under the data contract only the [DataMember] properties are written, while
 * [Serializable] covers the fields for runtime formatters. OverallStatusResult starts as
 * ResultStatus.Unknown. The integers and floats start at zero, and the SensorConstantModel
 * references start as null.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Saved into DVT File for reporting
    /// </summary>
    [Serializable]
    [DataContract]
    public class NewVerificationResultItems
    {
        /// <summary>
        /// This starts as Unknown so that a record whose overall result was never set reads as
        /// undetermined. Without the initializer it would read as Passed, the enum's first member,
        /// whose value is 0.
        /// </summary>
        private ResultStatus overallStatusResult = ResultStatus.Unknown;
        /// <summary>
        /// Alarm status words are kept as plain ints: system 0, 2 and 3, process 2 to 4, and
        /// settings 0 to 6. Each starts at 0, and no bit meaning is applied here.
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
        
        // Sensor Constant
        private SensorConstantModel customerStiffnessDeviationLimit;
        /// <summary>
        /// These SensorConstantModel fields, like the one above, get no initial value. Each
        /// property returns null until a caller assigns it.
        /// </summary>
        private SensorConstantModel numberOfAccomplishedChecks;
        private SensorConstantModel referenceTemperture;
        private SensorConstantModel referenceDensity;
        private SensorConstantModel referencePressure;
        private SensorConstantModel indicatorTemperture;
        private SensorConstantModel density;
        private SensorConstantModel pressure;

        /// <summary>
        /// The two last-valid stiffness deviation values start at 0 and change only by explicit
        /// assignment. Nothing here records whether a value was ever set.
        /// </summary>
        private float stiffnessDeviation1LastValidValue;
        private float stiffnessDeviation2LastValidValue; 

        /// <summary>
        /// Initializes a new instance of the NewVerificationResultItems class.
        /// </summary>
        public NewVerificationResultItems()
        {
        }

        /// <summary>
        /// Each alarm status property only stores and returns its backing field. There is no range
        /// check, so any int, including a negative one, is kept exactly as given.
        /// </summary>
        [DataMember]
        public int SystemAlmSts2
        {
            get { return systemAlmSts2; }
            set { systemAlmSts2 = value; }
        }

        [DataMember]
        public int SystemAlmSts3
        {
            get { return systemAlmSts3; }
            set { systemAlmSts3 = value; }
        }

        [DataMember]
        public int SystemAlmSts0
        {
            get { return systemAlmSts0; }
            set { systemAlmSts0 = value; }
        }

        [DataMember]
        public int ProcessAlmSts2
        {
            get { return processAlmSts2; }
            set { processAlmSts2 = value; }
        }

        [DataMember]
        public int ProcessAlmSts3
        {
            get { return processAlmSts3; }
            set { processAlmSts3 = value; }
        }

        [DataMember]
        public int ProcessAlmSts4
        {
            get { return processAlmSts4; }
            set { processAlmSts4 = value; }
        }

        [DataMember]
        public int SettingAlmSts0
        {
            get { return settingAlmSts0; }
            set { settingAlmSts0 = value; }
        }

        [DataMember]
        public int SettingAlmSts1
        {
            get { return settingAlmSts1; }
            set { settingAlmSts1 = value; }
        }

        [DataMember]
        public int SettingAlmSts2
        {
            get { return settingAlmSts2; }
            set { settingAlmSts2 = value; }
        }

        [DataMember]
        public int SettingAlmSts3
        {
            get { return settingAlmSts3; }
            set { settingAlmSts3 = value; }
        }

        [DataMember]
        public int SettingAlmSts4
        {
            get { return settingAlmSts4; }
            set { settingAlmSts4 = value; }
        }

        [DataMember]
        public int SettingAlmSts5
        {
            get { return settingAlmSts5; }
            set { settingAlmSts5 = value; }
        }

        [DataMember]
        public int SettingAlmSts6
        {
            get { return settingAlmSts6; }
            set { settingAlmSts6 = value; }
        }

        // Stiffness Deviation O.K, Limit, Warrning Counter
        [DataMember]
        public int TuHCTestCounter { get; set; }



        /// <summary>
        /// Unlike OverallStatusResult, this auto-property has no initializer. It therefore starts
        /// at the enum default, Passed (value 0), until it is set.
        /// </summary>
        [DataMember]
        public ResultStatus StiffnessdeviationResult { get; set; }

        // Current Operating of Meter, Originally  during verification
        [DataMember]
        public uint OperationTimeOfResult { get; set; }

        // Current Operating of Meter, Originally  during verification
        [DataMember]
        public uint OperationTimeOfReference { get; set; }

        [DataMember]
        public SensorConstantModel CustomerStiffnessDeviationLimit
        {
            get { return customerStiffnessDeviationLimit; }
            set { customerStiffnessDeviationLimit = value; }
        }

        [DataMember]
        public SensorConstantModel NumberOfAccomplishedChecks
        {
            get { return numberOfAccomplishedChecks; }
            set { numberOfAccomplishedChecks = value; }
        }

        [DataMember]
        public SensorConstantModel ReferenceTemperture
        {
            get { return referenceTemperture; }
            set { referenceTemperture = value; }
        }

        [DataMember]
        public SensorConstantModel ReferenceDensity
        {
            get { return referenceDensity; }
            set { referenceDensity = value; }
        }

        [DataMember]
        public SensorConstantModel ReferencePressure
        {
            get { return referencePressure; }
            set { referencePressure = value; }
        }

        [DataMember]
        public SensorConstantModel IndicatorTemperture
        {
            get { return indicatorTemperture; }
            set { indicatorTemperture = value; }
        }

        [DataMember]
        public SensorConstantModel Density
        {
            get { return density; }
            set { density = value; }
        }

        [DataMember]
        public SensorConstantModel Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }

        /// <summary>
        /// These float properties store the value exactly as given, with no rounding and no range
        /// check.
        /// </summary>
        [DataMember]
        public float StiffnessDeviation1LastValidValue
        {
            get { return stiffnessDeviation1LastValidValue; }
            set { stiffnessDeviation1LastValidValue = value; }
        }

        [DataMember]
        public float StiffnessDeviation2LastValidValue
        {
            get { return stiffnessDeviation2LastValidValue; }
            set { stiffnessDeviation2LastValidValue = value; }
        }

        /// <summary>
        /// Assigning this replaces the Unknown default. The setter accepts any ResultStatus,
        /// including states that are not results, such as NotPerformed or Executing.
        /// </summary>
        [DataMember]
        public ResultStatus OverallStatusResult
        {
            get { return overallStatusResult; }
            set { overallStatusResult = value; }
        }

    }
}
