using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId - 46046 LoadReportData
    /// </summary>
    [KnownType(typeof(NewVerificationResultItems))]
    [KnownType(typeof(SensorConstantModel))]
    [KnownType(typeof(NewDeviceInfomationItems))]
    [KnownType(typeof(DeviceInformationModel))]
    [KnownType(typeof(EnhancedVerificationModel))]
    [KnownType(typeof(StandardVerificationModel))]
    [DataContract]
    public sealed class LoadReportDataResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets or sets device information item
        /// </summary>
        [DataMember]
        public NewDeviceInfomationItems DeviceInfoItems { get; private set; }
        
        /// <summary>
        /// Gets or sets verification result item
        /// </summary>
        [DataMember]
        public NewVerificationResultItems VerificationResultItems { get; private set; }

        /// <summary>
        /// Constructor function
        /// </summary>
        /// <param name="deviceInfoItems"></param>
        /// <param name="verificationResultItems"></param>
        public LoadReportDataResponseMessage(NewDeviceInfomationItems deviceInfoItems, NewVerificationResultItems verificationResultItems)
        {
            // Both item sets are stored as given; IsSuccessed is not set here and stays false
            // until the caller assigns it. Each report model type that can appear inside these
            // items must be listed in KnownType.
            this.DeviceInfoItems = deviceInfoItems;
            this.VerificationResultItems = verificationResultItems;
        }

        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }
    }
}
