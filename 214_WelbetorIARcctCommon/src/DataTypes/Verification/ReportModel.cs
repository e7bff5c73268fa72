/*
 * Bundles the data for a verification report: a remote flag, a model suffix code, lists of device
 * information and sensor constants, a standard model and an optional enhanced verification model,
 * an overall status and a double value. The constructor stores each argument directly. The two
 * lists are kept by reference, so later changes the caller makes to them show up in the report.
 * The list getters create an empty list on first read when the stored field is null, so readers
 * never get null from them.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class ReportModel
    {
        /// <summary>
        /// These backing lists are null after construction if null was passed in; the getters below
        /// fill them lazily.
        /// </summary>
        List<DeviceInformationModel> deviceInformationModel;
        List<SensorConstantModel> sensorConstantModel;

        [DataMember]
        public bool IsRemote { get; set; }

        [DataMember]
        public string ModelSuffixCode { get; set; }

        [DataMember]
        public List<DeviceInformationModel> DeviceInformationModel
        {
            // Each read returns the same list instance, so callers add items to it directly; there
            // is no setter.
            get
            {
                if (deviceInformationModel == null)
                    deviceInformationModel = new List<DeviceInformationModel>();
                return deviceInformationModel;
            }
        }

        [DataMember]
        public List<SensorConstantModel> SensorConstantModel
        {
            get
            {
                if (sensorConstantModel == null)
                    sensorConstantModel = new List<SensorConstantModel>();
                return sensorConstantModel;
            }
        }

        [DataMember]
        public StandardVerificationModel StandardVerificationModel { get; private set; }

        [DataMember]
        public EnhancedVerificationModel EnhancedVerificationModel { get; private set; }

        [DataMember]
        public ResultStatus OverallStatus { get; private set; }

        [DataMember]
        public double FlowMeterXX { get; private set; }

        /// <summary>
        /// Only the first five arguments are required. If the rest are left out, there is no
        /// enhanced model, the status is Unknown and the value is 0.
        /// </summary>
        public ReportModel(bool isRemote, string modelSuffixCode, List<DeviceInformationModel> deviceInfoModel, List<SensorConstantModel> sensorConstantModel, StandardVerificationModel standardVerificationModel, EnhancedVerificationModel enhancedVerificationModel = null,
        ResultStatus overallStatus=ResultStatus.Unknown, double floatMeterXX=0)
        {
            this.IsRemote = isRemote;
            this.ModelSuffixCode = modelSuffixCode;
            this.deviceInformationModel = deviceInfoModel;
            this.sensorConstantModel = sensorConstantModel;
            this.StandardVerificationModel = standardVerificationModel;
            this.EnhancedVerificationModel = enhancedVerificationModel;
            this.OverallStatus = overallStatus;
            this.FlowMeterXX = floatMeterXX;
        }
    }
}
