/*
 * Holds one supported-device entry as read from the configuration XML. The ids are kept as the raw
 * strings they arrive in, and the classification name is turned into a
 * DeviceClassification.ClassificationId once, at construction. GetIdentityInfo builds an
 * IdentityInfo from the id, model, vendor and revision, and DtmConfiguration and
 * DtmConfigurationList match entries by comparing its Id with a device type Guid. Only DevRev can
 * be changed after construction; the other properties are set only by the nine-argument
 * constructor.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Configuration
{
    /// <summary>
    /// Only DevRev is a [DataMember], so under DataContract serialization it is the only value
    /// written or restored. The other properties stay at their defaults after a round trip.
    /// </summary>
    [DataContract]
    public class DtmConfigurationItem
    {
        /// <summary>
        /// Becomes the Id of the IdentityInfo, which the lookups compare against a device type
        /// Guid.
        /// </summary>
        public string IdentityInfoId  { private set; get; }
        public string Model           { private set; get; }
        public string Vendor          { private set; get; }
        /// <summary>
        /// Kept as hex text; DtmConfiguration converts it to an int with base 16 and falls back to
        /// 55 if that fails.
        /// </summary>
        public string VendorId        { private set; get; }
        [DataMember]
        public string DevRev          { set; get; }
        /// <summary>
        /// DtmConfiguration passes this text to new Guid to build the DatasetFormatId.
        /// </summary>
        public string DatasetFormatId { private set; get; }
        /// <summary>
        /// Hex text. DtmConfiguration parses it to choose the HART device id and manufacturer id,
        /// and DtmConfigurationList.GetIdentityInfo returns it unparsed as the physical device id.
        /// </summary>
        public string DeviceId        { private set; get; }
        public string DeviceType      { private set; get; }

        /// <summary>
        /// Set only through ConvertClassificationId, so a name that is not listed there is stored
        /// as Flow.
        /// </summary>
        public DeviceClassification.ClassificationId ClassificationId { private set; get; }

        /// <summary>
        /// The parameter order differs from the property order: the identity id comes first and the
        /// classification text comes last. DtmConfigurationList passes its XML attributes in
        /// exactly this order, so reordering the parameters would silently mix up the fields.
        /// </summary>
        public DtmConfigurationItem(string identityInfoId, string model, string vendor, string vendorId,
            string devRev, string datasetId, string deviceId, string deviceType, string classification)
        {
            IdentityInfoId = identityInfoId;
            Model = model;
            Vendor = vendor;
            VendorId = vendorId;
            DevRev = devRev;
            DatasetFormatId = datasetId;
            DeviceId = deviceId;
            DeviceType = deviceType;
            // Converted here rather than on read, so the original classification text is not kept
            // on the item.
            ClassificationId = ConvertClassificationId(classification);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DtmConfigurationItem()
        {

        }


        /// <summary>
        /// Get IdentityInfo
        /// </summary>
        /// <returns></returns>
        public IdentityInfo GetIdentityInfo()
        {
            // Creates a new IdentityInfo on each call, with the arguments in the order id, model,
            // vendor, revision. Lookups that call it once per scanned item therefore allocate once
            // per item.
            return new IdentityInfo(IdentityInfoId, Model, Vendor, DevRev);
        }

        /// <summary>
        /// Convert String Classification string To ClassificationId
        /// </summary>
        /// <param name="classification"></param>
        /// <returns></returns>
        public DeviceClassification.ClassificationId ConvertClassificationId(string classification)
        {
            // Flow is the default, so null, an empty string, an unlisted name, or a listed name in
            // different case or with extra spaces all give Flow.
            DeviceClassification.ClassificationId Id = DeviceClassification.ClassificationId.Flow;
            // Matching is exact and case-sensitive. For almost every case the text equals the enum
            // member name, so adding a classification means adding a case whose string matches the
            // member name verbatim.
            switch (classification)
            {
                // Listed explicitly even though it gives the same result as the default, so "Flow"
                // is a recognised name rather than a fallback.
                case "Flow":
                    Id = DeviceClassification.ClassificationId.Flow;
                    break;
                // For example, classification="Level" stores ClassificationId.Level.
                // DtmConfiguration then uses that value both for the DeviceClassification and,
                // cast to int, for the HART classification ident value.
                case "Level":
                    Id = DeviceClassification.ClassificationId.Level;
                    break;
                case "Pressure":
                    Id = DeviceClassification.ClassificationId.Pressure;
                    break;
                case "Temperature":
                    Id = DeviceClassification.ClassificationId.Temperature;
                    break;
                case "Valve":
                    Id = DeviceClassification.ClassificationId.Valve;
                    break;
                case "Positioner":
                    Id = DeviceClassification.ClassificationId.Positioner;
                    break;
                case "Actuator":
                    Id = DeviceClassification.ClassificationId.Actuator;
                    break;
                // This text does not match its member name: it contains a space and an underscore,
                // and the XML attribute has to use this exact text.
                case "Numeric Control_Robotic Control":
                    Id = DeviceClassification.ClassificationId.NumericControlRoboticControl;
                    break;
                case "Encoder":
                    Id = DeviceClassification.ClassificationId.Encoder;
                    break;
                case "SpeedDrive":
                    Id = DeviceClassification.ClassificationId.SpeedDrive;
                    break;
                case "Hmi":
                    Id = DeviceClassification.ClassificationId.Hmi;
                    break;
                case "AnalogInput":
                    Id = DeviceClassification.ClassificationId.AnalogInput;
                    break;
                case "AnalogOutput":
                    Id = DeviceClassification.ClassificationId.AnalogOutput;
                    break;
                case "DigitalInput":
                    Id = DeviceClassification.ClassificationId.DigitalInput;
                    break;
                case "DigitalOutput":
                    Id = DeviceClassification.ClassificationId.DigitalOutput;
                    break;
                case "ElectrochemicalAnalyser":
                    Id = DeviceClassification.ClassificationId.ElectrochemicalAnalyser;
                    break;
                case "DtmSpecific":
                    Id = DeviceClassification.ClassificationId.DtmSpecific;
                    break;
                // DtmSpecific and Universal are matched like any other name; no special handling
                // follows from choosing them.
                case "Universal":
                    Id = DeviceClassification.ClassificationId.Universal;
                    break;
                case "Analyser":
                    Id = DeviceClassification.ClassificationId.Analyser;
                    break;
                case "RemoteIO":
                    Id = DeviceClassification.ClassificationId.RemoteIO;
                    break;
                case "AnalogCombinedIO":
                    Id = DeviceClassification.ClassificationId.AnalogCombinedIO;
                    break;
                case "DigitalCombinedIO":
                    Id = DeviceClassification.ClassificationId.DigitalCombinedIO;
                    break;
                case "Recorder":
                    Id = DeviceClassification.ClassificationId.Recorder;
                    break;
                case "Controller":
                    Id = DeviceClassification.ClassificationId.Controller;
                    break;
                case "Angle":
                    Id = DeviceClassification.ClassificationId.Angle;
                    break;
                case "LimitSwitch":
                    Id = DeviceClassification.ClassificationId.LimitSwitch;
                    break;
                case "Converter":
                    Id = DeviceClassification.ClassificationId.Converter;
                    break;
                case "Motor":
                    Id = DeviceClassification.ClassificationId.Motor;
                    break;
                case "Switchboard":
                    Id = DeviceClassification.ClassificationId.Switchboard;
                    break;
                case "CircuitBreaker":
                    Id = DeviceClassification.ClassificationId.CircuitBreaker;
                    break;
                case "PowerMonitoring":
                    Id = DeviceClassification.ClassificationId.PowerMonitoring;
                    break;
                case "DistributionPanel":
                    Id = DeviceClassification.ClassificationId.DistributionPanel;
                    break;
                case "Contactor":
                    Id = DeviceClassification.ClassificationId.Contactor;
                    break;
                case "ProtectionStarter":
                    Id = DeviceClassification.ClassificationId.ProtectionStarter;
                    break;
                case "SoftStarter":
                    Id = DeviceClassification.ClassificationId.SoftStarter;
                    break;
                case "Drive":
                    Id = DeviceClassification.ClassificationId.Drive;
                    break;
                case "AxisControl":
                    Id = DeviceClassification.ClassificationId.AxisControl;
                    break;
                case "MotorControlCenter":
                    Id = DeviceClassification.ClassificationId.MotorControlCenter;
                    break;
                case "ControlValve":
                    Id = DeviceClassification.ClassificationId.ControlValve;
                    break;
                case "Electrical":
                    Id = DeviceClassification.ClassificationId.Electrical;
                    break;
                case "Density":
                    Id = DeviceClassification.ClassificationId.Density;
                    break;
                case "Quality":
                    Id = DeviceClassification.ClassificationId.Quality;
                    break;
                case "SpeedOrRotaryFrequency":
                    Id = DeviceClassification.ClassificationId.SpeedOrRotaryFrequency;
                    break;
                case "Radiation":
                    Id = DeviceClassification.ClassificationId.Radiation;
                    break;
                case "WeightMass":
                    Id = DeviceClassification.ClassificationId.WeightMass;
                    break;
                case "DistanceOrPositionPresence":
                    Id = DeviceClassification.ClassificationId.DistanceOrPositionPresence;
                    break;
                // Both the text and the member read PushBtton, so XML that spells the word in full
                // falls through to Flow.
                case "PushBtton":
                    Id = DeviceClassification.ClassificationId.PushBtton;
                    break;
                case "Joystick":
                    Id = DeviceClassification.ClassificationId.Joystick;
                    break;
                case "Keypad":
                    Id = DeviceClassification.ClassificationId.Keypad;
                    break;
                case "PilotLight":
                    Id = DeviceClassification.ClassificationId.PilotLight;
                    break;
                case "StackLight":
                    Id = DeviceClassification.ClassificationId.StackLight;
                    break;
                case "Display":
                    Id = DeviceClassification.ClassificationId.Display;
                    break;
                case "CombinedButtonsAndLights":
                    Id = DeviceClassification.ClassificationId.CombinedButtonsAndLights;
                    break;
                case "OperatorStation":
                    Id = DeviceClassification.ClassificationId.OperatorStation;
                    break;
                case "GeneralInput":
                    Id = DeviceClassification.ClassificationId.GeneralInput;
                    break;
                case "GeneralOutput":
                    Id = DeviceClassification.ClassificationId.GeneralOutput;
                    break;
                case "CombinedInputOutput":
                    Id = DeviceClassification.ClassificationId.CombinedInputOutput;
                    break;
                case "Relay":
                    Id = DeviceClassification.ClassificationId.Relay;
                    break;
                case "Timer":
                    Id = DeviceClassification.ClassificationId.Timer;
                    break;
                case "Scanner":
                    Id = DeviceClassification.ClassificationId.Scanner;
                    break;
                case "ProgrammableController":
                    Id = DeviceClassification.ClassificationId.ProgrammableController;
                    break;
                case "CommunicationAdapter":
                    Id = DeviceClassification.ClassificationId.CommunicationAdapter;
                    break;
                // Enum members that have no case here cannot be produced from XML text; a name for
                // such a member yields Flow.
                case "Gateway":
                    Id = DeviceClassification.ClassificationId.Gateway;
                    break;
            }
            return Id;
        }
    }
}
