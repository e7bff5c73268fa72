/*
 * Extends the NewVerificationResultItems report data with thirteen extra serializable readings.
 * Nine describe the stiffness reference and four describe the stiffness result.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The report items of NewVerificationResultItems together with the stiffness reference and
    /// stiffness result readings (date and time, operation time, sensor temperature, density,
    /// pressure and the inlet/outlet stiffness values), carried by LoadReportDataResponseMessage3.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NewVerificationResultItems3 : NewVerificationResultItems
    {
        /// <summary>
        /// Every property added here is a DataMember, so DataContractSerializer writes and reads it
        /// with the inherited report items.
        /// </summary>
        [DataMember]
        public SensorConstantModel StiffnessReferenceDateTime { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceOperationTime { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceSensorTemperature { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceDensity { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferencePressure { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceStiffnessInlet { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceStiffnessOutlet { get; set; }

        /// <summary>
        /// The factory inlet and outlet stiffness are kept next to the current reference values
        /// above, so both pairs travel in one message.
        /// </summary>
        [DataMember]
        public SensorConstantModel StiffnessReferenceStiffnessInletFactory { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessReferenceStiffnessOutletFactory { get; set; }

        /// <summary>
        /// The result group holds four readings: operation time, sensor temperature, density and
        /// pressure. It has no date-time or inlet/outlet stiffness members.
        /// </summary>
        [DataMember]
        public SensorConstantModel StiffnessResultOperationTime { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessResultSensorTemperature { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessResultDensity { get; set; }

        [DataMember]
        public SensorConstantModel StiffnessResultPressure { get; set; }
    }
}
