using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId46031 StartDiagnosisDtm
    /// </summary>
    [KnownType(typeof(StandardVerificationModel))]
    [KnownType(typeof(SensorConstantModel))]
    [KnownType(typeof(DeviceInformationModel))]
    [KnownType(typeof(EnhancedVerificationModel))]
    [DataContract]
    public sealed class StartDiagnosisDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// the flag of exception
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        /// <summary>
        /// the error message
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }

        /// <summary>
        /// the value of report model
        /// </summary>
        [DataMember]
        public ReportModel Model { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="hasError">flag of exception</param>
        /// <param name="errInfo">exception message</param>
        public StartDiagnosisDtmResponseMessage(ReportModel model, bool hasError = false, ErrorInformation errInfo = null)
        {
            // Model is declared as ReportModel, but the instance may be one of the derived report
            // types listed in KnownType; adding a new derived model without a matching KnownType
            // entry makes serialization fail.
            this.Model = model;
            this.HasError = hasError;
            // Defaults give a success response with a null error object; a failure should pass
            // both the flag and the error information.
            this.ErrorInformation = errInfo;
        }
    }
}
