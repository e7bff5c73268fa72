using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common.DataTypes.Download;

namespace Welbetor.IA.Rcct.Dtm.Message.Concentration.Request
{
    /// <summary>
    /// Define WriteStandardCoefficientsDtmRequestMessage request object
    /// </summary>
    [KnownType(typeof(StandardCoefficientInfo))]
    [DataContract]
    public class WriteStandardCoefficientsDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets or sets the value of ReferenceTemperature
        /// </summary>
        [DataMember]
        public float ReferenceTemperature { get; private set; }

        /// <summary>
        /// Gets or sets the value of setinfo
        /// </summary>
        [DataMember]
        public SetInfoArgs SetInfo { get; private set; }

        /// <summary>
        /// Gets or sets the value of StandardCoefficientArgs
        /// </summary>
        [DataMember]
        public StandardCoefficientArgs StandardCoefficientArgs { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeId">Message unique id</param>
        /// <param name="setInfo">Parameters to create a set</param>
        /// <param name="referenceTemperature">The value of ReferenceTemperature</param>
        /// <param name="standardCoefArgs">The value of StandardCoefficientArgs</param>
        public WriteStandardCoefficientsDtmRequestMessage(Guid invokeId, SetInfoArgs setInfo,float referenceTemperature,StandardCoefficientArgs standardCoefArgs)
            : base(invokeId)
        {
            // Set info and coefficient arguments are stored without null checks; a null value is
            // serialized as a null member.
            this.SetInfo = setInfo;
            // Reference temperature is a float passed through with no unit conversion or range
            // check.
            this.ReferenceTemperature = referenceTemperature;
            this.StandardCoefficientArgs = standardCoefArgs;
        }
    }
}
