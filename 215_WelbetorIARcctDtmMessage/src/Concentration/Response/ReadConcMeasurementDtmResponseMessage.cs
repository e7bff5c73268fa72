using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Response
{
    [DataContract]
    public class ReadConcMeasurementDtmResponseMessage : AdvancedFunctionDtmResponseMessage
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
        /// the value of concentration measurement supported
        /// </summary>
        [DataMember]
        public int ConcentrationMeasurementSupported { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="concMeasurementSupported">Concentraion Measurement</param>
        /// <param name="hasError">flag of exception</param>
        /// <param name="errInfo">exception message</param>
        public ReadConcMeasurementDtmResponseMessage(int concMeasurementSupported, bool hasError = false, ErrorInformation errInfo = null)
        {
            // The supported value is carried as a raw int without range checks; a caller reading
            // it should test HasError first, because the value is still sent when an error is
            // reported.
            ConcentrationMeasurementSupported = concMeasurementSupported;
            HasError = hasError;
            // ErrorInformation defaults to null, so a successful response carries no error object
            // and readers must tolerate null.
            ErrorInformation = errInfo;
        }
    }
}
